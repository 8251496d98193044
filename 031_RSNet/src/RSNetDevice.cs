namespace RSNet
{
    /// <summary>
    /// Wraps a native device handle; every call forwards that handle and casts the native int
    /// status to RSNetError.
    /// </summary>
    public class RSNetDevice
    {
        /// <summary>
        /// ExitDevice sets this to -1, after which calls still reach the native layer with that
        /// value.
        /// </summary>
        internal int m_deviceHandle;

        internal RSNetDevice(int deviceHandle)
        {
            this.m_deviceHandle = deviceHandle;
        }

        public RSNetError SetCaptureMode(RSNetCaptureMode captureMode, RSNetSensitivityMode sensitivityMode, bool withModeLed)
        {
            // The enum values are passed as their integer codes, so their numbers must match what
            // the native side expects.
            int result = Module1.RS_SetCaptureMode(m_deviceHandle, (int)captureMode, (int)sensitivityMode, withModeLed);
            return (RSNetError)result;
        }

        public RSNetError SetAutomaticCalibrate(bool automatic)
        {
            int result = Module1.RS_SetAutomaticCalibrate(m_deviceHandle, automatic);
            return (RSNetError)result;
        }

        public RSNetError Calibrate()
        {
            int result = Module1.RS_Calibrate(m_deviceHandle);
            return (RSNetError)result;
        }

        /// <summary>
        /// Timeout is passed through unchanged; its unit and meaning for zero or negative values
        /// are set by the native side.
        /// </summary>
        public RSNetError StartCapture(bool autoCapture, int timeout)
        {
            int result = Module1.RS_StartCapture(m_deviceHandle, autoCapture, timeout);
            return (RSNetError)result;
        }

        public RSNetError AbortCapture()
        {
            int result = Module1.RS_AbortCapture(m_deviceHandle);
            return (RSNetError)result;
        }
    }
}

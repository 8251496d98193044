/*
 * Wraps the RSNet scanner SDK and the Suprema extractor and matcher behind methods that report SDK
 * status codes rather than throwing on device errors. GetAllDevices initializes the SDK and one
 * SupremaDevice per detected scanner, keeping them in a static list. Init, Calibrate, Scan and
 * Exit then act on one device, and ExitAllDevices releases them all. Scan yields per-finger
 * segment images, Extract turns them into fixed-size templates, and Verification and
 * Autentification compare templates, returning results in small holder classes.
 */
using System;
using System.Collections.Generic;
using System.Resources;

using RSNet;
using Suprema;

namespace QuadeDor.suprema_realscan_run.SupremaWrappers
{
    /// <summary>
    /// Result of comparing one source template with both templates of a pair. Verified is true only
    /// when both comparisons matched; the two scores are kept separately.
    /// </summary>
    class SupremaAutentificationResult
    {
        internal bool Verified { get; private set; }
        internal float MatchScore1 { get; private set; }
        internal float MatchScore2 { get; private set; }

        public SupremaAutentificationResult(bool verified, float matchScore1, float matchScore2)
        {
            Verified = verified;
            MatchScore1 = matchScore1;
            MatchScore2 = matchScore2;
        }
    }

    class SupremaVerificationResult
    {
        internal bool Verified { get; private set; }
        internal float MatchScore { get; private set; }

        public SupremaVerificationResult(bool verified, float matchScore)
        {
            Verified = verified;
            MatchScore = matchScore;
        }
    }

    /// <summary>
    /// Template is the full TEMPLATE_SIZE buffer allocated in Extract; Quality is the extractor's
    /// quality output.
    /// </summary>
    class SupremaExtractResult
    {
        internal byte[] Template { get; private set; }
        internal int Quality { get; private set; }

        public SupremaExtractResult(byte[] template, int quality)
        {
            Template = template;
            Quality = quality;
        }
    }

    internal class SupremaDevice
    {
        /// <summary>
        /// Passed as the timeout argument of TakeImageDataSegment on every scan.
        /// </summary>
        private const Int32 CAPTURE_TIME = 10000;
        /// <summary>
        /// Extractor template size in bytes, and the length of each template buffer allocated in
        /// Extract.
        /// </summary>
        private const Int32 TEMPLATE_SIZE = 384;
        /// <summary>
        /// Resolution value passed to the extractor for every segment image.
        /// </summary>
        private const Int32 RESOLUTION = 500; 

        /// <summary>
        /// Devices from the last successful GetAllDevices. It is null before the first call, after
        /// ExitAllDevices, and after a failed device initialization.
        /// </summary>
        private static SupremaDevice[] _deviceList;
        private RSNetDevice _device;

        static SupremaDevice()
        {
            _deviceList = null;     
        }

        /// <summary>
        /// Re-enumerates from scratch. An existing list is first exited and its wrappers detached,
        /// so later calls on old instances return RSNET_ERROR_NO_DEVICE. result stays null on any
        /// failure.
        /// </summary>
        public static RSNetError GetAllDevices(out SupremaDevice[] result)
        {
            result = null;
            //releasing already initialized devices
            if (_deviceList != null)
            {
                RSNetDeviceManager.ExitAllDevices();
                foreach (var device in _deviceList)
                    device._device = null;

                _deviceList = null;
            }
            
            Int32 deviceCount = 0;

            // InitSDK reports the detected device count through deviceCount. Zero devices yields
            // an empty array and success.
            RSNetError error = RSNetDeviceManager.InitSDK(ref deviceCount);
            if (error != RSNetError.RSNET_SUCCESS)
                return error;

            _deviceList = new SupremaDevice[deviceCount];
            for (int i = 0; i < deviceCount; i++)
            {
                _deviceList[i] = new SupremaDevice();

                // InitDevice fills the private _device field of the new wrapper through ref.
                error = RSNetDeviceManager.InitDevice(i, ref _deviceList[i]._device);
                if (error != RSNetError.RSNET_SUCCESS)
                {
                    _deviceList = null;

                    return error;
                }
            }
            result = _deviceList;

            return RSNetError.RSNET_SUCCESS;
        }

        /// <summary>
        /// Returns the SDK's exit status, but detaches and forgets the wrappers whatever that
        /// status is.
        /// </summary>
        public static RSNetError ExitAllDevices()
        {
            RSNetError error = RSNetDeviceManager.ExitAllDevices();

            if (_deviceList != null)
            {
                foreach (var device in _deviceList)
                    device._device = null;

                _deviceList = null;
            }

            return error;
        }

        private SupremaDevice()
        {
            _device = null;        
        }

        public RSNetError Init()
        {
            // Instance methods return RSNET_ERROR_NO_DEVICE once the wrapper was detached by
            // ExitAllDevices or by a new GetAllDevices call.
            if (_device == null)
                return RSNetError.RSNET_ERROR_NO_DEVICE;

            // Turns automatic calibration off on the device.
            return _device.SetAutomaticCalibrate(false);
        }

        public RSNetError Calibrate()
        {
            if (_device == null)
                return RSNetError.RSNET_ERROR_NO_DEVICE;

            return _device.Calibrate();
        }

        /// <summary>
        /// Sets the capture mode, then takes one segmented capture and returns one
        /// SupremaScanResult per reported segment, in SDK order. result is null on any error.
        /// </summary>
        public RSNetError Scan(RSNetCaptureMode captureMode, RSNetSensitivityMode sensitivityMode, RSNetSlapType slapType, out List<SupremaScanResult> result)
        {
            result = null;
            if (_device == null)
                return RSNetError.RSNET_ERROR_NO_DEVICE;

            result = null;

            byte[] retImage = null;

            Int32 imageWidth = 0;
            Int32 imageHeight = 0;
            
            RSNetError captureError = RSNetError.RSNET_SUCCESS;
            Int32 slapInfoNum = 0;
            RSNetSlapInfo[] slapInfo = null;
            byte[][] segmentImage = null;
            Int32[] segmentWidth = null;
            Int32[] segmentHeight = null;

            var error = _device.SetCaptureMode(captureMode, sensitivityMode, true);
            if (error != RSNetError.RSNET_SUCCESS)
                return error;


            // There are two error channels. captureError describes the capture itself and is
            // checked first, so when both are set, the capture error is the one returned.
            error = _device.TakeImageDataSegment(CAPTURE_TIME, ref retImage, ref imageWidth, ref imageHeight, ref captureError, slapType, ref slapInfoNum, ref slapInfo, ref segmentImage, ref segmentWidth, ref segmentHeight);
            if (captureError != RSNetError.RSNET_SUCCESS)
                return captureError;

            if (error != RSNetError.RSNET_SUCCESS)
                return error;

            // slapInfoNum bounds the loop, and index i reads the matching entries of all four
            // arrays. For example, slapInfoNum 4 gives four results.
            result = new List<SupremaScanResult>(slapInfoNum);
            for (int i = 0; i < slapInfoNum; i++)
            {
                result.Add(new SupremaScanResult(slapInfo[i].FingerType,
                    segmentImage[i], segmentWidth[i], segmentHeight[i]));
            }

            return RSNetError.RSNET_SUCCESS;
        }

        /// <summary>
        /// Extracts one template per scan result, in list order, with a single extractor. It throws
        /// on a null list or a null element. On the first non-OK status it returns that status, and
        /// result holds only the templates extracted before it.
        /// </summary>
        public static UFE_STATUS Extract(List<SupremaScanResult> scanResultList, out List<SupremaExtractResult> result)
        {
            if (scanResultList == null)
                throw new ArgumentNullException();

            UFExtractor ufe = new UFExtractor();
            ufe.TemplateSize = TEMPLATE_SIZE;

            result = new List<SupremaExtractResult>(scanResultList.Count);
            foreach (var scanResult in scanResultList)
            {
                if (scanResult == null)
                    throw new ArgumentNullException();

                byte[] template = new byte[TEMPLATE_SIZE];
                Int32 actualSize;
                Int32 quality;
                var status = ufe.Extract(scanResult.ImageData, scanResult.Width, scanResult.Height, RESOLUTION, template, out actualSize, out quality);
                if (status != UFE_STATUS.UFE_OK)
                    return status;

                result.Add(new SupremaExtractResult(template, quality));
            }

            return UFE_STATUS.UFE_OK;
        }

        /// <summary>
        /// Compares Item1 with Item2 of each pair at the given security level; result[i] belongs to
        /// pair i. A failed matcher init leaves result null. A failed comparison deletes the
        /// matcher and returns its status, with result holding only the earlier pairs.
        /// </summary>
        public static UFM_STATUS Verification(List<Tuple<byte[], byte[]>> tempaltesList, Int32 securityLevel, out List<SupremaVerificationResult> result)
        {
            if (tempaltesList == null)
                throw new ArgumentNullException("tempaltesList");

            result = null;

            UFMatcher matcher = new UFMatcher();
            if (matcher.InitResult != UFM_STATUS.UFM_OK)
                return matcher.InitResult;

            matcher.SecurityLevel = securityLevel;

            result = new List<SupremaVerificationResult>();
            foreach (var templatePair in tempaltesList)
            {
                if (templatePair == null)
                    throw new ArgumentNullException();

                if (templatePair == null)
                    throw new ArgumentNullException();

                float matchScore;
                bool matched;
                UFM_STATUS status = matcher.VerifyEx(templatePair.Item1, templatePair.Item1.Length, templatePair.Item2, templatePair.Item2.Length, out matchScore, out matched);
                if (status != UFM_STATUS.UFM_OK)
                {
                    matcher.Delete();
                    return status;
                }

                result.Add(new SupremaVerificationResult(matched, matchScore));
            }

            matcher.Delete();
            return UFM_STATUS.UFM_OK;
        }

        /// <summary>
        /// Compares sourceTemplate with both templates of each pair, using one matcher that is
        /// deleted on every return after successful creation. For example, a match on Item1 but not
        /// Item2 gives Verified false.
        /// </summary>
        public static UFM_STATUS Autentification(byte[] sourceTemplate, List<Tuple<byte[], byte[]>> tempaltesList, Int32 securityLevel, out List<SupremaAutentificationResult> result)
        {
            if (sourceTemplate == null)
                throw new ArgumentNullException("sourceTemplate");

            if (tempaltesList == null)
                throw new ArgumentNullException("tempaltesList");

            result = null;

            UFMatcher matcher = new UFMatcher();
            if (matcher.InitResult != UFM_STATUS.UFM_OK)
                return matcher.InitResult;

            matcher.SecurityLevel = securityLevel;

            result = new List<SupremaAutentificationResult>();
            foreach (var templatePair in tempaltesList)
            {
                if (templatePair == null)
                    throw new ArgumentNullException();

                if (templatePair == null)
                    throw new ArgumentNullException();
                
                UFM_STATUS status;
                
                float matchScore1;
                bool matched1;
                status = matcher.VerifyEx(sourceTemplate, sourceTemplate.Length, templatePair.Item1, templatePair.Item1.Length, out matchScore1, out matched1);
                if (status != UFM_STATUS.UFM_OK)
                {
                    matcher.Delete();
                    return status;
                }
                
                float matchScore2;
                bool matched2;
                status = matcher.VerifyEx(sourceTemplate, sourceTemplate.Length, templatePair.Item2, templatePair.Item2.Length, out matchScore2, out matched2);
                if (status != UFM_STATUS.UFM_OK)
                {
                    matcher.Delete();
                    return status;
                }
                
                result.Add(new SupremaAutentificationResult(matched1 & matched2, matchScore1, matchScore2));
            }

            matcher.Delete();
            return UFM_STATUS.UFM_OK;
        }

        public RSNetError Exit()
        {
            if (_device == null)
                return RSNetError.RSNET_ERROR_NO_DEVICE;

            // Exits only this device. The wrapper keeps its _device reference and stays in the
            // static list.
            return RSNetDeviceManager.ExitDevice(_device);
        }
    }
}

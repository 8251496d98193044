/*
 * Entry points that host two settings controls, one of verificator type and one of access point
 * type, each kept in its own static field between calls. Load localizes the resources and builds
 * the control inside the host window given in param, Save returns the control's result code, and
 * Exit tears the control down. All three delegate to MsgWrapperExtensionControl.
 */
using System;

using SharpUtils;
using SharpHandlers;

namespace PropWrapper
{
    static class VASPropWrapper
    {
        /// <summary>
        /// Null until the first successful LoadVerificator; Exit sets it back to null so the next
        /// Load builds a new control.
        /// </summary>
        static VerificatorControl _vfControl = null;
        static AccessPointControl _apControl = null;

        [STAThread]
        internal static int LoadVerificator(string param)
        {
            ITV.LocalizationForm.UILocalizer.Get().LocalizeResource(typeof(PropWrapper.vas_prop_wrapper.Properties.Resources));
            return MsgWrapperExtensionControl.LoadMsgSettings<VerificatorControl>(ref _vfControl, param);
        }

        [STAThread]
        internal static int SaveVerificator(string param)
        {
            return MsgWrapperExtensionControl.Save<VerificatorControl>(ref _vfControl);
        }

        [STAThread]
        internal static int ExitVerificator(string param)
        {
            return MsgWrapperExtensionControl.Exit<VerificatorControl>(ref _vfControl);
        }

        [STAThread]
        internal static int LoadAccessPoint(string param)
        {
            ITV.LocalizationForm.UILocalizer.Get().LocalizeResource(typeof(PropWrapper.vas_prop_wrapper.Properties.Resources));
            return MsgWrapperExtensionControl.LoadMsgSettings<AccessPointControl>(ref _apControl, param);
        }

        [STAThread]
        internal static int SaveAccessPoint(string param)
        {
            return MsgWrapperExtensionControl.Save<AccessPointControl>(ref _apControl);
        }

        [STAThread]
        internal static int ExitAccessPoint(string param)
        {
            return MsgWrapperExtensionControl.Exit<AccessPointControl>(ref _apControl);
        }
    }
}

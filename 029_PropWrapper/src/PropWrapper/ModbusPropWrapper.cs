/*
 * Keeps one digital-register window and one flag-register window in static fields, and sends the
 * load, save and exit calls for each to MsgWrapperExtensionControl. Each field is passed by ref,
 * so that helper can create, reuse or clear it. A Load call localizes the UI resources before
 * loading. Save and Exit work on whatever control is in the field at the time, and both ignore
 * their string argument.
 */
using System;
using SharpUtils;
using ITV.LocalizationForm;
using PropWrapper.Properties;

namespace PropWrapper
{
    // Papildu langų valdymas
    internal static class ModbusPropWrapper
    {
        /// <summary>
        /// Wrapperio langai
        /// </summary>
        private static DigitalRegisterWrapperControl _digitalControl;
        private static FlagRegisterWrapperControl _flagsControl;

        #region ============ DIGITAL VALUES ============

        [STAThread]
        internal static int LoadDigitalRegister(string param)
        {
            UILocalizer.Get().LocalizeResource(typeof(Resources));
            return MsgWrapperExtensionControl.LoadMsgSettings(ref _digitalControl, param);
        }

        [STAThread]
        internal static int SaveDigitalRegister(string param)
        {
            return MsgWrapperExtensionControl.Save(ref _digitalControl);
        }

        [STAThread]
        internal static int ExitDigitalRegister(string param)
        {
            return MsgWrapperExtensionControl.Exit(ref _digitalControl);
        }

        #endregion

        #region ============ FLAGS VALUES ============

        [STAThread]
        internal static int LoadFlagRegister(string param)
        {
            UILocalizer.Get().LocalizeResource(typeof(Resources));
            return MsgWrapperExtensionControl.LoadMsgSettings(ref _flagsControl, param);
        }

        [STAThread]
        internal static int SaveFlagRegister(string param)
        {
            return MsgWrapperExtensionControl.Save(ref _flagsControl);
        }

        [STAThread]
        internal static int ExitFlagRegister(string param)
        {
            return MsgWrapperExtensionControl.Exit(ref _flagsControl);
        }

        #endregion
    }
}

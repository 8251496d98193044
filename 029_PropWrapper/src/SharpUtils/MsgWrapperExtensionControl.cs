/*
 * Hosts a WinForms user control inside a parent window whose handle arrives in a message string,
 * and manages the control's lifetime through static helpers that return integer result codes.
 * LoadMsgSettings parses the message, tears down any previous instance through Exit, creates a
 * fresh T, sizes it to the parent, makes the parent its owner window and only then passes the
 * message to SetData. Save delegates to GetDataBSTRString, and Exit clears the owner link and
 * disposes the control. Subclasses implement SetData and GetDataBSTRString and may override
 * dispose, which runs before the base disposal.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using ITV.Misc;
using SharpHandlers;

namespace SharpUtils
{
    internal abstract class MsgWrapperExtensionControl : UserControl
    {
        #region Helpers

        #region Constants

        /// <summary>
        /// Result codes shared by the helpers: zero for success, positive values for handled
        /// failures, and -1 when an exception was caught.
        /// </summary>
        internal static class ExecuteResult
        {
            internal const int SUCCESS = 0;
            internal const int INVALID_PARAMS = 1;
            internal const int INVALID_EXECUTE = 2;
            internal const int ERROR = 3;
            internal const int EXCEPTION = -1;
        }

        #endregion

        internal static int LoadMsgSettings<T>(ref T control, String param)
            where T : MsgWrapperExtensionControl
        {
            try
            {
                var message = new Msg(param);
                // The "hwnd" parameter carries the parent handle as a 32-bit integer; a zero value
                // ends the call with INVALID_PARAMS before any existing control is touched.
                var parentWindow = new IntPtr(message.GetParamAsInt32("hwnd"));

                if (parentWindow == IntPtr.Zero)
                    return ExecuteResult.INVALID_PARAMS;

                // Any existing instance is torn down first, so a repeated load replaces it rather
                // than leaving the old control attached.
                if (control != null)
                    Exit(ref control);

                control = Activator.CreateInstance(typeof(T)) as T;

                control.Dock = DockStyle.Fill;
                control.Location = new Point(0, 0);
                control.Margin = new Padding(0);
                control.TabIndex = 0;
                control.Show();

                Rectangle rect;
                // If the parent rectangle can't be read, the control keeps its default size.
                if (PropImports.TryGetWindowRect(parentWindow, out rect))
                {
                    control.Size = rect.Size;
                }

                // WS_EX_CONTROLPARENT on the parent lets dialog keyboard navigation step into the
                // child control's own controls.
                PropImports.SetWindowLong(parentWindow, PropImports.GWLParameter.GWL_EXSTYLE, (int)PropImports.ExWindowStyles.WS_EX_CONTROLPARENT);
                PropImports.SetWindowLong(control.Handle, PropImports.GWLParameter.GWL_HWNDPARENT, parentWindow.ToInt32());
                control.SetData(message);

                return ExecuteResult.SUCCESS;
            }
            catch (Exception e)
            {
                Trace.Write(e.ToString());
                return ExecuteResult.EXCEPTION;
            }
        }


        internal static int Save<T>(ref T control) where T : MsgWrapperExtensionControl
        {
            try
            {
                // A null control gives INVALID_EXECUTE; otherwise the subclass result is returned
                // unchanged, so its values share the range with ExecuteResult.
                return control == null ?
                    ExecuteResult.INVALID_EXECUTE :
                    control.GetDataBSTRString();
            }
            catch (ArgumentException)
            {
                // An ArgumentException from the subclass maps to ERROR; any other exception maps
                // to EXCEPTION.
                return ExecuteResult.ERROR;
            }
            catch
            {
                return ExecuteResult.EXCEPTION;
            }
        }

        internal static int Exit<T>(ref T control) where T : MsgWrapperExtensionControl
        {
            try
            {
                if (control == null)
                    return ExecuteResult.ERROR;

                //must be a valid handle
                PropImports.SetWindowLong(control.Handle, PropImports.GWLParameter.GWL_HWNDPARENT, IntPtr.Zero.ToInt32());
                // The caller's reference is set to null through ref, so a later Save returns
                // INVALID_EXECUTE and a later load skips the teardown.
                control.Dispose();
                control = null;
                GC.Collect();
                return ExecuteResult.SUCCESS;
            }
            catch
            {
                return ExecuteResult.EXCEPTION;
            }
        }

        #endregion


        #region Members

        internal abstract void SetData(Msg message);
        internal abstract int GetDataBSTRString();
        /// <summary>
        /// Subclass cleanup hook, called from Dispose ahead of the base UserControl disposal.
        /// </summary>
        protected virtual void dispose(bool disposing) { }

        protected override void Dispose(bool disposing)
        {
            dispose(disposing);
            base.Dispose(disposing);
        }

        #endregion

    }
}

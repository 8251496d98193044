/*
 * Hosts one shared RuleControl inside a window supplied by the caller, behind string-in, int-out
 * entry points. LoadRule must come first: it parses a "handle|data" argument, builds and attaches
 * the control once, and loads the rule data. SaveRule and EnableRule then act on that control, and
 * ExitRule detaches and disposes it so a later LoadRule starts fresh.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace QuadeDor
{
    public static class MiroNor
    {
        /// <summary>
        /// Status codes returned by the entry points; EXCEPTION is the only negative one and covers
        /// any unexpected failure that gets caught.
        /// </summary>
        private static class ExecuteResult
        {
            internal const int SUCCESS = 0x0;
            internal const int INVALID_PARAMS = 0x1;
            internal const int INVALID_EXECUTE = 0x2;
            internal const int ERROR = 0x3;
            internal const int EXCEPTION = -0x1;
        }

        /// <summary>
        /// Shared by all entry points; null means no rule is loaded, and every method except
        /// LoadRule refuses to act.
        /// </summary>
        private static RuleControl _ruleControl = null;

        [STAThread]
        public static int LoadRule(string param)
        {
            try
            {
                // A limit of two parts keeps any later '|' inside the data. For "1234|eyJ9" the
                // handle is 1234 and the data is "eyJ9"; input without '|' leaves parameters[1]
                // missing and returns EXCEPTION.
                string[] parameters = param.Split(new[]{'|'},2);
                IntPtr parentWindowHandle = new IntPtr(int.Parse(parameters[0]));
                if (parentWindowHandle == IntPtr.Zero)
                {
                    return ExecuteResult.INVALID_PARAMS;
                }
                // The control is built and attached only once; later calls keep the first parent
                // and only reload the data.
                if (_ruleControl == null)
                {
                    _ruleControl = new RuleControl();
                    _ruleControl.Dock = DockStyle.Fill;
                    _ruleControl.Location = new Point(0, 0);
                    _ruleControl.Margin = new Padding(0);
                    _ruleControl.TabIndex = 0;
                    _ruleControl.Show();
            
                    NativeMethods.RECT winRect = new NativeMethods.RECT();
                    // The width is Right minus Left, so 10 and 410 give 400; if the call fails,
                    // the designer size of 402x473 stays.
                    if (NativeMethods.GetWindowRect(parentWindowHandle, ref winRect))
                    {
                        _ruleControl.Size = new Size(winRect.Right - winRect.Left, winRect.Bottom - winRect.Top);
                    }
            
                    NativeMethods.SetWindowLong(parentWindowHandle, NativeMethods.GWLParameter.GWL_EXSTYLE, 0x10000);

                    NativeMethods.SetWindowLong(_ruleControl.Handle, NativeMethods.GWLParameter.GWL_HWNDPARENT, parentWindowHandle.ToInt32());

                }
                _ruleControl.SetupParameters(parameters[1]);
                _ruleControl.Refresh();
                return ExecuteResult.SUCCESS;
            }
            catch
            {
                return ExecuteResult.EXCEPTION;
            }
        }

        [STAThread]
        public static int SaveRule(string param)
        {
            try
            {
                if (_ruleControl == null)
                {
                    return ExecuteResult.INVALID_EXECUTE;
                }
                // On success this returns the address of a newly allocated BSTR, cast to int,
                // instead of a status code.
                return Marshal.StringToBSTR(_ruleControl.GetDataString()).ToInt32();
            }
            catch (ArgumentException)
            {
                return ExecuteResult.ERROR;
            }
            catch
            {
                return ExecuteResult.EXCEPTION;
            }
        }

        [STAThread]
        public static int ExitRule(string param)
        {
            try
            {
                if (_ruleControl == null)
                {
                    return ExecuteResult.ERROR;
                }
                // The owner link is cleared before disposal, and the nulled field makes the next
                // LoadRule build a new control.
                NativeMethods.SetWindowLong(_ruleControl.Handle, NativeMethods.GWLParameter.GWL_HWNDPARENT, IntPtr.Zero.ToInt32());
                _ruleControl.Dispose();
                _ruleControl = null;
                GC.Collect();
                return ExecuteResult.SUCCESS;
            }
            catch
            {
                return ExecuteResult.EXCEPTION;
            }
        }

        [STAThread]
        public static int EnableRule(string param)
        {
            try
            {
                if (_ruleControl == null)
                {
                    return ExecuteResult.ERROR;
                }
                // Only the exact strings "1" and "0" are accepted; any other value, including
                // null, returns INVALID_PARAMS.
                switch (param)
                {
                    case "1":
                        _ruleControl.Enabled = true;
                        break;
                    case "0":
                        _ruleControl.Enabled = false;
                        break;
                    default:
                        return ExecuteResult.INVALID_PARAMS;
                }
                return ExecuteResult.SUCCESS;
            }
            catch
            {
                Trace.WriteLine("== enable exception " + param);
                return ExecuteResult.EXCEPTION;
            }
        }
    }
}

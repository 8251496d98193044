/*
 * Supplies window colors and a base class for user controls that embed themselves in a host
 * window. CtrlColorScheme.Open reads a JSON .ccs file next to the executing assembly and falls
 * back to built-in colors. ColorScheme.Get loads the "wrapper_cs" scheme once, keeps it for the
 * process, and turns missing color sets into defaults. MsgWrapperExtensionControl gives derived
 * controls static LoadMsgSettings, Save and Exit helpers that share one caller-held control
 * reference. LoadMsgSettings creates and attaches the control, Save asks it for its data, and Exit
 * detaches and disposes it, each returning an ExecuteResult code.
 */
using ITV.Misc;
using Newtonsoft.Json;
using SharpHandlers;
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace SharpUtils
{
    /// <summary>
    /// Цветовая схема окон
    /// </summary>
    internal class ColorScheme
    {
        /// <summary>
        /// Cached scheme. It stays null until the first Get call, and later edits to the file are
        /// not picked up.
        /// </summary>
        private static ColorScheme _instance;

        internal readonly Color MainBackColor;
        internal readonly Color MainForeColor;
        internal readonly Color ListBackColor;
        internal readonly Color ListForeColor;
        internal readonly Color TreeBackColor;
        internal readonly Color TreeForeColor;
        internal readonly Color TabPageBackColor;
        internal readonly Color TabPageForeColor;

        private ColorScheme(CtrlColorScheme jsonScheme)
        {
            // Each color falls back to its own default when the matching ColorSet, or the whole
            // scheme, is null. Only Main, ListView, TreeView and TabPage are read, so
            // PropertyGrid, Custom1 to Custom4 and ExtraColor have no effect here.
            MainBackColor = jsonScheme?.Main != null ? jsonScheme.Main.BackColor : Color.FromArgb(206, 206, 255);
            MainForeColor = jsonScheme?.Main != null ? jsonScheme.Main.ForeColor : SystemColors.WindowText;
            ListBackColor = jsonScheme?.ListView != null ? jsonScheme.ListView.BackColor : Color.AliceBlue;
            ListForeColor = jsonScheme?.ListView != null ? jsonScheme.ListView.ForeColor : SystemColors.WindowText;
            TreeBackColor = jsonScheme?.TreeView != null ? jsonScheme.TreeView.BackColor : Color.AliceBlue;
            TreeForeColor = jsonScheme?.TreeView != null ? jsonScheme.TreeView.ForeColor : SystemColors.WindowText;
            TabPageBackColor = jsonScheme?.TabPage != null ? jsonScheme.TabPage.BackColor : Color.AliceBlue;
            TabPageForeColor = jsonScheme?.TabPage != null ? jsonScheme.TabPage.ForeColor : SystemColors.WindowText;
        }

        internal static ColorScheme Get()
        {
            if (_instance == null)
            {
                // Passing "wrapper_cs" makes Open look for wrapper_cs.ccs in the executing
                // assembly's folder.
                _instance = new ColorScheme(CtrlColorScheme.Open("wrapper_cs"));
            }
            return _instance;
        }
    }

    [Serializable]
    internal class CtrlColorScheme
    {
        [JsonProperty]
        internal readonly ColorSet Main;
        [JsonProperty]
        internal readonly ColorSet ListView;
        [JsonProperty]
        internal readonly ColorSet TreeView;
        [JsonProperty]
        internal readonly ColorSet PropertyGrid;
        [JsonProperty]
        internal readonly ColorSet TabPage;
        [JsonProperty]
        internal readonly ColorSet Custom1;
        [JsonProperty]
        internal readonly ColorSet Custom2;
        [JsonProperty]
        internal readonly ColorSet Custom3;
        [JsonProperty]
        internal readonly ColorSet Custom4;

        internal class ColorSet
        {
            [JsonProperty]
            internal readonly Color BackColor;
            [JsonProperty]
            internal readonly Color ForeColor;
            [JsonProperty]
            internal readonly Nullable<Color> ExtraColor;

            public ColorSet(Color backColor, Nullable<Color> extraColor = null)
            {
                BackColor = backColor;
                // ForeColor is not a parameter, so every set built by this constructor starts with
                // SystemColors.WindowText.
                ForeColor = SystemColors.WindowText;
                ExtraColor = extraColor;
            }
        }

        internal CtrlColorScheme()
        {
            Main = new ColorSet(Color.FromArgb(206, 206, 255));
            ListView = new ColorSet(Color.AliceBlue);
            TreeView = new ColorSet(Color.AliceBlue);
            PropertyGrid = new ColorSet(SystemColors.GradientActiveCaption, SystemColors.GradientInactiveCaption);
            TabPage = new ColorSet(SystemColors.InactiveBorder);
            Custom1 = null;
            Custom2 = null;
            Custom3 = null;
            Custom4 = null;
        }

        internal static CtrlColorScheme Open(string fileName)
        {
            string appPath = Assembly.GetExecutingAssembly().Location;
            // For an assembly at <dir>\Wrapper.dll, Open(null) or Open("") reads
            // <dir>\Wrapper.ccs, and Open("wrapper_cs") reads <dir>\wrapper_cs.ccs.
            string appName = String.IsNullOrEmpty(fileName)
                ? Path.GetFileNameWithoutExtension(appPath)
                : fileName;
            string filePath = String.Format(@"{0}\{1}.ccs", Path.GetDirectoryName(appPath), appName);
            if (!File.Exists(filePath))
            {
                return new CtrlColorScheme();
            }

            // A missing file, unreadable text, malformed JSON or a null result each return the
            // built-in defaults instead of an error.
            try
            {
                using (var sr = new StringReader(File.ReadAllText(filePath)))
                using (var jr = new JsonTextReader(sr))
                {
                    var deserialized = (new JsonSerializer()).Deserialize(jr, typeof(CtrlColorScheme)) as CtrlColorScheme;
                    return deserialized != null ? deserialized : new CtrlColorScheme();
                }
            }
            catch
            {
                return new CtrlColorScheme();
            }
        }
    }

    internal abstract class MsgWrapperExtensionControl : UserControl
    {
        /// <summary>
        /// Статусы результатов вызова методов
        /// </summary>
        internal static class ExecuteResult
        {
            /// <summary>
            /// Save returns the derived control's GetDataBSTRString value unchanged, so that value
            /// shares the number range of these codes.
            /// </summary>
            internal static readonly int SUCCESS = 0;
            internal static readonly int INVALID_PARAMS = 1;
            internal static readonly int INVALID_EXECUTE = 2;
            internal static readonly int ERROR = 3;
            internal static readonly int EXCEPTION = -1;
        }

        internal abstract int GetDataBSTRString();

        internal abstract void SetData(Msg message);

        /// <summary>
        /// Hook for derived controls to free their own resources; Dispose calls it before the base
        /// UserControl disposal.
        /// </summary>
        protected virtual void dispose(bool disposing)
        {
        }

        protected override void Dispose(bool disposing)
        {
            this.dispose(disposing);
            base.Dispose(disposing);
        }

        internal static int LoadMsgSettings<T>(ref T control, String param)
            where T : MsgWrapperExtensionControl
        {
            try
            {
                // param is parsed into a Msg whose "hwnd" entry gives the host window. A zero
                // handle returns INVALID_PARAMS before any existing control is touched.
                Msg msg = new Msg(param);
                // Определяем владельца
                IntPtr owner = new IntPtr(msg.GetParamAsInt32("hwnd"));
                if (owner == IntPtr.Zero)
                {
                    return ExecuteResult.INVALID_PARAMS;
                }

                // An existing control is detached and disposed through Exit, which also nulls the
                // reference, before a new T is created. Activator.CreateInstance requires a public
                // parameterless constructor on T.
                if (control != null)
                {
                    Exit<T>(ref control);
                }
                control = Activator.CreateInstance(typeof(T)) as T;
                control.Dock = DockStyle.Fill;
                control.Location = new Point(0, 0);
                control.Margin = new Padding(0);
                control.TabIndex = 0;
                control.Show();
                // Подгоняем размер контрола под владельца
                Rectangle ownerRect;
                // If the host's rectangle cannot be read, the control keeps its default size.
                if (PropImports.TryGetWindowRect(owner, out ownerRect))
                {
                    control.Size = ownerRect.Size;
                }
                // Встраиваем себя как вставку на владелец
                PropImports.SetWindowLong(owner, PropImports.GWLParameter.GWL_EXSTYLE, 0x00010000);
                // Sets the host as the control's parent window. Reading control.Handle here
                // creates the control's window handle if it does not exist yet.
                PropImports.SetWindowLong(control.Handle, PropImports.GWLParameter.GWL_HWNDPARENT, owner.ToInt32());
                // Опрашиваем хост и устанавливаем параметры
                control.SetData(msg);

                return ExecuteResult.SUCCESS;
            }
            catch (Exception ex)
            {
                // Any failure is written to the trace and reported as EXCEPTION. A control created
                // before the failure stays in the ref variable.
                Trace.Write(ex.ToString());
                return ExecuteResult.EXCEPTION;
            }
        }

        internal static int Save<T>(ref T control)
            where T : MsgWrapperExtensionControl
        {
            try
            {
                // With no loaded control, Save returns INVALID_EXECUTE, whereas Exit returns ERROR
                // for the same case.
                if (control == null)
                {
                    return ExecuteResult.INVALID_EXECUTE;
                }
                return control.GetDataBSTRString();
            }
            catch (ArgumentException)
            {
                // An ArgumentException from GetDataBSTRString maps to ERROR; any other exception
                // maps to EXCEPTION.
                return ExecuteResult.ERROR;
            }
            catch
            {
                return ExecuteResult.EXCEPTION;
            }
        }

        internal static int Exit<T>(ref T control)
            where T: MsgWrapperExtensionControl
        {
            try
            {
                if (control == null)
                {
                    return ExecuteResult.ERROR;
                }
                // Clears the parent window set by LoadMsgSettings before disposing. The ref
                // parameter lets Exit set the caller's variable to null, so a later Save finds no
                // control.
                PropImports.SetWindowLong(control.Handle, PropImports.GWLParameter.GWL_HWNDPARENT, IntPtr.Zero.ToInt32());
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
    }
}

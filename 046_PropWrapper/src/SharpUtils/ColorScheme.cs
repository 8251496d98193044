/*
 * Supplies the colors for the colorized controls and the base class for embedded settings
 * controls. ColorScheme is a lazily built singleton whose colors come from a JSON CtrlColorScheme
 * file next to the assembly, with built-in defaults when that file is missing or unreadable.
 * MsgWrapperExtensionControl drives the life of one hosted control: LoadMsgSettings creates it and
 * attaches it to a native parent window, Save asks it for its result, and Exit detaches and
 * disposes it. Each reports an integer code from ExecuteResult.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Drawing;

using Newtonsoft.Json;

using SharpHandlers;

namespace SharpUtils
{
    #region ColorScheme & CtrlColorScheme
    class ColorScheme
    {
        #region public access
        internal readonly System.Drawing.Color MainBackColor;
        internal readonly System.Drawing.Color MainForeColor;
        internal readonly System.Drawing.Color ListBackColor;
        internal readonly System.Drawing.Color ListForeColor;
        internal readonly System.Drawing.Color TreeBackColor;
        internal readonly System.Drawing.Color TreeForeColor;
        internal readonly System.Drawing.Color TabPageBackColor;
        internal readonly System.Drawing.Color TabPageForeColor;
        #endregion

        #region singleton template
        /// <summary>
        /// Built once on the first Get call and never reset, so the colors read at that moment hold
        /// for the rest of the process.
        /// </summary>
        static ColorScheme _instance;
        ColorScheme(CtrlColorScheme jsonScheme)
        {
            // Each pair falls back to built-in colors only when its set is null. A scheme from the
            // parameterless CtrlColorScheme constructor has every used set filled, so with no file
            // the main back color is 206,206,255 and the tab page back color is InactiveBorder,
            // not AliceBlue.
            this.MainBackColor = jsonScheme?.Main != null ? jsonScheme.Main.BackColor : Color.FromArgb(206, 206, 255);
            this.MainForeColor = jsonScheme?.Main != null ? jsonScheme.Main.ForeColor : SystemColors.WindowText;
            this.ListBackColor = jsonScheme?.ListView != null ? jsonScheme.ListView.BackColor : Color.AliceBlue;
            this.ListForeColor = jsonScheme?.ListView != null ? jsonScheme.ListView.ForeColor : SystemColors.WindowText;
            this.TreeBackColor = jsonScheme?.TreeView != null ? jsonScheme.TreeView.BackColor : Color.AliceBlue;
            this.TreeForeColor = jsonScheme?.TreeView != null ? jsonScheme.TreeView.ForeColor : SystemColors.WindowText;
            this.TabPageBackColor = jsonScheme?.TabPage != null ? jsonScheme.TabPage.BackColor : Color.AliceBlue;
            this.TabPageForeColor = jsonScheme?.TabPage != null ? jsonScheme.TabPage.ForeColor : SystemColors.WindowText;
        }

        internal static ColorScheme Get()
        {
            if (_instance == null)
            {
                // Reads wrapper_cs.ccs from the assembly's folder; Open never returns null, so the
                // null checks in the constructor only matter for sets that a file leaves null.
                _instance = new ColorScheme(CtrlColorScheme.Open("wrapper_cs"));
            }
            return _instance;
        }
        #endregion
    }

    [Serializable]
    class CtrlColorScheme
    {
        internal class ColorSet
        {
            [JsonProperty]
            internal readonly Color BackColor;
            [JsonProperty]
            internal readonly Color ForeColor;
            [JsonProperty]
            internal readonly Color? ExtraColor;
            public ColorSet(Color backColor, Color? extraColor = null){
                this.BackColor = backColor;
                this.ForeColor = SystemColors.WindowText;
                this.ExtraColor = null;
            }
        }

        internal CtrlColorScheme()
        {
            this.Main = new ColorSet(Color.FromArgb(206, 206, 255));
            this.ListView = new ColorSet(Color.AliceBlue);
            this.TreeView = new ColorSet(Color.AliceBlue);
            this.PropertyGrid = new ColorSet(SystemColors.GradientActiveCaption, SystemColors.GradientInactiveCaption);
            this.TabPage = new ColorSet(SystemColors.InactiveBorder);
            this.Custom1 = null;
            this.Custom2 = null;
            this.Custom3 = null;
            this.Custom4 = null;
        }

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

        internal static CtrlColorScheme Open(string fileName)
        {
            string path = Assembly.GetExecutingAssembly().Location;
            // Example: with the assembly at <dir>\wrap.dll, fileName "wrapper_cs" gives
            // <dir>\wrapper_cs.ccs, and a null or empty fileName gives <dir>\wrap.ccs.
            path = $"{Path.GetDirectoryName(path)}\\{(string.IsNullOrEmpty(fileName) ? Path.GetFileNameWithoutExtension(path) : fileName)}.ccs";
            if (!File.Exists(path))
            {
                return new CtrlColorScheme();
            }
            try
            {
                using (StringReader reader = new StringReader(File.ReadAllText(path)))
                {
                    // JSON that yields null or a result that is not a CtrlColorScheme falls back
                    // to the defaults, and so does any read or parse exception caught below.
                    return JsonSerializer.Create().Deserialize(reader, typeof(CtrlColorScheme)) as CtrlColorScheme ?? new CtrlColorScheme();
                }
            }catch
            {
                return new CtrlColorScheme();
            }
        }
    }
    #endregion

    #region MsgWrapperExtensionControl
    abstract class MsgWrapperExtensionControl : UserControl
    {
        internal static class ExecuteResult
        {
            internal const int SUCCESS = 0;
            internal const int INVALID_PARAMS = 1;
            internal const int INVALID_EXECUTE = 2;
            internal const int ERROR = 3;
            internal const int EXCEPTION = -1;
        }

        /// <summary>
        /// Its value goes straight back to the host as Save's result; an ArgumentException thrown
        /// here becomes ERROR.
        /// </summary>
        internal abstract int GetDataBSTRString();
        internal abstract void SetData(ITV.Misc.Msg message);

        protected virtual void dispose(bool disposing) { }

        /// <summary>
        /// param is parsed into a Msg whose hwnd value is the native parent window; a zero hwnd
        /// returns INVALID_EXECUTE before any control is made. Activator needs T to have a
        /// parameterless constructor.
        /// </summary>
        internal static int LoadMsgSettings<T>(ref T control, string param) where T : MsgWrapperExtensionControl
        {
            try
            {
                ITV.Misc.Msg msg = new ITV.Misc.Msg(param);

                IntPtr parent = new IntPtr(msg.GetParamAsInt32("hwnd"));
                if (parent == IntPtr.Zero)
                {
                    return ExecuteResult.INVALID_EXECUTE;
                }
                if (control != null)
                {//ActiveX logic is very strange, Plugin object is kept alive
                    Exit<T>(ref control);
                }
                // This replaces the ref target, so the caller's field holds the new control even
                // if a later step throws and EXCEPTION is returned.
                control = Activator.CreateInstance(typeof(T)) as T;
                control.Dock = System.Windows.Forms.DockStyle.Fill;
                control.Location = new System.Drawing.Point(0, 0);
                control.Margin = new System.Windows.Forms.Padding(0);
                control.TabIndex = 0;
                control.Show();
                System.Drawing.Rectangle wndRectangle;
                if (PropImports.TryGetWindowRect(parent, out wndRectangle))
                {
                    control.Size = wndRectangle.Size;
                }
                PropImports.SetWindowLong(parent, PropImports.GWLParameter.GWL_EXSTYLE, (int)PropImports.GWE_CHILD);//move to child
                PropImports.SetWindowLong(control.Handle, PropImports.GWLParameter.GWL_HWNDPARENT, parent.ToInt32());//set main form as parent to messages

                // A lambda cannot capture a ref parameter, so the control is first copied to a
                // local. Invoke runs SetData on the thread that owns the handle, which reading
                // Handle above has already created.
                T request = control;
                request.Invoke(new Action(() => { request.SetData(msg); }));
                return ExecuteResult.SUCCESS;
            }
            catch(Exception error)
            {
                System.Diagnostics.Trace.Write(error);
                return ExecuteResult.EXCEPTION;
            }
        }

        /// <summary>
        /// Runs the subclass hook dispose before the UserControl disposal, so a subclass cleans up
        /// while its child controls are not yet disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            this.dispose(disposing);
            base.Dispose(disposing);
        }

        internal static int Save<T>(ref T control) where T : MsgWrapperExtensionControl
        {
            try
            {
                // A null control (never loaded or already exited) gives INVALID_EXECUTE here,
                // while Exit gives ERROR for the same case.
                if (control == null)
                {
                    return MsgWrapperExtensionControl.ExecuteResult.INVALID_EXECUTE;
                }
                return control.GetDataBSTRString();
            }
            catch(ArgumentException)
            {
                return MsgWrapperExtensionControl.ExecuteResult.ERROR;
            }
            catch
            {
                return MsgWrapperExtensionControl.ExecuteResult.EXCEPTION;
            }
        }
        internal static int Exit<T>(ref T control) where T : MsgWrapperExtensionControl
        {
            try
            {
                if (control == null)
                {
                    return MsgWrapperExtensionControl.ExecuteResult.ERROR;
                }

                // Reading Handle creates the native window if it does not exist yet; the owner is
                // then set to 0 so the control is no longer tied to the host window when it is
                // disposed.
                IntPtr handle = control.Handle;
                PropImports.GWLParameter index = PropImports.GWLParameter.GWL_HWNDPARENT;
                IntPtr nullPointer = new IntPtr(0);
                PropImports.SetWindowLong(handle, index, nullPointer.ToInt32());//disable parent
                control.Dispose();
                // Clearing the ref lets the next LoadMsgSettings build a new control; if anything
                // above throws, EXCEPTION is returned and the reference stays set.
                control = default(T);
                GC.Collect();

                return MsgWrapperExtensionControl.ExecuteResult.SUCCESS;
            }
            catch
            {
                return MsgWrapperExtensionControl.ExecuteResult.EXCEPTION;
            }
        }
    }
#endregion
}

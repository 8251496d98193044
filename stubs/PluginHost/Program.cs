// Stands in for the host UI's person editor: loads an extension library by path, creates the public classes of it
// that implement the PersonExtentions interface an entry needs (as the host does) and calls them, one stdin line each:
//   names                      ExtentionName and SuiatableParamNames of each IParamExtention
//   short PARAM [VALUE]        CreateShortStringValue
//   dialog PARAM [VALUE]       GetExtentionDialogForm, shown modally; prints "result DIALOGRESULT VALUE" when closed
//   set NAME VALUE             a stored param of the person (passed to process)
//   process TYPE ID PERSON [CLASS]  IPersonExtention serving reader TYPE (of that class name where several do); prints
//                              "process BOOL" and "param NAME VALUE"
//   read TYPE ID PERSON        ICardReaderExtention serving reader TYPE; prints "card FORMAT CODE EXTRA" or "card none"
//   cards TYPE ID PERSON [ANSWER..]  ICardManagerExtension serving reader TYPE with the person's card store (CardManager.cs);
//                              prints "cards BOOL"
//   obj TYPE GUID PARENT NAME  an object of the core's base (parent "-" for none), for tree requests
//   msg TYPE|ID|ACTION|p<v>    a message from the core (OnCoreMessage)
//   ui CONTROL [VALUE]         the user on the open dialog: check box 1/0, combo or list index, tree node text, button click, text box text,
//                              number box value, list view row (a click on it), tab index; "+TEXT"/"-TEXT" checks/unchecks
//                              a check-box tree's node
//   text CONTROL [WAIT]        what the user reads on the open dialog: prints "text CONTROL TEXT" once it holds WAIT (or any text);
//                              a list view's rows are joined by '|'
// and, for the settings plug-ins (static int X(string) entries, given the settings window's handle):
//   window                     the host's settings window (a Form on the UI thread); prints "hwnd N"
//   call TYPE.METHOD ARG       the static string->int entry METHOD of TYPE, public or not, on the UI thread; prints
//                              "return N"; "{hwnd}" in ARG stands for the settings window's handle
//   bstr TYPE.METHOD ARG       the same, for an entry answering a BSTR address: then prints "text STRING" read from it
//                              and frees it (values under 4096 are result codes). Run with MONO_COM=MS: Mono then takes
//                              BSTRs from stubs/user32's oleaut32, where their addresses fit an int as in the 32-bit host
//   ui, text                   on the settings window: the controls of the panel a plug-in put into it
//   menu ITEM TEXT             clicks the item (or sub-item) of the context menu the panel shows (a panel keeps it in a field),
//                              of a menu bar in it, or of the context menu of a control in it (right-clicked first)
//   double CONTROL VALUE       the user double-clicks a tree node (by text) or a list view row (by index)
//   (a button click, a menu click may open a dialog: they run after the command; a tree view's text is its selected node)
// Usage: mono PluginHost.exe path/to/Extention.dll
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using PersonExtentions;

namespace PluginHost
{
    public static class Program
    {
        private static readonly TextWriter Out = TextWriter.Synchronized(Console.Out);
        private static readonly CoreConnector Core = new CoreConnector(Out);
        private static readonly Dictionary<string, object> Params = new Dictionary<string, object>();
        private static Assembly _lib;
        private static Control _ui;
        private static volatile int _busy; // commands running on the UI thread (a modal dialog's loop among them)
        private static Form _window;

        [DllImport("user32.dll")]
        private static extern IntPtr GetWindow(IntPtr hwnd, int cmd);

        [DllImport("oleaut32.dll")]
        private static extern void SysFreeString(IntPtr bstr);

        [STAThread]
        public static void Main(string[] args)
        {
            _lib = Assembly.LoadFrom(args[0]);
            // What the library brings along is found beside it, whatever version it was asked by.
            AppDomain.CurrentDomain.AssemblyResolve += (s, e) =>
            {
                string path = Path.Combine(Path.GetDirectoryName(_lib.Location), new AssemblyName(e.Name).Name + ".dll");
                return File.Exists(path) ? Assembly.LoadFrom(path) : null;
            };
            _ui = new Control();
            _ui.CreateControl();
            IntPtr handle = _ui.Handle;
            new Thread(ReadInput) { IsBackground = true }.Start();
            Application.Run();
        }

        private static IEnumerable<T> Create<T>()
        {
            return _lib.GetExportedTypes().Where(t => typeof(T).IsAssignableFrom(t) && !t.IsAbstract)
                .Select(t => (T)Activator.CreateInstance(t));
        }

        private static void ReadInput()
        {
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                try { Execute(line, line.Split(new[] { ' ' }, 2), line.Split(' ')); }
                catch (Exception e) { Out.WriteLine("error " + (e.InnerException ?? e).Message); }
            }
            // The host closes: open dialogs first (as the user would), then the host itself.
            _ui.Invoke(new Action(() => { foreach (Form form in Application.OpenForms.Cast<Form>().ToArray()) form.Close(); }));
            // Exit posted while a closed dialog's loop still runs would end only that loop.
            while (_busy > 0) Thread.Sleep(50);
            _ui.BeginInvoke(new Action(Application.Exit));
        }

        private static string Arg(string[] a, int i) { return a.Length > i ? a[i] : null; }

        private static void Execute(string line, string[] rest, string[] a)
        {
            switch (a[0])
            {
                case "names":
                    foreach (var x in Create<IParamExtention>())
                        Out.WriteLine("name " + x.ExtentionName + " " + string.Join(",", x.SuiatableParamNames));
                    break;
                case "short":
                    foreach (var x in Create<IParamExtention>().Where(x => x.SuiatableParamNames.Contains(a[1])))
                        Out.WriteLine("short " + _ui.Invoke(new Func<string>(() => x.CreateShortStringValue(a[1], Arg(a, 2)))));
                    break;
                case "dialog":
                    OnUi(() =>
                    {
                        var x = Create<IDialogParamExtention>().First(d => ((IParamExtention)d).SuiatableParamNames.Contains(a[1]));
                        using (CustomExtDialogForm form = x.GetExtentionDialogForm(a[1], Arg(a, 2), Core))
                            Out.WriteLine("result " + form.ShowDialog() + " " + form.GetResult());
                    });
                    break;
                case "set":
                    string[] kv = rest[1].Split(new[] { ' ' }, 2);
                    Params[kv[0]] = Arg(kv, 1);
                    break;
                case "process":
                    OnUi(() =>
                    {
                        var d = Data(a);
                        var p = Params;
                        var ext = Create<IPersonExtention>().First(x => x.SuiatableReaders.Contains(a[1]) && (a.Length < 5 || x.GetType().Name == a[4]));
                        ext.IsNotifySessionStatus(a[1]); // asked first, as the host does, whether the reader's session status comes
                        Out.WriteLine("process " + ext.ProcessExtention(d, ref p));
                        foreach (var kv2 in p) Out.WriteLine("param " + kv2.Key + " " + kv2.Value);
                    });
                    break;
                case "read":
                    OnUi(() =>
                    {
                        ReadCardData c = Create<ICardReaderExtention>().First(x => x.SuiatableReaders.Contains(a[1])).ProcessExtention(Data(a));
                        Out.WriteLine("card " + (c == null ? "none" : c.Format + " " + c.CardCode + " " + c.Extra));
                    });
                    break;
                case "cards":
                    OnUi(() => Out.WriteLine("cards " + Create<ICardManagerExtension>().First(x => x.SuiatableReaders.Contains(a[1]))
                        .ProcessCardsManagementExtension(Data(a), new CardManager(Out, a.Skip(4)))));
                    break;
                case "obj": Core.AddObject(rest[1]); break;
                case "menu":
                    OnUi(() => // the item may open a dialog
                    {
                        Control panel = Control.FromHandle(GetWindow(_window.Handle, 5));
                        ToolStripItem item = panel.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic)
                            .Select(f => f.GetValue(panel) as ToolStripDropDown).Where(m => m != null && m.Visible).Cast<ToolStrip>()
                            .Concat(All(panel).OfType<ToolStrip>()).Concat(All(panel).Select(k => k.ContextMenuStrip).Where(m => m != null))
                            .SelectMany(m => Items(m.Items)).FirstOrDefault(i => i.Text == rest[1] && i.Enabled);
                        if (item == null) Out.WriteLine("menu " + rest[1] + " failed");
                        else item.PerformClick();
                    });
                    break;
                case "msg": Core.CoreMessage(rest[1]); break;
                case "ui":
                case "double":
                    // Retried for a while: the dialog and what it fills in come up after the command that opens it.
                    for (int i = 0; !(bool)_ui.Invoke(new Func<bool>(() => UserAction(a[1], Arg(line.Split(new[] { ' ' }, 3), 2), a[0] == "double"))); i++)
                    {
                        if (i == 30) { Out.WriteLine("ui " + a[1] + " failed"); break; }
                        Thread.Sleep(100);
                    }
                    break;
                case "text":
                    string wait = Arg(line.Split(new[] { ' ' }, 3), 2), seen = null;
                    for (int i = 0; i < 30 && (string.IsNullOrEmpty(seen = (string)_ui.Invoke(new Func<string>(() => Text(a[1])))) || wait != null && !seen.Contains(wait)); i++)
                        Thread.Sleep(100);
                    Out.WriteLine("text " + a[1] + " " + seen);
                    break;
                case "window":
                    _ui.Invoke(new Action(() =>
                    {
                        _window = new Form { Text = "Settings", ClientSize = new System.Drawing.Size(420, 340) };
                        _window.Show();
                        Out.WriteLine("hwnd " + _window.Handle);
                    }));
                    break;
                case "call":
                case "bstr":
                    string[] e = line.Split(new[] { ' ' }, 3);
                    int dot = e[1].LastIndexOf('.');
                    MethodInfo entry = _lib.GetType(e[1].Substring(0, dot), true)
                        .GetMethod(e[1].Substring(dot + 1), BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
                    SysFreeString(IntPtr.Zero); // loads the host's oleaut32 before a plug-in asks Mono for a BSTR
                    int n = (int)_ui.Invoke(new Func<object>(() => entry.Invoke(null,
                        new object[] { (Arg(e, 2) ?? "").Replace("{hwnd}", _window == null ? "0" : _window.Handle.ToString()) })));
                    Out.WriteLine("return " + n);
                    if (a[0] == "bstr" && n >= 4096)
                    {
                        Out.WriteLine("text " + Marshal.PtrToStringBSTR(new IntPtr(n)));
                        Marshal.FreeBSTR(new IntPtr(n));
                    }
                    break;
                default: Out.WriteLine("unknown " + a[0]); break;
            }
        }

        private static ExtentionData Data(string[] a)
        {
            Core.ReaderCoreType = a[1];
            Core.ReaderCoreId = a[2];
            return new ExtentionData { CoreConnector = Core, PersonId = Arg(a, 3) };
        }

        private static void OnUi(Action action)
        {
            _ui.BeginInvoke(new Action(() =>
            {
                _busy++;
                try { action(); }
                catch (Exception e) { Out.WriteLine("error " + e.Message); }
                finally { _busy--; }
            }));
        }

        private static bool UserAction(string name, string value, bool twice)
        {
            Control c = Find(name);
            if (c == null || !c.Enabled) return false;
            if (c is CheckBox) ((CheckBox)c).Checked = value == "1";
            else if (c is ComboBox) ((ComboBox)c).SelectedIndex = int.Parse(value);
            else if (c is ListBox) ((ListBox)c).SelectedIndex = int.Parse(value);
            else if (c is TabControl) ((TabControl)c).SelectedIndex = int.Parse(value);
            else if (c is TextBox) ((TextBox)c).Text = value;
            else if (c is Button) OnUi(((Button)c).PerformClick);
            else if (c is NumericUpDown) ((NumericUpDown)c).Value = decimal.Parse(value);
            else if (c is ListView)
            {
                ListViewItem row = ((ListView)c).Items[int.Parse(value)];
                row.Selected = true;
                typeof(Control).GetMethod("OnMouseDown", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(c, new object[] { new MouseEventArgs(MouseButtons.Left, 1, row.Bounds.X + 1, row.Bounds.Y + 1, 0) });
                foreach (string e in twice ? new[] { "OnMouseUp", "OnDoubleClick", "OnMouseDoubleClick" } : new[] { "OnMouseUp" })
                    typeof(Control).GetMethod(e, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(c, new object[] { e == "OnDoubleClick"
                        ? EventArgs.Empty : new MouseEventArgs(MouseButtons.Left, twice ? 2 : 1, row.Bounds.X + 1, row.Bounds.Y + 1, 0) });
            }
            else if (c is TreeView)
            {
                bool mark = ((TreeView)c).CheckBoxes && value.Length > 1 && (value[0] == '+' || value[0] == '-');
                TreeNode node = Nodes(((TreeView)c).Nodes).FirstOrDefault(n => n.Text == (mark ? value.Substring(1) : value));
                if (node == null) return false;
                if (mark) node.Checked = value[0] == '+';
                ((TreeView)c).SelectedNode = node;
                if (twice)
                    typeof(TreeView).GetMethod("OnNodeMouseDoubleClick", BindingFlags.Instance | BindingFlags.NonPublic)
                        .Invoke(c, new object[] { new TreeNodeMouseClickEventArgs(node, MouseButtons.Left, 2, 0, 0) });
            }
            else return false;
            return true;
        }

        private static string Text(string name)
        {
            Control c = Find(name);
            if (c is TreeView)
                return ((TreeView)c).SelectedNode?.Text;
            if (c is ListView)
                return string.Join("|", ((ListView)c).Items.Cast<ListViewItem>().Select(r => string.Join(" ", r.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(t => t.Text))));
            return c == null ? null : c.Text.Replace("\r", "").Replace('\n', '|');
        }

        private static Control Find(string name)
        {
            Form form = Application.OpenForms.Cast<Form>().LastOrDefault();
            Control root = form != null && form == _window ? Control.FromHandle(GetWindow(form.Handle, 5)) : form; // GW_CHILD: the panel
            return root == null ? null : root.Controls.Find(name, true).FirstOrDefault();
        }

        private static IEnumerable<Control> All(Control c)
        {
            return c.Controls.Cast<Control>().SelectMany(k => new[] { k }.Concat(All(k)));
        }

        private static IEnumerable<ToolStripItem> Items(ToolStripItemCollection items)
        {
            return items.Cast<ToolStripItem>().SelectMany(i => new[] { i }.Concat(i is ToolStripDropDownItem ? Items(((ToolStripDropDownItem)i).DropDownItems) : new ToolStripItem[0]));
        }

        private static IEnumerable<TreeNode> Nodes(TreeNodeCollection nodes)
        {
            return nodes.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(Nodes(n.Nodes)));
        }
    }
}

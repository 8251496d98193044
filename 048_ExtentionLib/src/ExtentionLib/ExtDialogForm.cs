/*
 * Edits per-object person options stored as Base64 XML. The constructor parses the given text into
 * options by object guid. On load the core is asked for the server tree, and its answer fills a
 * TreeView of server, ACU and terminal nodes, each holding its stored options or null. Selecting a
 * node shows its own options, or else its parent's or defaults, and the customize check gives the
 * node a copy of the inherited options or drops them. Apply writes every node that has options
 * back into the result, which otherwise stays the text passed in.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml.Linq;
using PersonExtentions;
using QuadeDor.jalrofen_run;
using QuadeDor.jalrofen_run.SDK.Data;
using ExtentionLib.Properties;

namespace ExtentionLib
{
    /// <summary>
    /// Dialog of the "jalrofen_user_prms" param: the person's options per server and per device (ACU or terminal),
    /// kept as Base64 XML (root JalrofenExtRoot, one Options element per object). A node without options of its own
    /// follows its server, a server without them the driver's defaults.
    /// </summary>
    public class ExtDialogForm : CustomExtDialogForm
    {
        private readonly ICoreConnector _core;
        private readonly Dictionary<Guid, PersonOptions> _stored;
        /// <summary>
        /// Holds the input text until Apply replaces it, so cancelling returns the original.
        /// </summary>
        private object _result;
        /// <summary>
        /// Set while controls are filled from a node, so their change events don't write back into
        /// options.
        /// </summary>
        private bool _loading;

        private TreeView mainTree;
        private CheckBox customizeCheck, identifyCheck, identifyFaceCheck, isAdminCheck, blacklistCheck, skipFlagCheck;
        private ComboBox securityLevelCombo, authModeCombo;
        private GroupBox settingsGroup;
        private ColorizedButton applyButton, cancelButton;

        public ExtDialogForm(ICoreConnector coreConnector, string paramTextBase64)
        {
            InitializeComponent();
            _result = paramTextBase64;
            PersonOptionsExtractor.Extract(paramTextBase64, out _stored);
            _core = coreConnector;
            // Detached again in OnFormClosed.
            _core.OnObjectsTree += onCoreObjectsTree;
        }

        public override object GetResult()
        {
            return _result;
        }

        private void onLoad(object sender, EventArgs e)
        {
            _core.TryMakeTreeRequestAsync("JALROFEN_SERVER");
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            _core.OnObjectsTree -= onCoreObjectsTree;
            base.OnFormClosed(e);
        }

        private void onCoreObjectsTree(object sender, ObjectsTreeArgs e)
        {
            // BeginInvoke runs the fill on the form's UI thread; failed or empty answers are
            // ignored.
            if (e.Tree != null && e.Tree.Success)
                BeginInvoke(new Action(() => fillTree(mainTree.Nodes, e.Tree.RootLevel)));
        }

        private void fillTree(TreeNodeCollection nodes, TreeElement[] level)
        {
            // A null level counts as empty; objects of other types are skipped along with their
            // children.
            foreach (TreeElement el in level ?? new TreeElement[0])
            {
                PersonOptions options;
                _stored.TryGetValue(el.ObjectGuid, out options);
                JalrofenBaseNode node;
                switch (el.ObjectType)
                {
                    case "JALROFEN_SERVER": node = new JalrofenRootNode(el.ObjectName, el.ObjectGuid, options); break;
                    case "JALROFEN_ACU": node = new JalrofenACUNode(el.ObjectName, el.ObjectGuid, options); break;
                    case "JALROFEN_TERMINAL": node = new JalrofenTreminalNode(el.ObjectName, el.ObjectGuid, options); break;
                    default: continue;
                }
                nodes.Add(node);
                // Only server nodes' children are walked, so ACUs and terminals sit one level
                // below their server.
                if (node is JalrofenRootNode) fillTree(node.Nodes, el.Children);
            }
            mainTree.ExpandAll();
        }

        /// <summary>What a node follows while it has no options of its own.</summary>
        private static PersonOptions inherited(JalrofenBaseNode node)
        {
            // Only the direct parent counts: a server, or a device under a server without options,
            // gets a fresh default PersonOptions.
            return (node.Parent as JalrofenBaseNode)?.Options ?? new PersonOptions();
        }

        private void onAfterSelect(object sender, TreeViewEventArgs e)
        {
            JalrofenBaseNode node = (JalrofenBaseNode)e.Node;
            PersonOptions options = node.Options ?? inherited(node);
            _loading = true;
            customizeCheck.Checked = node.Options != null;
            identifyCheck.Checked = options.Identify;
            identifyFaceCheck.Checked = options.IdentifyFace;
            isAdminCheck.Checked = options.IsAdmin;
            blacklistCheck.Checked = options.Blacklist;
            skipFlagCheck.Checked = options.SkipFlag;
            // Security levels 1 to 9 sit at combo indexes 0 to 8; AuthMode is used as the index
            // directly.
            securityLevelCombo.SelectedIndex = options.SecurityLevel - 1;
            authModeCombo.SelectedIndex = options.AuthMode;
            settingsGroup.Enabled = node.Options != null;
            // The customize check starts disabled and is enabled once any node is selected.
            customizeCheck.Enabled = true;
            _loading = false;
        }

        private void onCustomizeChanged(object sender, EventArgs e)
        {
            if (_loading) return;
            JalrofenBaseNode node = (JalrofenBaseNode)mainTree.SelectedNode;
            // Checking clones what the node inherits, so edits leave the parent alone; unchecking
            // sets null so the node follows its parent again, and the controls are reloaded.
            node.Options = customizeCheck.Checked ? (PersonOptions)inherited(node).Clone() : null;
            onAfterSelect(mainTree, new TreeViewEventArgs(node));
            applyButton.Enabled = true;
        }

        private void onOptionChanged(object sender, EventArgs e)
        {
            if (_loading) return;
            // Non-null here, since the settings group is enabled only for a node with its own
            // options; every field is rewritten from the controls.
            PersonOptions options = ((JalrofenBaseNode)mainTree.SelectedNode).Options;
            options.Identify = identifyCheck.Checked;
            options.IdentifyFace = identifyFaceCheck.Checked;
            options.IsAdmin = isAdminCheck.Checked;
            options.Blacklist = blacklistCheck.Checked;
            options.SkipFlag = skipFlagCheck.Checked;
            options.SecurityLevel = securityLevelCombo.SelectedIndex + 1;
            options.AuthMode = authModeCombo.SelectedIndex;
            applyButton.Enabled = true;
        }

        private static IEnumerable<JalrofenBaseNode> allNodes(TreeNodeCollection nodes)
        {
            // Depth-first, each parent before its children.
            return nodes.OfType<JalrofenBaseNode>().SelectMany(n => new[] { n }.Concat(allNodes(n.Nodes)));
        }

        private void onApply(object sender, EventArgs e)
        {
            // Only nodes with their own options are written, each as an Options element with its
            // guid and option attributes.
            XElement root = new XElement(Consts.JALROFEN_EXT_ROOT, allNodes(mainTree.Nodes).Where(n => n.Options != null)
                .Select(n => new XElement(Consts.OPTIONS, new XAttribute(Consts.GUID, n.ObjectGuid), n.Options.GetXAttributes())));
            // The same code page PersonOptionsExtractor reads with.
            _result = Convert.ToBase64String(Encoding.Default.GetBytes(root.ToString()));
            // Setting DialogResult closes the modal form with OK.
            DialogResult = DialogResult.OK;
        }

        private CheckBox check(string name, string text, int y)
        {
            CheckBox c = new CheckBox { Name = name, Text = text, Location = new Point(10, y), Size = new Size(220, 20) };
            c.CheckedChanged += onOptionChanged;
            settingsGroup.Controls.Add(c);
            return c;
        }

        private ComboBox combo(string name, string text, int y, IEnumerable<object> items)
        {
            settingsGroup.Controls.Add(new Label { Text = text, Location = new Point(10, y + 3), Size = new Size(100, 20) });
            ComboBox c = new ComboBox { Name = name, DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(110, y), Size = new Size(120, 21) };
            c.Items.AddRange(items.ToArray());
            c.SelectedIndexChanged += onOptionChanged;
            settingsGroup.Controls.Add(c);
            return c;
        }

        /// <summary>
        /// Builds the controls in code; customize and the settings group stay disabled until a node
        /// is selected, and auth mode items 0 to 25 are listed in order so the index equals the
        /// mode.
        /// </summary>
        private void InitializeComponent()
        {
            mainTree = new TreeView { Name = "mainTree", Location = new Point(8, 8), Size = new Size(220, 262), HideSelection = false };
            mainTree.AfterSelect += onAfterSelect;
            customizeCheck = new CheckBox { Name = "customizeCheck", Text = Resources.EXT_CUSTOMIZE, Location = new Point(236, 8), Size = new Size(240, 20), Enabled = false };
            customizeCheck.CheckedChanged += onCustomizeChanged;
            settingsGroup = new GroupBox { Name = "settingsGroup", Location = new Point(236, 32), Size = new Size(240, 200), Enabled = false };
            identifyCheck = check("identifyCheck", Resources.EXT_IDENTIFY, 18);
            identifyFaceCheck = check("identifyFaceCheck", Resources.EXT_IDENTIFY_FACE, 40);
            isAdminCheck = check("isAdminCheck", Resources.EXT_IS_ADMIN, 62);
            blacklistCheck = check("blacklistCheck", Resources.EXT_BLACKLIST, 84);
            skipFlagCheck = check("skipFlagCheck", Resources.EXT_SKIP_FLAG, 106);
            securityLevelCombo = combo("securityLevelCombo", Resources.EXT_SECURITY_LEVEL, 132, Enumerable.Range(1, 9).Cast<object>());
            authModeCombo = combo("authModeCombo", Resources.EXT_AUTH_MODE, 162,
                Enumerable.Range(0, 26).Select(i => (object)(i + " " + JalrofenAuthType.Create(i).Description)));
            applyButton = new ColorizedButton { Name = "applyButton", Text = Resources.GUI_OK, Location = new Point(306, 246), Size = new Size(82, 24), Enabled = false };
            applyButton.Click += onApply;
            cancelButton = new ColorizedButton { Name = "cancelButton", Text = Resources.GUI_CANCEL, Location = new Point(394, 246), Size = new Size(82, 24), DialogResult = DialogResult.Cancel };
            Controls.AddRange(new Control[] { mainTree, customizeCheck, settingsGroup, applyButton, cancelButton });
            ClientSize = new Size(484, 278);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = Resources.EXT_CAPTION;
            Load += onLoad;
        }
    }
}

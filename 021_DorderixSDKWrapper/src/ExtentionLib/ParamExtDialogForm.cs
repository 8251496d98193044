/*
 * Edits per-controller person options against the live object tree. The stored value is unpacked
 * once in the constructor. The tree is requested when the form loads and built when the core
 * answers, and each controller node carries its own options (or none) plus its card groups.
 * Selecting a node copies its options into the controls under a loading flag, and edits copy them
 * back into that node. OK repacks every node that has options into the result.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml.Linq;
using PersonExtentions;
using QuadeDor;

namespace ExtentionLib
{
    /// <summary>
    /// Dialog of the "dorderix_ext" param: the person's options on each access controller of the HIKVISION objects
    /// (from the core's object tree), kept as PersonOptions describes. A controller without options of its own keeps
    /// the device's settings; the password applies only where the device takes one (terminals).
    /// </summary>
    internal class ParamExtDialogForm : CustomExtDialogForm
    {
        private readonly ICoreConnector _core;
        private readonly Dictionary<Guid, PersonOptions> _stored;
        /// <summary>
        /// Holds the text passed in until OK repacks it, so a cancelled dialog returns the original
        /// value from GetResult.
        /// </summary>
        private object _result;
        /// <summary>
        /// Set while onAfterSelect fills the controls, whose change events would otherwise write
        /// back into the node's options, or into null when the node has none.
        /// </summary>
        private bool _loading;

        private TreeView mainTree;
        private CheckBox customizeCheck, leaderCardCheck;
        private GroupBox settingsGroup;
        private ComboBox verifyModeCombo, cardTypeCombo;
        private NumericUpDown maxSwipeTimesBox;
        private TextBox passwordBox;
        private FlowLayoutPanel groupsPanel;
        private Button applyButton, cancelButton;

        internal ParamExtDialogForm(ICoreConnector coreConnector, string paramTextBase64)
        {
            InitializeComponent();
            _result = paramTextBase64;
            _stored = PersonOptions.Extract(paramTextBase64);
            _core = coreConnector;
            // Subscribed before the form loads and unsubscribed in OnFormClosed.
            _core.OnObjectsTree += onCoreObjectsTree;
        }

        public override object GetResult() { return _result; }

        /// <summary>
        /// The tree arrives later through OnObjectsTree; the request goes out on Load, once the
        /// form has a handle for BeginInvoke.
        /// </summary>
        private void onLoad(object sender, EventArgs e) { _core.TryMakeTreeRequestAsync(DorderixDevices.ROOT); }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            _core.OnObjectsTree -= onCoreObjectsTree;
            base.OnFormClosed(e);
        }

        private void onCoreObjectsTree(object sender, ObjectsTreeArgs e)
        {
            // Failed or empty answers are ignored and leave the tree empty; the handler may run
            // off the UI thread, hence BeginInvoke.
            if (e.Tree != null && e.Tree.Success)
                BeginInvoke(new Action(() => fillTree(e.Tree.RootLevel)));
        }

        private static readonly string[] AcsTypes = { DorderixDevices.X26, DorderixDevices.X28, DorderixDevices.K1T605XF, DorderixDevices.K1T606X,
            DorderixDevices.K5603X, DorderixDevices.K1T671X, DorderixDevices.TERMINAL };

        private void fillTree(TreeElement[] roots)
        {
            // Only top-level elements of the root type are shown, and under each one only
            // controllers of the listed types.
            foreach (TreeElement root in (roots ?? new TreeElement[0]).Where(r => r.ObjectType == DorderixDevices.ROOT))
            {
                var rootNode = new DorderixRootNode(root.ObjectName, root.ObjectGuid);
                foreach (TreeElement acs in (root.Children ?? new TreeElement[0]).Where(a => AcsTypes.Contains(a.ObjectType)))
                {
                    PersonOptions options;
                    // A controller with no stored entry gets null options, meaning it keeps the
                    // device's settings.
                    _stored.TryGetValue(acs.ObjectGuid, out options);
                    // The last constructor argument is false only for X26 and X28 controllers.
                    bool keypad = acs.ObjectType != DorderixDevices.X26 && acs.ObjectType != DorderixDevices.X28;
                    // Tag carries the controller's card groups, the children whose type ends in
                    // _CARD_GRP, for onAfterSelect to list.
                    rootNode.Nodes.Add(new DorderixACSNode(acs.ObjectName, acs.ObjectGuid, acs.ObjectType, options, keypad)
                    {
                        Tag = (acs.Children ?? new TreeElement[0]).Where(g => g.ObjectType.EndsWith("_CARD_GRP"))
                            .Select(g => new GroupListItem(g.ObjectGuid, g.ObjectName)).ToArray()
                    });
                }
                mainTree.Nodes.Add(rootNode);
            }
            mainTree.ExpandAll();
        }

        private void onAfterSelect(object sender, TreeViewEventArgs e)
        {
            var node = e.Node as DorderixACSNode;
            // Root nodes and controllers without options show the defaults of a fresh
            // PersonOptions, with the settings disabled.
            PersonOptions o = node?.Options ?? new PersonOptions();
            _loading = true;
            customizeCheck.Enabled = node != null;
            customizeCheck.Checked = node?.Options != null;
            settingsGroup.Enabled = node?.Options != null;
            // An unknown verify mode falls back to the first item, the device setting.
            verifyModeCombo.SelectedItem = verifyModeCombo.Items.Cast<VerifyModeComboItem>().FirstOrDefault(m => m.Mode == o.VerifyMode) ?? verifyModeCombo.Items[0];
            // The card type is 1-based against the list: 1 selects index 0, 0 gives Max(0, -1) =
            // 0, and 9 is capped at 7 and selects index 6, the last.
            cardTypeCombo.SelectedIndex = Math.Max(0, Math.Min(cardTypeCombo.Items.Count, o.CardType) - 1);
            leaderCardCheck.Checked = o.LeaderCard;
            // Clamped to 0..255, the box's range, because a Value outside it throws.
            maxSwipeTimesBox.Value = Math.Max(0, Math.Min(255, o.MaxSwipeTimes));
            passwordBox.Text = o.AuthPassword;
            passwordBox.Enabled = node != null && node.AuthPassPossible;
            groupsPanel.Controls.Clear();
            int i = 0;
            foreach (GroupListItem g in node?.Tag as GroupListItem[] ?? new GroupListItem[0])
            {
                // Checked is set in the initializer before the handler is attached; the counter
                // names the boxes group0, group1 and so on.
                var check = new CheckBox { Name = "group" + i++, Text = g.ToString(), Tag = g, AutoSize = true, Checked = o.Groups.Contains(g.GroupGuid) };
                check.CheckedChanged += onOptionChanged;
                groupsPanel.Controls.Add(check);
            }
            _loading = false;
        }

        private void onCustomizeChanged(object sender, EventArgs e)
        {
            if (_loading) return;
            var node = (DorderixACSNode)mainTree.SelectedNode;
            // Checking gives the node fresh default options; unchecking drops them, so OK leaves
            // this controller out. onAfterSelect then reloads the controls from the new state.
            node.Options = customizeCheck.Checked ? new PersonOptions() : null;
            onAfterSelect(mainTree, new TreeViewEventArgs(node));
            applyButton.Enabled = true;
        }

        private void onOptionChanged(object sender, EventArgs e)
        {
            if (_loading) return;
            // Reached only when options exist, since the settings group is disabled otherwise;
            // every control is copied back, not just the one that changed.
            PersonOptions o = ((DorderixACSNode)mainTree.SelectedNode).Options;
            o.VerifyMode = ((VerifyModeComboItem)verifyModeCombo.SelectedItem).Mode;
            o.CardType = cardTypeCombo.SelectedIndex + 1;
            o.LeaderCard = leaderCardCheck.Checked;
            o.MaxSwipeTimes = (int)maxSwipeTimesBox.Value;
            o.AuthPassword = passwordBox.Text;
            o.Groups = groupsPanel.Controls.OfType<CheckBox>().Where(c => c.Checked).Select(c => ((GroupListItem)c.Tag).GroupGuid).ToList();
            applyButton.Enabled = true;
        }

        private void onApply(object sender, EventArgs e)
        {
            // Only controllers with options are written; stored entries for controllers absent
            // from the current tree are not carried over.
            XElement root = new XElement(Consts.HIKVISION_EXT_ROOT, mainTree.Nodes.Cast<TreeNode>().SelectMany(r => r.Nodes.OfType<DorderixACSNode>())
                .Where(n => n.Options != null).Select(n => n.Options.ToXml(n.AcsType, n.ObjectGuid)));
            _result = Convert.ToBase64String(Encoding.Default.GetBytes(root.ToString()));
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Adds a label at x 10, 3 pixels lower to line up with the control, and places the control
        /// at x 120 with a fixed size, all inside settingsGroup.
        /// </summary>
        private T add<T>(T c, string label, int y) where T : Control
        {
            settingsGroup.Controls.Add(new Label { Text = label, Location = new Point(10, y + 3), Size = new Size(110, 20) });
            c.Location = new Point(120, y);
            c.Size = new Size(150, 21);
            settingsGroup.Controls.Add(c);
            return c;
        }

        /// <summary>
        /// The change handlers are attached only after the lists are filled, and the groups panel
        /// gets its real height after add has set it to 21.
        /// </summary>
        private void InitializeComponent()
        {
            mainTree = new TreeView { Name = "mainTree", Location = new Point(8, 8), Size = new Size(220, 312), HideSelection = false };
            mainTree.AfterSelect += onAfterSelect;
            customizeCheck = new CheckBox { Name = "customizeCheck", Text = "Own settings on this device", Location = new Point(236, 8), Size = new Size(280, 20), Enabled = false };
            customizeCheck.CheckedChanged += onCustomizeChanged;
            settingsGroup = new GroupBox { Name = "settingsGroup", Location = new Point(236, 32), Size = new Size(280, 250), Enabled = false };
            verifyModeCombo = add(new ComboBox { Name = "verifyModeCombo", DropDownStyle = ComboBoxStyle.DropDownList }, "Verify mode", 18);
            verifyModeCombo.Items.AddRange(new object[] { new VerifyModeComboItem("", "Device setting"), new VerifyModeComboItem("card", "Card"),
                new VerifyModeComboItem("cardAndPw", "Card and password"), new VerifyModeComboItem("fp", "Fingerprint"),
                new VerifyModeComboItem("fpOrCard", "Fingerprint or card"), new VerifyModeComboItem("face", "Face") });
            cardTypeCombo = add(new ComboBox { Name = "cardTypeCombo", DropDownStyle = ComboBoxStyle.DropDownList }, "Card type", 46);
            cardTypeCombo.Items.AddRange(new object[] { "Normal", "Disabled", "Blacklist", "Patrol", "Duress", "Super", "Visitor" });
            maxSwipeTimesBox = add(new NumericUpDown { Name = "maxSwipeTimesBox", Maximum = 255 }, "Max swipes (0: any)", 74);
            passwordBox = add(new TextBox { Name = "passwordBox", UseSystemPasswordChar = true }, "Password", 102);
            leaderCardCheck = add(new CheckBox { Name = "leaderCardCheck" }, "Leader card", 130);
            groupsPanel = add(new FlowLayoutPanel { Name = "groupsPanel", AutoScroll = true, FlowDirection = FlowDirection.TopDown }, "Card groups", 158);
            groupsPanel.Height = 84;
            verifyModeCombo.SelectedIndexChanged += onOptionChanged;
            cardTypeCombo.SelectedIndexChanged += onOptionChanged;
            maxSwipeTimesBox.ValueChanged += onOptionChanged;
            passwordBox.TextChanged += onOptionChanged;
            leaderCardCheck.CheckedChanged += onOptionChanged;
            applyButton = new Button { Name = "applyButton", Text = "OK", Location = new Point(346, 296), Size = new Size(82, 24), Enabled = false };
            applyButton.Click += onApply;
            cancelButton = new Button { Name = "cancelButton", Text = "Cancel", Location = new Point(434, 296), Size = new Size(82, 24), DialogResult = DialogResult.Cancel };
            Controls.AddRange(new Control[] { mainTree, customizeCheck, settingsGroup, applyButton, cancelButton });
            ClientSize = new Size(524, 328);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Hikvision person settings";
            Load += onLoad;
        }
    }
}

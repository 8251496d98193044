/*
 * Edits per-camera settings carried in a message and shows the cameras as a tree grouped under
 * their slave servers. SetData parses the camera, gate and slave lists and the indexed CAM.*
 * parameters into _fullTree, then calls filterTree. filterTree rebuilds the visible tree from
 * _fullTree using the status, name, ID and server filters, and edits to those filters are delayed
 * through a timer. Selecting a camera node loads its settings into the three settings combos, and
 * the combo handlers write changes back into that node's CameraSettings. GetDataBSTRString writes
 * every non-default setting in _fullTree back into CAM.* parameters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace PropWrapper
{
    class CamsSettingsControl : SharpUtils.MsgWrapperExtensionControl
    {
        /// <summary>
        /// Maps each slave server object to its cameras, each paired with a settings object. It is
        /// rebuilt only by SetData and is never filtered, so filterTree can always rebuild the
        /// visible tree from it.
        /// </summary>
        IReadOnlyDictionary<QuadeDor.StorageObjects.CoreObject, List<Tuple<QuadeDor.StorageObjects.CoreObject, CameraTreeNode.Settings>>> _fullTree;
        /// <summary>
        /// Camera node whose settings the combos show. While it is null, the three settings
        /// handlers do nothing.
        /// </summary>
        CameraTreeNode _lastSelectedCamNode;
        /// <summary>
        /// Delay timer for the filters: onFilterChanged restarts it on each edit, and filterTree
        /// stops it, so it fires at most once per pause in typing.
        /// </summary>
        Timer _filterTimer;
        /// <summary>
        /// Raised while onCamsTreeAfterSelect loads the combos, so the SelectedIndexChanged
        /// handlers don't write those values back into the settings.
        /// </summary>
        bool _preventSettingsChange;

        TableLayoutPanel mainLayout;
        ColorizedTreeView camsTree;
        ColorizedGroupBox rowGroup;
        TableLayoutPanel settingsLayout;
        ComboBox settingsCompressCombo;
        ComboBox settingsStreamCombo;
        Label settingsGateLabel;
        Label settingsCompressLabel;
        Label settingsStreamLabel;
        ComboBox settingsGateCombo;
        ColorizedGroupBox filterGroup;
        TableLayoutPanel filterLayout;
        Label filterServerLabel;
        TextBox filterIDText;
        Label filterIDLabel;
        TextBox filterNameText;
        Label filterNameLabel;
        ComboBox filterServerCombo;
        ComboBox filterStatusCombo;
        Label filterStatusLabel;
        ColorizedButton controlClearButton;
        ColorizedButton controlCollapseButton;
        System.ComponentModel.IContainer components = null;

        public CamsSettingsControl()
            : base()
        {
            InitializeComponent();

            _preventSettingsChange = false;
            _lastSelectedCamNode = null;

            // delay filtering while typing
            _filterTimer = new Timer();
            // A value of 2000 means filterTree runs two seconds after the last filter edit,
            // because each edit restarts the countdown.
            _filterTimer.Interval = 2000;
            _filterTimer.Tick += (s, e) => filterTree();

            // set colors
            var cs = SharpUtils.ColorScheme.Get();
            BackColor = cs.MainBackColor;
            ForeColor = cs.MainForeColor;

            // images
            camsTree.ImageList = new ImageList();
            camsTree.ImageList.ColorDepth = ColorDepth.Depth32Bit;
            // The order of these adds sets their ImageList indexes: 0 is the server icon and 1 is
            // the camera icon.
            camsTree.ImageList.Images.Add(Properties.Resources.slave_small_icon);
            camsTree.ImageList.Images.Add(Properties.Resources.cam_small_icon);

            // filter
            filterStatusCombo.Items.Add(Properties.Resources.FilterUsageAny);
            filterStatusCombo.Items.Add(Properties.Resources.FilterUsageUsed);
            filterStatusCombo.Items.Add(Properties.Resources.FilterUsageUnused);

            // defaults
            filterStatusCombo.SelectedIndex = 0;
            // The position of each item is the value stored in the settings, because the handlers
            // save SelectedIndex and onCamsTreeAfterSelect sets SelectedIndex from the stored
            // value.
            settingsStreamCombo.Items.AddRange(PropUtils.StreamSync.Values.ToArray());
            settingsStreamCombo.SelectedIndex = 0;
            settingsCompressCombo.Items.AddRange(PropUtils.CompressSync.Values.ToArray());
            settingsCompressCombo.SelectedIndex = 0;

            // event processing
            camsTree.AfterSelect += onCamsTreeAfterSelect;
            // All four filter inputs share onFilterChanged, which only restarts the timer.
            filterStatusCombo.SelectedIndexChanged += onFilterChanged;
            filterNameText.TextChanged += onFilterChanged;
            filterIDText.TextChanged += onFilterChanged;
            filterServerCombo.SelectedIndexChanged += onFilterChanged;
            settingsCompressCombo.SelectedIndexChanged += onSettingsCompressComboSelectedIndexChanged;
            settingsGateCombo.SelectedIndexChanged += onSettingsGateComboSelectedIndexChanged;
            settingsStreamCombo.SelectedIndexChanged += onSettingsStreamComboSelectedIndexChanged;
        }

        /// <summary>
        /// Saves the stream index, marks the node bold when the index is above 0, and then checks
        /// the node again against the status filter only, because usage is the only thing a stream
        /// change can alter. For example, with the filter on Used, setting the stream to 0 removes
        /// the node, and also removes its server node if that leaves it empty.
        /// </summary>
        void onSettingsStreamComboSelectedIndexChanged(object sender, EventArgs e)
        {
            if (!_preventSettingsChange && _lastSelectedCamNode != null)
            {
                _lastSelectedCamNode.CameraSettings.Stream = settingsStreamCombo.SelectedIndex;
                _lastSelectedCamNode.NodeFont = new System.Drawing.Font(
                    camsTree.Font,
                    settingsStreamCombo.SelectedIndex > 0 ? System.Drawing.FontStyle.Bold : System.Drawing.FontStyle.Regular
                );

                // check if camera settings need to be removed from tree
                var camera = _lastSelectedCamNode.Camera;
                var camSettings = _lastSelectedCamNode.CameraSettings;
                // Index 0 gives null (no status filter), index 1 gives true, and index 2 gives
                // false.
                var filterUseStatus = filterStatusCombo.SelectedIndex > 0 ? (bool?)(filterStatusCombo.SelectedIndex == 1) : null;
                if (!isNodePassFilter(camera, camSettings, filterUseStatus, null, null))
                {
                    var slaveNode = _lastSelectedCamNode.Parent;
                    slaveNode.Nodes.Remove(_lastSelectedCamNode);
                    if (slaveNode.Nodes.Count == 0)
                        camsTree.Nodes.Remove(slaveNode);
                }
                else
                {
                    _lastSelectedCamNode.UpdateToolTip();
                }

                // update clear button
                checkClearButton();
            }
        }

        /// <summary>
        /// SelectedItem is cast with as, so the gate becomes null when nothing is selected. A gate
        /// change can't affect filtering, so only the tooltip is refreshed.
        /// </summary>
        void onSettingsGateComboSelectedIndexChanged(object sender, EventArgs e)
        {
            if (!_preventSettingsChange && _lastSelectedCamNode != null)
            {
                _lastSelectedCamNode.CameraSettings.Gate = settingsGateCombo.SelectedItem as QuadeDor.StorageObjects.CoreObject;
                _lastSelectedCamNode.UpdateToolTip();

                // update clear button
                checkClearButton();
            }
        }

        /// <summary>
        /// The compress index is stored as it stands; like the gate, it plays no part in filtering.
        /// </summary>
        void onSettingsCompressComboSelectedIndexChanged(object sender, EventArgs e)
        {
            if (!_preventSettingsChange && _lastSelectedCamNode != null)
            {
                _lastSelectedCamNode.CameraSettings.Compress = settingsCompressCombo.SelectedIndex;
                _lastSelectedCamNode.UpdateToolTip();

                // update clear button
                checkClearButton();
            }
        }

        /// <summary>
        /// Non-camera nodes, and the null node that filterTree passes in, reset the combos and
        /// disable the settings group. This happens only if the group was enabled, so repeated
        /// non-camera selections skip the resets.
        /// </summary>
        void onCamsTreeAfterSelect(object sender, TreeViewEventArgs e)
        {
            _preventSettingsChange = true;

            var node = e.Node as CameraTreeNode;
            if (node != null)
            {
                _lastSelectedCamNode = node as CameraTreeNode;

                // Setting SelectedIndex outside the combo's items throws
                // ArgumentOutOfRangeException, so stored values must fit the combo. buildTreeNodes
                // keeps the stream within 1 to 5 and the compress value within 0 to 5.
                settingsStreamCombo.SelectedIndex = _lastSelectedCamNode.CameraSettings.Stream;
                settingsCompressCombo.SelectedIndex = _lastSelectedCamNode.CameraSettings.Compress;
                settingsGateCombo.SelectedItem = _lastSelectedCamNode.CameraSettings.Gate;

                rowGroup.Enabled = true;
            }
            else if (rowGroup.Enabled)
            {
                settingsStreamCombo.SelectedIndex = 0;
                settingsCompressCombo.SelectedIndex = 0;
                settingsGateCombo.SelectedItem = null;

                rowGroup.Enabled = false;
            }

            _preventSettingsChange = false;
        }

        /// <summary>
        /// CollapseAll runs only when the tree has nodes.
        /// </summary>
        void onControlCollapseButton(object sender, EventArgs e)
        {
            if (camsTree.Nodes.Count > 0)
                camsTree.CollapseAll();
        }

        /// <summary>
        /// ToList materialises the non-default settings before resetting them, because Reset
        /// changes IsDefault, which the lazy Where would read. filterTree then redraws the fonts
        /// and reapplies the status filter. The button stays disabled until the next settings edit
        /// calls checkClearButton.
        /// </summary>
        void onControlClearButton(object sender, EventArgs e)
        {
            controlClearButton.Enabled = false;
            var usedSettings = _fullTree.Values.SelectMany(v => v.Select(t => t.Item2).Where(s => !s.IsDefault)).ToList();
            foreach(var s in usedSettings)
                s.Reset();
            filterTree();
        }

        /// <summary>
        /// Stops the timer so a pending Tick doesn't run filterTree during teardown.
        /// </summary>
        protected override void dispose(bool disposing)
        {
            _filterTimer.Stop();
        }

        /// <summary>
        /// Ignores edits while the control is being disposed or before it has a window handle. Stop
        /// followed by Start resets the countdown to the full interval.
        /// </summary>
        void onFilterChanged(object sender, EventArgs e)
        {
            if (!Disposing && !IsDisposed && IsHandleCreated)
            {
                _filterTimer.Stop();
                _filterTimer.Start();
            }
        }

        /// <summary>
        /// Each filter that is null places no limit. The first criterion that fails rejects the
        /// camera.
        /// </summary>
        bool isNodePassFilter(QuadeDor.StorageObjects.CoreObject camera, CameraTreeNode.Settings settings, bool? filterUseStatus, string filterId, string filterName)
        {
            if (filterUseStatus != null && filterUseStatus.Value != settings.Used)
                return false;

            if (filterId != null && !camera.CoreId.ContainsNoCase(filterId))
                return false;

            if (filterName != null && !camera.CoreName.ContainsNoCase(filterName))
                return false;

            return true;
        }

        void checkClearButton()
        {
            // Counts every camera in _fullTree, including those hidden by the current filters.
            controlClearButton.Enabled = _fullTree.Values.Any(v => v.Any(p => !p.Item2.IsDefault));
        }

        /// <summary>
        /// Rebuilds the visible tree from _fullTree. Empty text boxes become null, which turns that
        /// filter off.
        /// </summary>
        void filterTree()
        {
            _filterTimer.Stop();

            if (Disposing || IsDisposed)
                return;

            var filterId = string.IsNullOrEmpty(filterIDText.Text) ? null : filterIDText.Text;
            var filterName = string.IsNullOrEmpty(filterNameText.Text) ? null : filterNameText.Text;
            var filterServerText = string.IsNullOrEmpty(filterServerCombo.Text) ? null : filterServerCombo.Text;
            // A selected server is matched by reference in the loop below, and any typed text is
            // matched against server names. When both are set, both checks apply.
            var filterServerCoreObject = filterServerCombo.SelectedItem != null ? filterServerCombo.SelectedItem as QuadeDor.StorageObjects.CoreObject : null;
            var filterUseStatus = filterStatusCombo.SelectedIndex > 0 ? (bool?)(filterStatusCombo.SelectedIndex == 1) : null;

            // prevent selection while rebuilding tree
            if (_lastSelectedCamNode != null)
            {
                // A null node clears the combos and disables the settings group before the nodes
                // are discarded, so the handlers can't write to a node that is no longer in the
                // tree.
                onCamsTreeAfterSelect(camsTree, new TreeViewEventArgs(null));
                _lastSelectedCamNode = null;
            }

            // rebuild tree
            camsTree.SuspendLayout();
            // BeginUpdate holds off redrawing until EndUpdate, so the clear-and-rebuild doesn't
            // flicker.
            camsTree.BeginUpdate();
            camsTree.Nodes.Clear();
            var isNodesUsed = false;
            foreach (var server in _fullTree)
            {
                // filter: server
                if (filterServerCoreObject != null && server.Key != filterServerCoreObject) continue;
                if (filterServerText != null && !server.Key.CoreName.ContainsNoCase(filterServerText)) continue;

                // A server is expanded when it holds a visible used camera. Servers with no camera
                // that passes the filters are left out.
                var cams = new List<CameraTreeNode>();
                var isServerExpanded = false;
                foreach (var tuple in server.Value)
                {
                    // filter
                    if (!isNodePassFilter(tuple.Item1, tuple.Item2, filterUseStatus, filterId, filterName)) continue;

                    // tree node
                    var childNode = new CameraTreeNode(tuple.Item1, tuple.Item2);
                    if (childNode.CameraSettings.Used)
                    {
                        isServerExpanded = true;
                        isNodesUsed = true;
                        childNode.NodeFont = new System.Drawing.Font(camsTree.Font, System.Drawing.FontStyle.Bold);
                    }
                    cams.Add(childNode);
                }

                // add to tree
                if (cams.Count > 0)
                {
                    var serverNode = new TreeNode(server.Key.CoreName, cams.ToArray());
                    camsTree.Nodes.Add(serverNode);
                    if (isServerExpanded)
                        serverNode.Expand();
                }
            }

            // sort, expand
            camsTree.Sort();
            // When no visible camera is used, the first server node after sorting is expanded, so
            // the tree doesn't open fully collapsed.
            if (!isNodesUsed && camsTree.Nodes.Count > 0)
                camsTree.Nodes[0].Expand();
            camsTree.EndUpdate();
            camsTree.ResumeLayout();
        }

        /// <summary>
        /// Reads CAM.use.count entries. Entry i is skipped when CAM.use.i is outside 1 to 5, its
        /// camera id is empty, or no camera has that id. A compress value outside 0 to 5 becomes 0,
        /// and an empty or unknown gate id gives a null gate. A later entry for the same camera
        /// overwrites an earlier one. For example, an entry with stream 7 is skipped, and one with
        /// stream 2 and compress 9 keeps stream 2 with compress 0. Every camera then gets either
        /// its parsed settings or new default ones, and cameras whose SlaveId matches no slave are
        /// dropped.
        /// </summary>
        static IReadOnlyDictionary<QuadeDor.StorageObjects.CoreObject, List<Tuple<QuadeDor.StorageObjects.CoreObject, CameraTreeNode.Settings>>> buildTreeNodes(ITV.Misc.Msg message, List<QuadeDor.StorageObjects.CoreObject> cameras, List<QuadeDor.StorageObjects.CoreObject> gates, List<QuadeDor.StorageObjects.CoreObject> slaves)
        {
            var settings = new Dictionary<QuadeDor.StorageObjects.CoreObject, CameraTreeNode.Settings>();
            for (int i = 0, ic = message.GetParamAsInt32("CAM.use.count"); i < ic; i++)
            {
                var stream = message.GetParamAsInt32(string.Format("CAM.use.{0}", i));
                if (stream < 1 || stream > 5)
                    continue;

                var camId = message.GetParam(string.Format("CAM.camera_id.{0}", i));
                if (string.IsNullOrEmpty(camId))
                    continue;

                var camera = cameras.FirstOrDefault(c => c.CoreId == camId);
                if (camera == null)
                    continue;

                var compress = message.GetParamAsInt32(string.Format("CAM.compress.{0}", i));
                if (compress < 0 || compress > 5)
                    compress = 0;

                var gateId = message.GetParam(string.Format("CAM.gate_id.{0}", i));

                settings[camera] = new CameraTreeNode.Settings {
                    Stream = stream,
                    Compress = compress,
                    Gate = !string.IsNullOrEmpty(gateId) ? gates.FirstOrDefault(g => g.CoreId == gateId) : null
                };
            }

            return cameras
                .Select(cam => new { Cam = cam, Settings = settings.TryGetValue(cam, out var s) ? s : new CameraTreeNode.Settings() })
                .Select(x => new { Slave = slaves.FirstOrDefault(s => s.CoreId == x.Cam.SlaveId), x.Cam, x.Settings })
                .Where(x => x.Slave != null)
                .GroupBy(x => x.Slave)
                .ToDictionary(k => k.Key, v => v.Select(x => Tuple.Create(x.Cam, x.Settings)).ToList())
            ;
        }

        /// <summary>
        /// When any loaded camera is used, the status filter is switched to Used with its handler
        /// detached, so the timer doesn't start. filterTree then runs at once. The server and gate
        /// combos are refilled from the new data afterwards.
        /// </summary>
        internal override void SetData(ITV.Misc.Msg message)
        {
            var cameras = PropUtils.ExtractObjects(message.GetParam("cams"), "Cameras").Objects;
            var gates = PropUtils.ExtractObjects(message.GetParam("gates"), "Gates").Objects;
            var slaves = PropUtils.ExtractObjects(message.GetParam("slaves"), "Slaves").Objects;

            _fullTree = buildTreeNodes(message, cameras, gates, slaves);
            if (_fullTree.Values.Any(v => v.Any(p => p.Item2.Used)))
            {
                filterStatusCombo.SelectedIndexChanged -= onFilterChanged;
                filterStatusCombo.SelectedIndex = 1;
                filterStatusCombo.SelectedIndexChanged += onFilterChanged;
            }
            filterTree();

            checkClearButton();

            // remove all servers and re-add
            filterServerCombo.BeginUpdate();
            filterServerCombo.Items.Clear();
            filterServerCombo.Items.AddRange(_fullTree.Keys.ToArray());
            filterServerCombo.EndUpdate();

            // remove all gates and re-add
            settingsGateCombo.BeginUpdate();
            settingsGateCombo.Items.Clear();
            settingsGateCombo.Items.AddRange(gates.ToArray());
            settingsGateCombo.EndUpdate();
        }

        /// <summary>
        /// Writes only non-default settings, under dense indexes 0 to n-1 in the same key layout
        /// that buildTreeNodes reads. A null gate is written as an empty string, which
        /// buildTreeNodes reads back as no gate. For example, two edited cameras give CAM.use.0,
        /// CAM.use.1 and four count parameters all set to 2. The text is returned as a BSTR from
        /// Marshal.StringToBSTR, which must be released with Marshal.FreeBSTR or SysFreeString.
        /// </summary>
        internal override int GetDataBSTRString()
        {
            var message = new ITV.Misc.Msg("");
            var paramIndex = 0;
            foreach (var tuple in _fullTree.Values.SelectMany(v => v.Where(t => !t.Item2.IsDefault)))
            {
                message.SetParamInt(string.Format("CAM.use.{0}", paramIndex), tuple.Item2.Stream);
                message.SetParam(string.Format("CAM.camera_id.{0}", paramIndex), tuple.Item1.CoreId);
                message.SetParamInt(string.Format("CAM.compress.{0}", paramIndex), tuple.Item2.Compress);
                message.SetParam(string.Format("CAM.gate_id.{0}", paramIndex), (tuple.Item2.Gate == null ? string.Empty : tuple.Item2.Gate.CoreId));
                paramIndex++;
            }

            message.SetParamInt("CAM.use.count", paramIndex);
            message.SetParamInt("CAM.camera_id.count", paramIndex);
            message.SetParamInt("CAM.compress.count", paramIndex);
            message.SetParamInt("CAM.gate_id.count", paramIndex);

            return (int)Marshal.StringToBSTR(message.ToString());
        }

        /// <summary>
        /// After base handling, a WM_PAINT invalidates every child control together with its own
        /// children, so they repaint along with this control.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            switch (m.Msg)
            {
                case 0x000F: // WM_PAINT
                    foreach (Control ctrl in Controls)
                        ctrl.Invalidate(true);
                    break;
            }
        }

        /// <summary>
        /// Disposes the designer container when it exists, then the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout. The tree fills the left column across all five rows, the filter and
        /// settings groups span the two right columns, and the Collapse and Clear buttons sit in
        /// the bottom row. The settings group and the Clear button start disabled. The button
        /// clicks are wired here, and the other events are wired in the constructor.
        /// </summary>
        void InitializeComponent()
        {
            mainLayout = new System.Windows.Forms.TableLayoutPanel();
            camsTree = new System.Windows.Forms.ColorizedTreeView();
            rowGroup = new System.Windows.Forms.ColorizedGroupBox();
            settingsLayout = new System.Windows.Forms.TableLayoutPanel();
            settingsCompressCombo = new System.Windows.Forms.ComboBox();
            settingsStreamCombo = new System.Windows.Forms.ComboBox();
            settingsGateLabel = new System.Windows.Forms.Label();
            settingsCompressLabel = new System.Windows.Forms.Label();
            settingsStreamLabel = new System.Windows.Forms.Label();
            settingsGateCombo = new System.Windows.Forms.ComboBox();
            filterGroup = new System.Windows.Forms.ColorizedGroupBox();
            filterLayout = new System.Windows.Forms.TableLayoutPanel();
            filterStatusCombo = new System.Windows.Forms.ComboBox();
            filterStatusLabel = new System.Windows.Forms.Label();
            filterServerLabel = new System.Windows.Forms.Label();
            filterIDText = new System.Windows.Forms.TextBox();
            filterIDLabel = new System.Windows.Forms.Label();
            filterNameText = new System.Windows.Forms.TextBox();
            filterNameLabel = new System.Windows.Forms.Label();
            filterServerCombo = new System.Windows.Forms.ComboBox();
            controlClearButton = new System.Windows.Forms.ColorizedButton();
            controlCollapseButton = new System.Windows.Forms.ColorizedButton();
            mainLayout.SuspendLayout();
            rowGroup.SuspendLayout();
            settingsLayout.SuspendLayout();
            filterGroup.SuspendLayout();
            filterLayout.SuspendLayout();
            SuspendLayout();
            // 
            // mainLayout
            // 
            mainLayout.ColumnCount = 3;
            mainLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            mainLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 120F));
            mainLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 120F));
            mainLayout.Controls.Add(camsTree, 0, 0);
            mainLayout.Controls.Add(rowGroup, 1, 1);
            mainLayout.Controls.Add(filterGroup, 1, 0);
            mainLayout.Controls.Add(controlClearButton, 2, 4);
            mainLayout.Controls.Add(controlCollapseButton, 1, 4);
            mainLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            mainLayout.Location = new System.Drawing.Point(0, 0);
            mainLayout.Name = "mainLayout";
            mainLayout.RowCount = 5;
            mainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 117F));
            mainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 96F));
            mainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            mainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            mainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            mainLayout.Size = new System.Drawing.Size(574, 408);
            mainLayout.TabIndex = 0;
            // 
            // camsTree
            // 
            camsTree.Dock = System.Windows.Forms.DockStyle.Fill;
            camsTree.HideSelection = false;
            camsTree.Location = new System.Drawing.Point(0, 0);
            camsTree.Margin = new System.Windows.Forms.Padding(0);
            camsTree.Name = "camsTree";
            mainLayout.SetRowSpan(camsTree, 5);
            camsTree.ShowNodeToolTips = true;
            camsTree.Size = new System.Drawing.Size(334, 408);
            camsTree.TabIndex = 0;
            // 
            // rowGroup
            // 
            mainLayout.SetColumnSpan(rowGroup, 2);
            rowGroup.Controls.Add(settingsLayout);
            rowGroup.Dock = System.Windows.Forms.DockStyle.Fill;
            rowGroup.Enabled = false;
            rowGroup.Location = new System.Drawing.Point(337, 120);
            rowGroup.Name = "rowGroup";
            rowGroup.Size = new System.Drawing.Size(234, 90);
            rowGroup.TabIndex = 1;
            rowGroup.TabStop = false;
            rowGroup.Text = Properties.Resources.UISettings;
            // 
            // settingsLayout
            // 
            settingsLayout.ColumnCount = 2;
            settingsLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            settingsLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            settingsLayout.Controls.Add(settingsCompressCombo, 1, 1);
            settingsLayout.Controls.Add(settingsStreamCombo, 1, 0);
            settingsLayout.Controls.Add(settingsGateLabel, 0, 2);
            settingsLayout.Controls.Add(settingsCompressLabel, 0, 1);
            settingsLayout.Controls.Add(settingsStreamLabel, 0, 0);
            settingsLayout.Controls.Add(settingsGateCombo, 1, 2);
            settingsLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            settingsLayout.Location = new System.Drawing.Point(3, 16);
            settingsLayout.Name = "settingsLayout";
            settingsLayout.RowCount = 4;
            settingsLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            settingsLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            settingsLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            settingsLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            settingsLayout.Size = new System.Drawing.Size(228, 71);
            settingsLayout.TabIndex = 1;
            // 
            // settingsCompressCombo
            // 
            settingsCompressCombo.Dock = System.Windows.Forms.DockStyle.Fill;
            settingsCompressCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            settingsCompressCombo.FormattingEnabled = true;
            settingsCompressCombo.Location = new System.Drawing.Point(81, 24);
            settingsCompressCombo.Margin = new System.Windows.Forms.Padding(1);
            settingsCompressCombo.MaxDropDownItems = 16;
            settingsCompressCombo.Name = "settingsCompressCombo";
            settingsCompressCombo.Size = new System.Drawing.Size(146, 21);
            settingsCompressCombo.TabIndex = 7;
            // 
            // settingsStreamCombo
            // 
            settingsStreamCombo.Dock = System.Windows.Forms.DockStyle.Fill;
            settingsStreamCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            settingsStreamCombo.FormattingEnabled = true;
            settingsStreamCombo.Location = new System.Drawing.Point(81, 1);
            settingsStreamCombo.Margin = new System.Windows.Forms.Padding(1);
            settingsStreamCombo.MaxDropDownItems = 16;
            settingsStreamCombo.Name = "settingsStreamCombo";
            settingsStreamCombo.Size = new System.Drawing.Size(146, 21);
            settingsStreamCombo.TabIndex = 6;
            // 
            // settingsGateLabel
            // 
            settingsGateLabel.AutoSize = true;
            settingsGateLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            settingsGateLabel.Location = new System.Drawing.Point(3, 46);
            settingsGateLabel.Name = "settingsGateLabel";
            settingsGateLabel.Size = new System.Drawing.Size(74, 23);
            settingsGateLabel.TabIndex = 4;
            settingsGateLabel.Text = Properties.Resources.CamsUIGate;
            settingsGateLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // settingsCompressLabel
            // 
            settingsCompressLabel.AutoSize = true;
            settingsCompressLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            settingsCompressLabel.Location = new System.Drawing.Point(3, 23);
            settingsCompressLabel.Name = "settingsCompressLabel";
            settingsCompressLabel.Size = new System.Drawing.Size(74, 23);
            settingsCompressLabel.TabIndex = 2;
            settingsCompressLabel.Text = Properties.Resources.CamsUICompress;
            settingsCompressLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // settingsStreamLabel
            // 
            settingsStreamLabel.AutoSize = true;
            settingsStreamLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            settingsStreamLabel.Location = new System.Drawing.Point(3, 0);
            settingsStreamLabel.Name = "settingsStreamLabel";
            settingsStreamLabel.Size = new System.Drawing.Size(74, 23);
            settingsStreamLabel.TabIndex = 1;
            settingsStreamLabel.Text = Properties.Resources.CamsUIStream;
            settingsStreamLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // settingsGateCombo
            // 
            settingsGateCombo.Dock = System.Windows.Forms.DockStyle.Fill;
            settingsGateCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            settingsGateCombo.FormattingEnabled = true;
            settingsGateCombo.Location = new System.Drawing.Point(81, 47);
            settingsGateCombo.Margin = new System.Windows.Forms.Padding(1);
            settingsGateCombo.MaxDropDownItems = 16;
            settingsGateCombo.Name = "settingsGateCombo";
            settingsGateCombo.Size = new System.Drawing.Size(146, 21);
            settingsGateCombo.Sorted = true;
            settingsGateCombo.TabIndex = 5;
            // 
            // filterGroup
            // 
            mainLayout.SetColumnSpan(filterGroup, 2);
            filterGroup.Controls.Add(filterLayout);
            filterGroup.Dock = System.Windows.Forms.DockStyle.Fill;
            filterGroup.Location = new System.Drawing.Point(337, 3);
            filterGroup.Name = "filterGroup";
            filterGroup.Size = new System.Drawing.Size(234, 111);
            filterGroup.TabIndex = 2;
            filterGroup.TabStop = false;
            filterGroup.Text = Properties.Resources.UIFilter;
            // 
            // filterLayout
            // 
            filterLayout.ColumnCount = 2;
            filterLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            filterLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            filterLayout.Controls.Add(filterStatusCombo, 1, 0);
            filterLayout.Controls.Add(filterStatusLabel, 0, 0);
            filterLayout.Controls.Add(filterServerLabel, 0, 3);
            filterLayout.Controls.Add(filterIDText, 1, 2);
            filterLayout.Controls.Add(filterIDLabel, 0, 2);
            filterLayout.Controls.Add(filterNameText, 1, 1);
            filterLayout.Controls.Add(filterNameLabel, 0, 1);
            filterLayout.Controls.Add(filterServerCombo, 1, 3);
            filterLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            filterLayout.Location = new System.Drawing.Point(3, 16);
            filterLayout.Name = "filterLayout";
            filterLayout.RowCount = 4;
            filterLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            filterLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            filterLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            filterLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            filterLayout.Size = new System.Drawing.Size(228, 92);
            filterLayout.TabIndex = 0;
            // 
            // filterStatusCombo
            // 
            filterStatusCombo.Dock = System.Windows.Forms.DockStyle.Fill;
            filterStatusCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            filterStatusCombo.FormattingEnabled = true;
            filterStatusCombo.Location = new System.Drawing.Point(81, 1);
            filterStatusCombo.Margin = new System.Windows.Forms.Padding(1);
            filterStatusCombo.MaxDropDownItems = 16;
            filterStatusCombo.Name = "filterStatusCombo";
            filterStatusCombo.Size = new System.Drawing.Size(146, 21);
            filterStatusCombo.TabIndex = 7;
            // 
            // filterStatusLabel
            // 
            filterStatusLabel.AutoSize = true;
            filterStatusLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            filterStatusLabel.Location = new System.Drawing.Point(3, 0);
            filterStatusLabel.Name = "filterStatusLabel";
            filterStatusLabel.Size = new System.Drawing.Size(74, 23);
            filterStatusLabel.TabIndex = 6;
            filterStatusLabel.Text = Properties.Resources.UIStatus;
            filterStatusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // filterServerLabel
            // 
            filterServerLabel.AutoSize = true;
            filterServerLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            filterServerLabel.Location = new System.Drawing.Point(3, 69);
            filterServerLabel.Name = "filterServerLabel";
            filterServerLabel.Size = new System.Drawing.Size(74, 23);
            filterServerLabel.TabIndex = 4;
            filterServerLabel.Text = Properties.Resources.UIServer;
            filterServerLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // filterIDText
            // 
            filterIDText.Dock = System.Windows.Forms.DockStyle.Fill;
            filterIDText.Location = new System.Drawing.Point(81, 48);
            filterIDText.Margin = new System.Windows.Forms.Padding(1, 2, 1, 1);
            filterIDText.Name = "filterIDText";
            filterIDText.Size = new System.Drawing.Size(146, 20);
            filterIDText.TabIndex = 3;
            filterIDText.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // filterIDLabel
            // 
            filterIDLabel.AutoSize = true;
            filterIDLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            filterIDLabel.Location = new System.Drawing.Point(3, 46);
            filterIDLabel.Name = "filterIDLabel";
            filterIDLabel.Size = new System.Drawing.Size(74, 23);
            filterIDLabel.TabIndex = 2;
            filterIDLabel.Text = Properties.Resources.UIID;
            filterIDLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // filterNameText
            // 
            filterNameText.Dock = System.Windows.Forms.DockStyle.Fill;
            filterNameText.Location = new System.Drawing.Point(81, 25);
            filterNameText.Margin = new System.Windows.Forms.Padding(1, 2, 1, 1);
            filterNameText.Name = "filterNameText";
            filterNameText.Size = new System.Drawing.Size(146, 20);
            filterNameText.TabIndex = 0;
            filterNameText.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // filterNameLabel
            // 
            filterNameLabel.AutoSize = true;
            filterNameLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            filterNameLabel.Location = new System.Drawing.Point(3, 23);
            filterNameLabel.Name = "filterNameLabel";
            filterNameLabel.Size = new System.Drawing.Size(74, 23);
            filterNameLabel.TabIndex = 1;
            filterNameLabel.Text = Properties.Resources.UIName;
            filterNameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // filterServerCombo
            // 
            filterServerCombo.Dock = System.Windows.Forms.DockStyle.Fill;
            filterServerCombo.FormattingEnabled = true;
            filterServerCombo.Location = new System.Drawing.Point(81, 70);
            filterServerCombo.Margin = new System.Windows.Forms.Padding(1);
            filterServerCombo.MaxDropDownItems = 16;
            filterServerCombo.Name = "filterServerCombo";
            filterServerCombo.Size = new System.Drawing.Size(146, 21);
            filterServerCombo.Sorted = true;
            filterServerCombo.TabIndex = 5;
            // 
            // controlClearButton
            // 
            controlClearButton.Dock = System.Windows.Forms.DockStyle.Fill;
            controlClearButton.Enabled = false;
            controlClearButton.Location = new System.Drawing.Point(455, 383);
            controlClearButton.Margin = new System.Windows.Forms.Padding(1);
            controlClearButton.Name = "controlClearButton";
            controlClearButton.Size = new System.Drawing.Size(118, 24);
            controlClearButton.TabIndex = 4;
            controlClearButton.Text = Properties.Resources.UIClear;
            controlClearButton.UseVisualStyleBackColor = true;
            controlClearButton.Click += onControlClearButton;
            // 
            // controlCollapseButton
            // 
            controlCollapseButton.Dock = System.Windows.Forms.DockStyle.Fill;
            controlCollapseButton.Location = new System.Drawing.Point(335, 383);
            controlCollapseButton.Margin = new System.Windows.Forms.Padding(1);
            controlCollapseButton.Name = "controlCollapseButton";
            controlCollapseButton.Size = new System.Drawing.Size(118, 24);
            controlCollapseButton.TabIndex = 3;
            controlCollapseButton.Text = Properties.Resources.UICollapseAll;
            controlCollapseButton.UseVisualStyleBackColor = true;
            controlCollapseButton.Click += onControlCollapseButton;
            // 
            // CamsSettingsControl
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            Controls.Add(mainLayout);
            DoubleBuffered = true;
            Name = "CamsSettingsControl";
            Size = new System.Drawing.Size(574, 408);
            mainLayout.ResumeLayout(false);
            rowGroup.ResumeLayout(false);
            settingsLayout.ResumeLayout(false);
            settingsLayout.PerformLayout();
            filterGroup.ResumeLayout(false);
            filterLayout.ResumeLayout(false);
            filterLayout.PerformLayout();
            ResumeLayout(false);
        }
    }
}

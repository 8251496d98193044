/*
 * Shows objects and folders in a checkbox tree under a permission or prohibition mode, loads the
 * tree and saved selection from a message, and writes the edited selection back as a BSTR message
 * string. SetData decodes the folder tree and the object list, then hands them to the subclass's
 * setData, which builds the nodes and returns the mode to preselect. GetDataBSTRString walks the
 * checked nodes and passes their guids to the subclass's getDataString. Checking a folder or root
 * node spreads to all its descendants and grays the object nodes under it. The _forceModifyCheck
 * flag lets that cascade get past the BeforeCheck guard that locks grayed nodes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using SharpUtils;
using ITV.Misc;
using ITV.Serialization;
using System.Text;
using System.Linq;
using PropWrapper.Properties;
using System.Runtime.InteropServices;
using QuadeDor.StorageObjects;
using System.Drawing;
using System.Threading.Tasks;
using System.Threading;

namespace PropWrapper
{
    internal abstract class ObjectsTreeControl: MsgWrapperExtensionControl
    {
        TableLayoutPanel layoutPanel;
        ComboBox modeCombo;
        CustomTreeView objectsTreeView;
        Label modeLabel;
        MenuStrip actionsMenu;

        ToolStripMenuItem menuNode;

        ToolStripMenuItem collapseToolStripMenuItem;
        ToolStripMenuItem expandToolStripMenuItem;
        ToolStripMenuItem selectAllToolStripMenuItem;
        ToolStripMenuItem removeAllToolStripMenuItem;
        ToolStripMenuItem searchToolStripMenuItem;

        /// <summary>
        /// Passed to PropUtils.ExtractObjects to pick this control's objects out of the
        /// objects_meta parameter.
        /// </summary>
        protected abstract string coreObjTypePrefix { get; }
        /// <summary>
        /// Message parameter name, used both for reading the stored selection in SetData and for
        /// writing the result in GetDataBSTRString.
        /// </summary>
        protected abstract string msgParam { get; }

        /// <summary>
        /// Filled by SetData and passed to the search dialog; empty until then.
        /// </summary>
        protected List<CoreObjectWithFolder> _objects;
        /// <summary>
        /// Null until SetData runs, so onSearchMenu needs SetData to have been called first.
        /// </summary>
        LogicFolderRoot _foldersRoot;

        /// <summary>
        /// Builds the nodes into the given collection from the stored selection and returns the
        /// mode that SetData then looks up in modeCombo.
        /// </summary>
        protected abstract AccessModes setData(string selectedObjectsData, LogicFolderRoot foldersRoot, Font predefinedNodesFont, TreeNodeCollection nodes);
        protected abstract string getDataString(AccessModes accessMode, HashSet<Guid> selectedObjGuids, HashSet<Guid> selectedFolderGuids);

        /// <summary>
        /// True only while onAfterCheck is spreading a check. It stops nested AfterCheck events
        /// from cascading again and lets onBeforeCheck accept changes to grayed nodes.
        /// </summary>
        bool _forceModifyCheck;

        internal ObjectsTreeControl()
            : base()
        {
            _forceModifyCheck = false;
            _objects = new List<CoreObjectWithFolder>();
            _foldersRoot = null;
            InitializeComponent();
            // Images are indexed by the order they are added, so inserting or reordering entries
            // changes the icon of any node that refers to an index.
            var il = new ImageList();
            il.ImageSize = new Size(14, 14);
            il.ColorDepth = ColorDepth.Depth32Bit;
            il.Images.Add(Resources.level_small_icon);
            il.Images.Add(Resources.folder);
            il.Images.Add(Resources.global);
            il.Images.Add(Resources.level_always_small_icon);
            il.Images.Add(Resources.level_never_small_icon);
			il.Images.Add(Resources.level_common_small_icon);
            il.Images.Add(Resources.tz_always_small_icon);
            il.Images.Add(Resources.tz_never_small_icon);
            il.Images.Add(Resources.time_zone_small_icon);
            objectsTreeView.ImageList = il;
            // Prohibition is added first, so it sits at index 0, which SetData falls back to when
            // the returned mode matches no item.
            modeCombo.Items.Add(new AccessComboItem(AccessModes.Prohibition, Resources.CommonModeProhibition));
            modeCombo.Items.Add(new AccessComboItem(AccessModes.Permission, Resources.CommonModePermission));
        }

        /// <summary>
        /// Adds the folders depth-first, one FolderTreeNode per folder. Each node goes into sync
        /// under its folder guid so the caller can look it up later. A node is checked when its
        /// guid is in selectedFolderGuids.
        /// </summary>
        protected static void appendFolderLogicNode(TreeNodeCollection currentNodeLevel, IEnumerable<Guid> selectedFolderGuids, IEnumerable<LogicFolder> foldersLevel, Dictionary<Guid, TreeNode> sync)
        {
            foreach (LogicFolder fe in foldersLevel)
            {
                FolderTreeNode node = new FolderTreeNode(fe);
                sync[fe.FolderGuid] = node;
                currentNodeLevel.Add(node);
                if (selectedFolderGuids.Contains(fe.FolderGuid))
                {
                    node.Checked = true;
                }
                if (fe.Children.Count > 0)
                {
                    appendFolderLogicNode(node.Nodes, selectedFolderGuids, fe.Children, sync);
                }
            }
        }

        protected static void setNodeFont(TreeNode node, Font font)
        {
            // Text is assigned again before and after the NodeFont change so that the node's text
            // is re-applied around the font switch.
            node.Text = node.Text;
            node.NodeFont = font;
            node.Text = node.Text;
        }

        internal override void SetData(Msg message)
        {
            string objectsString = message.GetParam("objects_meta");
            string folderData = message.GetParam("folders_data");
            string selectedObjectsData = message.GetParam(msgParam);

            // folders_data holds Base64 text that is decoded with the system default encoding and
            // then deserialized as XML. A null result is replaced by an empty root so later code
            // always has a root object.
            _foldersRoot = new XmlStringSerializer<LogicFolderRoot>(Encoding.Default.GetString(Convert.FromBase64String(folderData))).Deserialize();
            if (_foldersRoot == null)
            {
                _foldersRoot = new LogicFolderRoot();
            }
            _objects = PropUtils.ExtractObjects(objectsString, coreObjTypePrefix).Objects.Select(l => new CoreObjectWithFolder(l.CoreGuid, l.AmFolderGuid, l.CoreId, l.CoreName)).ToList();
            // Passed to setData as the font for predefined nodes.
            Font italic = new Font(objectsTreeView.Font, FontStyle.Italic | FontStyle.Underline);

            // BeginUpdate and EndUpdate bracket node creation, so the tree repaints once and not
            // after every node is added.
            objectsTreeView.BeginUpdate();
            AccessModes mode = setData(selectedObjectsData, _foldersRoot, italic, objectsTreeView.Nodes);

			// Falls back to the first item when no item's Mode equals the returned mode.
			modeCombo.SelectedIndex = 0;
            for (int i = 0; i < modeCombo.Items.Count; i++)
            {
                if ((modeCombo.Items[i] as AccessComboItem).Mode == mode)
                {
                    modeCombo.SelectedIndex = i;
                    break;
                }
            }
            objectsTreeView.EndUpdate();
        }

        /// <summary>
        /// An object node is collected only when it is checked and its parent is not. For example,
        /// a checked folder F holding objects A and B yields folders {F} and objects {}. Folder
        /// nodes are always searched, so checked subfolders are collected as well. A root node is
        /// searched only when it is unchecked, and a checked root adds nothing itself.
        /// </summary>
        void recourceCollectSelectedLevelsData(TreeNodeCollection currentLayer, HashSet<Guid> selectedLevelGuids, HashSet<Guid> selectedFolderGuids)
        {
            foreach (TreeNode node in currentLayer)
            {
                if (node is CoreObjectTreeNode)
                {
                    if (node.Checked && (node.Parent == null || !node.Parent.Checked))
                    {
                        selectedLevelGuids.Add((node as CoreObjectTreeNode).Object.CoreGuid);
                    }
                }
                else if (node is FolderTreeNode)
                {
                    if (node.Checked)
                    {
                        selectedFolderGuids.Add((node as FolderTreeNode).Folder.FolderGuid);
                    }
                    if (node.Nodes.Count > 0)
                    {
                        recourceCollectSelectedLevelsData(node.Nodes, selectedLevelGuids, selectedFolderGuids);
                    }
                }
                else if (node is RootTreeNode)
                {
                    if (!node.Checked && node.Nodes.Count > 0)
                    {
                        recourceCollectSelectedLevelsData(node.Nodes, selectedLevelGuids, selectedFolderGuids);
                    }
                }
            }
        }

		/// <summary>
		/// Marshal.StringToBSTR allocates unmanaged memory, so the caller owns the returned
		/// pointer, cast to int here, and must free it. SelectedItem is only set after SetData has
		/// run.
		/// </summary>
		internal override int GetDataBSTRString()
        {
            HashSet<Guid> selectedLevelGuids = new HashSet<Guid>();
            HashSet<Guid> selectedFolderGuids = new HashSet<Guid>();
            recourceCollectSelectedLevelsData(objectsTreeView.Nodes, selectedLevelGuids, selectedFolderGuids);

            Msg message = new Msg("");
            message.SetParam(msgParam, getDataString((modeCombo.SelectedItem as AccessComboItem).Mode, selectedLevelGuids, selectedFolderGuids));
            return (int)Marshal.StringToBSTR(message.ToString());
        }

        /// <summary>
        /// Every node change raises AfterCheck, so folder and root nodes also run their own
        /// cascade, which grays or ungrays the objects under them.
        /// </summary>
        void recourseCheckUncheck(TreeNodeCollection currentLayer, bool isChecked)
        {
            foreach (TreeNode node in currentLayer)
            {
                node.Checked = isChecked;
                if (node.Nodes.Count > 0)
                {
                    recourseCheckUncheck(node.Nodes, isChecked);
                }
            }
        }

        /// <summary>
        /// An object under a checked folder is grayed as well as checked, which marks it as covered
        /// by the folder. Unchecking restores black. Folder and root nodes are handled children
        /// first, then the node's own Checked is set.
        /// </summary>
        void recourseCheckUncheckByFolder(TreeNodeCollection currentLayer, bool isChecked)
        {
            foreach (TreeNode node in currentLayer)
            {
                if (node is CoreObjectTreeNode)
                {
                    node.ForeColor = isChecked ? Color.Gray : Color.Black;
                    node.Checked = isChecked;
                }
                else
                {
                    if ((node is FolderTreeNode || node is RootTreeNode) && node.Nodes.Count > 0)
                    {
                        recourseCheckUncheckByFolder(node.Nodes, isChecked);
                    }
                    node.Checked = isChecked;
                }
            }
        }

        void onAfterCheck(object sender, TreeViewEventArgs e)
        {
            // Runs only for user-level changes to folder or root nodes. The flag is raised during
            // the cascade, so the Checked changes it makes neither cascade again nor get
            // cancelled.
            if (!_forceModifyCheck && (e.Node is FolderTreeNode || e.Node is RootTreeNode))
            {
                _forceModifyCheck = true;
                objectsTreeView.BeginUpdate();
                recourseCheckUncheckByFolder(e.Node.Nodes, e.Node.Checked);
                objectsTreeView.EndUpdate();
                _forceModifyCheck = false;
            }
        }

        void onBeforeCheck(object sender, TreeViewCancelEventArgs e)
        {
            // Grayed objects are locked against direct toggling until their folder is unchecked;
            // only the cascade can change them.
            if (!_forceModifyCheck && e.Node.ForeColor == Color.Gray)
            {
                e.Cancel = true;
            }
        }

        void onCollapseMenu(object sender, EventArgs e)
        {
            objectsTreeView.CollapseAll();
        }

        void onExpandMenu(object sender, EventArgs e)
        {
            objectsTreeView.ExpandAll();
        }

        void onSelectAllMenu(object sender, EventArgs e)
        {
            objectsTreeView.BeginUpdate();
            recourseCheckUncheck(objectsTreeView.Nodes, true);
            objectsTreeView.EndUpdate();
        }

        void onRemoveAllMenu(object sender, EventArgs e)
        {
            objectsTreeView.BeginUpdate();
            recourseCheckUncheck(objectsTreeView.Nodes, false);
            objectsTreeView.EndUpdate();
        }

        /// <summary>
        /// Searches depth-first, comparing nodes with == against the given folder or object. A null
        /// argument skips that kind of match. A hit selects the node, scrolls it into view and
        /// focuses the tree.
        /// </summary>
        void recourseFindObjOrFolder(TreeNodeCollection currentNodes, CoreObjectWithFolder obj, LogicFolder folder)
        {
            foreach(TreeNode node in currentNodes)
            {
                bool isFolder = (folder != null) && (node is FolderTreeNode) && ((node as FolderTreeNode).Folder == folder);
                bool isObject = (obj != null) && (node is CoreObjectTreeNode) && ((node as CoreObjectTreeNode).Object == obj);
                if (isFolder || isObject)
                {
                    objectsTreeView.SelectedNode = node;
                    objectsTreeView.SelectedNode.EnsureVisible();
                    objectsTreeView.Focus();
                    return;
                }
                if (node.Nodes.Count > 0)
                {
                    recourseFindObjOrFolder(node.Nodes, obj, folder);
                }
            }
        }

        /// <summary>
        /// On OK, either SelectedLevel or SelectedFolder may be null, and the search then looks
        /// only for the other one.
        /// </summary>
        void onSearchMenu(object sender, EventArgs e)
        {
            SearchForm f = new SearchForm(_objects, _foldersRoot.AccessLevelRootFolders);
            if (f.ShowDialog() == DialogResult.OK)
            {
                recourseFindObjOrFolder(objectsTreeView.Nodes, f.SelectedLevel, f.SelectedFolder);
            }
        }

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            // 792 is WM_PRINTCLIENT. A background task waits 500 ms and then invalidates the
            // control and its children, so the repaint comes after this print pass while WndProc
            // returns without waiting.
            if (m.Msg == 792/*WM_PRINTCLIENT*/)
            {
                new Task(() =>
                {
                    Thread.Sleep(500);
                    Invalidate(true);
                }).Start();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        IContainer components = null;

        /// <summary>
        /// The layout has a 24-pixel header row holding the mode label, the combo and the settings
        /// menu, with the tree filling the row below across all five columns. The check handlers
        /// are attached here, so they are already active when SetData builds the nodes.
        /// </summary>
        private void InitializeComponent()
        {
            this.layoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.objectsTreeView = new PropWrapper.CustomTreeView();
            this.modeLabel = new Label();
            this.modeCombo = new System.Windows.Forms.ComboBox();
            this.actionsMenu = new System.Windows.Forms.MenuStrip();
            this.menuNode = new System.Windows.Forms.ToolStripMenuItem();
            this.collapseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.expandToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.selectAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.removeAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.searchToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.layoutPanel.SuspendLayout();
            this.actionsMenu.SuspendLayout();
			this.SuspendLayout();
			// 
			// layoutPanel
			// 
			this.layoutPanel.ColumnCount = 5;
			this.layoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
			this.layoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
			this.layoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 15F));
			this.layoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 10F));
			this.layoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.layoutPanel.Controls.Add(this.objectsTreeView, 0, 1);
			this.layoutPanel.Controls.Add(this.modeLabel, 0, 0);
			this.layoutPanel.Controls.Add(this.modeCombo, 1, 0);
			this.layoutPanel.Controls.Add(this.actionsMenu, 4, 0);
			this.layoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.layoutPanel.Location = new System.Drawing.Point(0, 0);
			this.layoutPanel.Margin = new System.Windows.Forms.Padding(0, 0, 2, 2);
			this.layoutPanel.Name = "layoutPanel";
			this.layoutPanel.RowCount = 2;
			this.layoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.layoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.layoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.layoutPanel.Size = new System.Drawing.Size(368, 391);
			this.layoutPanel.TabIndex = 0;
            // 
            // objectsTreeView
            // 
            this.objectsTreeView.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.objectsTreeView.CheckBoxes = true;
            this.layoutPanel.SetColumnSpan(this.objectsTreeView, 5);
            this.objectsTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.objectsTreeView.Location = new System.Drawing.Point(0, 24);
            this.objectsTreeView.Margin = new System.Windows.Forms.Padding(0);
            this.objectsTreeView.Name = "objectsTreeView";
            this.objectsTreeView.Size = new System.Drawing.Size(368, 367);
            this.objectsTreeView.TabIndex = 0;
            this.objectsTreeView.BeforeCheck += new System.Windows.Forms.TreeViewCancelEventHandler(this.onBeforeCheck);
            this.objectsTreeView.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.onAfterCheck);
			// 
			// modeLabel
			// 
			this.modeLabel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.modeLabel.Location = new System.Drawing.Point(3, 0);
			this.modeLabel.Name = "modeLabel";
			this.modeLabel.Size = new System.Drawing.Size(86, 24);
			this.modeLabel.TabIndex = 8;
			this.modeLabel.Text = Resources.CommonMode;
			this.modeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// modeCombo
			// 
			this.layoutPanel.SetColumnSpan(this.modeCombo, 2);
			this.modeCombo.Dock = System.Windows.Forms.DockStyle.Fill;
			this.modeCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.modeCombo.FormattingEnabled = true;
			this.modeCombo.Location = new System.Drawing.Point(92, 2);
			this.modeCombo.Margin = new System.Windows.Forms.Padding(0, 2, 0, 0);
			this.modeCombo.Name = "modeCombo";
			this.modeCombo.Size = new System.Drawing.Size(147, 21);
			this.modeCombo.TabIndex = 7;
			// 
			// actionsMenu
			// 
			this.actionsMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuNode});
			this.actionsMenu.Location = new System.Drawing.Point(275, 0);
			this.actionsMenu.Name = "actionsMenu";
			this.actionsMenu.Size = new System.Drawing.Size(93, 24);
            this.actionsMenu.Dock = System.Windows.Forms.DockStyle.Right;
			this.actionsMenu.TabIndex = 9;
            this.actionsMenu.BackColor = ColorScheme.Get().MainBackColor;
            this.actionsMenu.ForeColor = ColorScheme.Get().MainForeColor;
            // 
            // menuNode
            // 
            this.menuNode.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.collapseToolStripMenuItem,
            this.expandToolStripMenuItem,
            this.selectAllToolStripMenuItem,
            this.removeAllToolStripMenuItem,
            this.searchToolStripMenuItem});
            this.menuNode.Name = "menuNode";
            this.menuNode.Size = new System.Drawing.Size(70, 24);
            this.menuNode.BackColor = ColorScheme.Get().MainBackColor;
            this.menuNode.ForeColor = ColorScheme.Get().MainForeColor;
            this.menuNode.Image = Resources.misc_setting;
            this.menuNode.DisplayStyle = ToolStripItemDisplayStyle.Image;
            // 
            // collapseToolStripMenuItem
            // 
            this.collapseToolStripMenuItem.Name = "collapseToolStripMenuItem";
            this.collapseToolStripMenuItem.Size = new System.Drawing.Size(142, 22);
            this.collapseToolStripMenuItem.Text = Resources.MenuCollapse;
            this.collapseToolStripMenuItem.Click += new System.EventHandler(this.onCollapseMenu);
            // 
            // expandToolStripMenuItem
            // 
            this.expandToolStripMenuItem.Name = "expandToolStripMenuItem";
            this.expandToolStripMenuItem.Size = new System.Drawing.Size(142, 22);
            this.expandToolStripMenuItem.Text = Resources.MenuExpand;
            this.expandToolStripMenuItem.Click += new System.EventHandler(this.onExpandMenu);
            // 
            // selectAllToolStripMenuItem
            // 
            this.selectAllToolStripMenuItem.Name = "selectAllToolStripMenuItem";
            this.selectAllToolStripMenuItem.Size = new System.Drawing.Size(142, 22);
            this.selectAllToolStripMenuItem.Text = Resources.MenuSelectAll;
            this.selectAllToolStripMenuItem.Click += new System.EventHandler(this.onSelectAllMenu);
            // 
            // removeAllToolStripMenuItem
            // 
            this.removeAllToolStripMenuItem.Name = "removeAllToolStripMenuItem";
            this.removeAllToolStripMenuItem.Size = new System.Drawing.Size(142, 22);
            this.removeAllToolStripMenuItem.Text = Resources.MenuDeselectAll;
            this.removeAllToolStripMenuItem.Click += new System.EventHandler(this.onRemoveAllMenu);
            // 
            // searchToolStripMenuItem
            // 
            this.searchToolStripMenuItem.Name = "searchToolStripMenuItem";
            this.searchToolStripMenuItem.Size = new System.Drawing.Size(142, 22);
            this.searchToolStripMenuItem.Text = Resources.MenuSearch;
            this.searchToolStripMenuItem.Click += new System.EventHandler(this.onSearchMenu);
            // 
            // ObjectsTreeControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = ColorScheme.Get().MainBackColor;
            this.ForeColor = ColorScheme.Get().MainForeColor;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.layoutPanel);
            this.DoubleBuffered = true;
            this.Name = "LevelsTreeControl";
            this.Size = new System.Drawing.Size(368, 391);
            this.layoutPanel.ResumeLayout(false);
            this.layoutPanel.PerformLayout();
            this.actionsMenu.ResumeLayout(false);
            this.actionsMenu.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}

/*
 * Shows access levels in a checkable tree and converts the selection to and from a Base64-encoded
 * XML string. setData decodes the incoming string, adds three predefined option nodes and a root
 * node, and builds folder nodes. It then places each level from _objects under its folder or under
 * the root. getDataString packs the check states, access mode and chosen GUID sets back the same
 * way. The two ListViewItem subclasses wrap a level or a folder for list display with fixed image
 * indexes.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;
using PropWrapper.Properties;
using Logic = QuadeDor;

namespace PropWrapper
{
	/// <summary>
	/// Лист элемент для отображения уровня
	/// </summary>
	class LevelListItem : ListViewItem
	{
		internal CoreObjectWithFolder Level
		{
			get;
			private set;
		}

		/// <summary>
		/// The item text is the level name and the first subitem is its Id; image index 0 is used
		/// for levels, while folders use 1.
		/// </summary>
		internal LevelListItem(CoreObjectWithFolder level)
			: base(level.Name)
		{
			Level = level;
			ImageIndex		= 0;
			StateImageIndex = 0;

			SubItems.Add(level.Id);
		}
	}

	/// <summary>
	/// Лист элемент для отображения папки
	/// </summary>
	class FolderListItem : ListViewItem
	{
		internal Logic.StorageObjects.LogicFolder Folder
		{
			get;
			private set;
		}

		internal FolderListItem(Logic.StorageObjects.LogicFolder folder)
			: base(folder.Name)
		{
			Folder			= folder;

			ImageIndex		= 1;
			StateImageIndex = 1;
		}
	}
	
	class LevelsTreeControl : ObjectsTreeControl
	{		
		private RootTreeNode			_rootObjectsNode;

		/// <summary>
		/// These nodes are created once in the constructor. setData copies their Checked state from
		/// the decoded data, and getDataString reads it back.
		/// </summary>
		private PredefinedObjectTreeNode _alwaysNode;
		private PredefinedObjectTreeNode _neverNode;
		private PredefinedObjectTreeNode _commonNode;

		public LevelsTreeControl()
		{
			_rootObjectsNode	= new RootTreeNode(Resources.CommonRootLevels);

			_alwaysNode			= new PredefinedObjectTreeNode(Resources.CommonALAlways, 3);
			_neverNode			= new PredefinedObjectTreeNode(Resources.CommonALNever, 4);
			_commonNode			= new PredefinedObjectTreeNode(Resources.CommonALCommon, 5);
		}

		protected override string coreObjTypePrefix
		{
			get 
			{
				return "lvl"; 
			}
		}

		protected override string msgParam 
		{ 
			get
			{ 
				return "levels_data"; 
			} 
		}

		protected override Logic.StorageObjects.AccessModes setData(string selectedObjectsData, Logic.StorageObjects.LogicFolderRoot foldersRoot, Font predefinedNodesFont, TreeNodeCollection nodes)
		{ 
			// If deserialization yields null, an empty LevelsDataRoot is used so the rest still
			// runs. The text is decoded with Encoding.Default, which must match the encoding in
			// getDataString.
			var levelsData = new ITV.Serialization.XmlStringSerializer<Logic.StorageObjects.LevelsDataRoot>(
				System.Text.Encoding.Default.GetString(Convert.FromBase64String(selectedObjectsData))
			).Deserialize() ?? new Logic.StorageObjects.LevelsDataRoot();

			// predefined objects
			_alwaysNode.Checked	= levelsData.AlwaysLevel;
			nodes.Add(_alwaysNode);

			_neverNode.Checked	= levelsData.NeverLevel;
			nodes.Add(_neverNode);

			_commonNode.Checked	= levelsData.CommonLevel;
			nodes.Add(_commonNode);

			// root level and root folder
			_rootObjectsNode.Checked = levelsData.RootLevels;
			nodes.Add(_rootObjectsNode);

			// This map from folder GUID to tree node is handed to appendFolderLogicNode before the
			// loop below. The loop depends on it to find each level's folder node.
			Dictionary<Guid, TreeNode> foldersDict = new Dictionary<Guid, TreeNode>();
			appendFolderLogicNode(nodes, 
				levelsData.AccessLevelFolderGuids, 
				foldersRoot.AccessLevelRootFolders, 
				foldersDict);
						
			// each object
			foreach (var obj in _objects)
			{
				var node = new CoreObjectTreeNode(obj, levelsData.AccessLevelGuids.Contains(obj.CoreGuid), 0);

				TreeNode folderNode;
				// A level with an empty FolderGuid, or whose folder is not in the map, goes under
				// the root node instead. A child of a checked parent is shown checked and gray.
				// For example, a level absent from AccessLevelGuids is still checked when its
				// folder is.
				if (obj.FolderGuid != Guid.Empty && foldersDict.TryGetValue(obj.FolderGuid, out folderNode))
				{
					if (folderNode.Checked)
					{
						node.Checked	= true;
						node.ForeColor	= Color.Gray;
					}

					folderNode.Nodes.Add(node);
				}
				else
				{
					if (_rootObjectsNode.Checked)
					{
						node.Checked	= true;
						node.ForeColor	= Color.Gray;
					}
					_rootObjectsNode.Nodes.Add(node);
				}
			}

			return levelsData.LevelsAccessMode;
		}
		
		protected override string getDataString(Logic.StorageObjects.AccessModes accessMode, HashSet<Guid> selectedObjGuids, HashSet<Guid> selectedFolderGuids)
		{			
			// Encoding.Default here must match the decode in setData, or text outside the shared
			// range would not survive the round trip.
			return Convert.ToBase64String(System.Text.Encoding.Default.GetBytes(
				ITV.Serialization.XmlStringSerializer<Logic.StorageObjects.LevelsDataRoot>.ToXML(
					new Logic.StorageObjects.LevelsDataRoot
					{
						AlwaysLevel = _alwaysNode.Checked,
						NeverLevel	= _neverNode.Checked,
						CommonLevel = _commonNode.Checked,
						RootLevels	= _rootObjectsNode.Checked,
						
						LevelsAccessMode	= accessMode,
						AccessLevelGuids	= selectedObjGuids,
						AccessLevelFolderGuids = selectedFolderGuids
					}
				)
			));
		}
	}
}

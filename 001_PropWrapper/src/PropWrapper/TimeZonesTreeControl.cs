/*
 * Turns a base64 string into a checkable time zone tree and back. setData decodes it with
 * Encoding.Default and parses the XML into TimeZonesDataRoot. It then adds the Always, Never and
 * root nodes and appends folders, then hangs each object under its folder node or the root.
 * getDataString encodes those nodes' check states and the given GUID sets the same way, so both
 * directions must use the same encoding.
 */
using ITV.Serialization;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using QuadeDor.StorageObjects;
using System.Windows.Forms;

namespace PropWrapper
{
	class TimeZonesTreeControl : ObjectsTreeControl
	{
		/// <summary>
		/// Created once in the constructor and added to the given collection on each setData call,
		/// so getDataString reads their current check states.
		/// </summary>
		private RootTreeNode _rootObjectsNode;
		private PredefinedObjectTreeNode _alwaysNode;
		private PredefinedObjectTreeNode _neverNode;
		public TimeZonesTreeControl()
		{
			_rootObjectsNode = new RootTreeNode(Properties.Resources.CommonRootTimeZones);
			_alwaysNode = new PredefinedObjectTreeNode(Properties.Resources.CommonTZAlways, 6);
			_neverNode = new PredefinedObjectTreeNode(Properties.Resources.CommonTZNever, 7);
		}
		override protected string coreObjTypePrefix { get { return "tmz"; } }
		override protected string msgParam { get { return "timezones_data"; } }
		override protected AccessModes setData(string selectedObjectsData, LogicFolderRoot foldersRoot, Font predefinedNodesFont, TreeNodeCollection nodes)
		{
			// Ampersands are escaped before parsing, e.g. "A&B" becomes "A&amp;B"; a null result
			// falls back to an empty TimeZonesDataRoot.
			TimeZonesDataRoot Root = new XmlStringSerializer<TimeZonesDataRoot>(Encoding.Default.GetString(Convert.FromBase64String(selectedObjectsData)).Replace("&", "&amp;")).Deserialize()??new TimeZonesDataRoot();
			_alwaysNode.Checked = Root.AlwaysTimeZone;
			nodes.Add(_alwaysNode);
			_neverNode.Checked = Root.NeverTimeZone;
			nodes.Add(_neverNode);
			_rootObjectsNode.Checked = Root.RootTimeZones;
			nodes.Add(_rootObjectsNode);
			var foldersDict = new Dictionary<Guid, TreeNode>();
			appendFolderLogicNode(nodes, Root.TimeZoneFolderGuids, foldersRoot.TimeZoneRootFolders, foldersDict);
			foreach (CoreObjectWithFolder obj in _objects)
			{
				var node = new CoreObjectTreeNode(obj, Root.TimeZoneGuids.Contains(obj.CoreGuid), 8);
				TreeNode tn;
				// Objects with no folder, or whose folder has no node in foldersDict, fall under
				// the root entry.
				if (obj.FolderGuid != Guid.Empty && foldersDict.TryGetValue(obj.FolderGuid, out tn))
				{
					// A checked folder marks its objects checked and gray, showing the selection
					// comes from the folder.
					if (tn.Checked)
					{
						node.Checked = true;
						node.ForeColor = Color.Gray;
					}
					tn.Nodes.Add(node);
				}
				else
				{
					if (_rootObjectsNode.Checked)
					{
						node.Checked = true;
						node.ForeColor = Color.Gray;
					}
					_rootObjectsNode.Nodes.Add(node);
				}
			}
			return Root.TimeZonesAccessMode;
		}
		override protected string getDataString(AccessModes accessMode, HashSet<Guid> selectedObjGuids, HashSet<Guid> selectedFolderGuids)
		{
			// Reverses setData: XML, then Encoding.Default bytes, then base64.
			return Convert.ToBase64String(Encoding.Default.GetBytes(XmlStringSerializer<TimeZonesDataRoot>.ToXML(new TimeZonesDataRoot() { AlwaysTimeZone = _alwaysNode.Checked, NeverTimeZone = _neverNode.Checked, RootTimeZones = _rootObjectsNode.Checked, TimeZonesAccessMode = accessMode, TimeZoneGuids = selectedObjGuids, TimeZoneFolderGuids = selectedFolderGuids })));
		}
	}
}

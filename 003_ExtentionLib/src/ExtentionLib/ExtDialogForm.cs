/*
 * Lets the user edit option sets for objects in a tree fetched from a core connector, and returns
 * them as Base64-encoded XML. The constructor decodes the incoming Base64 parameter into root and
 * AAN option dictionaries. On Load the form requests the tree and waits for the OnObjectsTree
 * callback, which rebuilds the TreeView on the UI thread and drops dictionary entries for objects
 * that are no longer present. Selecting a node copies its options into the controls, and control
 * change handlers write them back into that node's options object. Apply serializes the
 * dictionaries, and GetResult returns either that text or the original parameter.
 */
using PersonExtentions;
using QuadeDor;
using SharpUtils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;

namespace ExtentionLib {
	public partial class ExtDialogForm : CustomExtDialogForm {
		/// <summary>
		/// True while controls are being filled from code, so the change handlers do not save those
		/// values back into the selected node.
		/// </summary>
		private Boolean _preventReSetup;
		private ICoreConnector _core;
		/// <summary>
		/// Signalled by onCoreObjectsTree so that the wait in onExtDialogFormLoad can end.
		/// </summary>
		private AutoResetEvent _treeEventReset;
		/// <summary>
		/// A null value means the AAN inherits its root's options; such entries are kept here but
		/// skipped when writing XML.
		/// </summary>
		private Dictionary<Guid, PersonOptions> _aanOptionsSync;
		private Dictionary<Guid, PersonOptions> _rootOptionsSync;
		/// <summary>
		/// Guid-to-name maps gathered from the tree, used to fill the group-or-list combo.
		/// </summary>
		private Dictionary<Guid, String> _visGroupNameSync;
		private Dictionary<Guid, String> _visListNameSync;
		/// <summary>
		/// Holds the unchanged input parameter until Apply replaces it with the new encoded XML.
		/// </summary>
		private Object _result;

		/// <summary>
		/// Builds each child subtree before adding its node to currentNodes. Guids of root and AAN
		/// objects seen are recorded so updateOptions can prune stale options. Objects of unknown
		/// types, and vis groups and lists, get no node, so any children under them are not shown.
		/// </summary>
		private void recourseConstructTree(TreeNodeCollection currentNodes, TreeElement[] treeLevel, List<Guid> existedRootGuids, List<Guid> existedAanGuids) {
			if(treeLevel == null) return;

			foreach(TreeElement el in treeLevel) {
				EvmeriaBaseNode node;
				switch(el.ObjectType) {
					case "APL2":
						// A root always ends up with a non-null options object, creating defaults
						// if the parameter had none for it.
						if(!_rootOptionsSync.TryGetValue(el.ObjectGuid, out PersonOptions options))
							options = new PersonOptions();
						_rootOptionsSync[el.ObjectGuid] = options;
						existedRootGuids.Add(el.ObjectGuid);
						node = new EvmeriaRootNode(el.ObjectName, el.ObjectGuid, options); break;
					case "APL2_AAN":
						// An AAN keeps any existing options; otherwise it stays null and inherits
						// from its root.
						PersonOptions aanOptions = null;
						_aanOptionsSync.TryGetValue(el.ObjectGuid, out aanOptions);
						_aanOptionsSync[el.ObjectGuid] = aanOptions;
						existedAanGuids.Add(el.ObjectGuid);
						node = new EvmeriaAANNode(el.ObjectName, el.ObjectGuid, aanOptions); break;
					case "APL2_AAN_VIS_GROUP":
						_visGroupNameSync[el.ObjectGuid] = el.ObjectName;
						continue;
					case "APL2_AAN_VIS_LIST":
						_visListNameSync[el.ObjectGuid] = el.ObjectName;
						continue;
					case "APL2_DRV":
						// Image index 1 is the Driver image in the list built by the constructor.
						node = new EvmeriaBaseNode(el.ObjectName, el.ObjectGuid, 1); break;
					default:
						continue;
				}

				recourseConstructTree(node.Nodes, el.Children, existedRootGuids, existedAanGuids);
				currentNodes.Add(node);
			}
		}
		/// <summary>
		/// Example: if the options held guids A and B but the new tree contains only A, B is
		/// removed so Apply no longer writes it.
		/// </summary>
		private void updateOptions(ObjectsTree tree) {
			mainTree.BeginUpdate();
			mainTree.Nodes.Clear();

			List<Guid> exAanGuids = new List<Guid>(), exRootGuids = new List<Guid>();

			recourseConstructTree(mainTree.Nodes, tree.RootLevel, exRootGuids, exAanGuids);

			_aanOptionsSync.Keys.Except(exAanGuids).ToList().ForEach(guid => _aanOptionsSync.Remove(guid));
			_rootOptionsSync.Keys.Except(exRootGuids).ToList().ForEach(guid => _rootOptionsSync.Remove(guid));

			mainTree.ExpandAll();
			mainTree.EndUpdate();
		}

		public ExtDialogForm(ICoreConnector coreConnector, String paramTextBase64) {
			InitializeComponent();
			_preventReSetup = false;
			_treeEventReset = new AutoResetEvent(false);

			_core = coreConnector;
			_core.OnObjectsTree += onCoreObjectsTree;

			// Image order matters: index 0 Root, 1 Driver, 2 AAN.
			ImageList imgList = new ImageList();
			imgList.Images.Add(Properties.Resources.Root);
			imgList.Images.Add(Properties.Resources.Driver);
			imgList.Images.Add(Properties.Resources.AAN);
			mainTree.ImageList = imgList;
			GUIHelper.SetTreeViewDoubleBuffered(mainTree);

			_result = paramTextBase64;
			_visGroupNameSync = new Dictionary<Guid, string>();
			_visListNameSync = new Dictionary<Guid, string>();
			PersonOptionsExtractor.Extract(paramTextBase64, out _rootOptionsSync, out _aanOptionsSync);
		}
		private void onExtDialogFormLoad(object sender, EventArgs e) {
			// Clears any earlier signal so that only a reply to this request ends the wait.
			_treeEventReset.Reset();
			// Shows an error if the request could not be sent or no tree arrived within 5000 ms.
			if(!_core.TryMakeTreeRequestAsync("APL2") || !_treeEventReset.WaitOne(5000)) {
				MessageBox.Show(Properties.Resources.CoreError1);
			}
		}
		private void onCoreObjectsTree(object sender, ObjectsTreeArgs e) {
			// Signalled before the result is checked and before Invoke, so the wait in Load ends
			// even on failure. Invoke cannot run on the UI thread until that wait returns.
			_treeEventReset.Set();
			if(e.Tree == null || !e.Tree.Success) {
				MessageBox.Show(Properties.Resources.CoreError2);
				return;
			}
			Invoke(new Action<ObjectsTree>(updateOptions), e.Tree);
		}
		private void onExtDialogFormClosed(object sender, FormClosedEventArgs e) {
			if(_core != null) {
				// Unsubscribes so the connector no longer calls into the closed form.
				_core.OnObjectsTree -= onCoreObjectsTree;
			}
		}

		private void onCancelButtonClick(object sender, EventArgs e) {
			DialogResult = DialogResult.Cancel;
		}
		/// <summary>
		/// Writes one element per non-null entry, with the guid as an attribute and six option
		/// values as child elements.
		/// </summary>
		private static void appendOptionsToXml(XElement rootElement, Dictionary<Guid, PersonOptions> options, String elemNames) {
			rootElement.Add(options.Where(x => x.Value != null).Select(pair => {
				XElement element = new XElement(elemNames);
				element.Add(new XAttribute("guid", pair.Key));
				element.Add(new XElement("HostCheckBeforeDenied", pair.Value.HostCheckBeforeDenied));
				element.Add(new XElement("HostCheckBeforeGrant", pair.Value.HostCheckBeforeGrant));
				element.Add(new XElement("UseLongTimes", pair.Value.UseLongTimes));
				element.Add(new XElement("AllowOnePass", pair.Value.AllowOnePass));
				element.Add(new XElement("VisEscortType", pair.Value.VisEscortType));
				element.Add(new XElement("VisEscortGroupGuid", pair.Value.VisEscortGroupGuid));
				return element;
			}));
		}

		private void onApplyButtonClick(object sender, EventArgs e) {
			XElement rootElement = new XElement("EvmeriaSDK2ExtRoot");

			appendOptionsToXml(rootElement, _rootOptionsSync, "APL2");
			appendOptionsToXml(rootElement, _aanOptionsSync, "APL2_AAN");

			// The encoded text uses Encoding.Default, so whatever decodes it must use the same
			// encoding.
			_result = Convert.ToBase64String(Encoding.Default.GetBytes(rootElement.ToString())); DialogResult = DialogResult.OK;
		}
		public override Object GetResult() {
			return _result;
		}

		/// <summary>
		/// A default item with Guid.Empty always comes first and is selected when no item's guid
		/// matches. For example, an expected Guid.Empty selects the default.
		/// </summary>
		private void updateObjectsCombo(ComboBox combo, Guid expectedGuidToSelect, Dictionary<Guid, String> sync, String defItemName = null) {
			ObjectComboItem defaultItem = new ObjectComboItem(defItemName, Guid.Empty);
			combo.Items.Add(defaultItem);
			foreach(var pair in sync) {
				ObjectComboItem newItem = new ObjectComboItem(pair.Value, pair.Key);
				combo.Items.Add(newItem);
				if(newItem.ObjectGuid == expectedGuidToSelect)
					combo.SelectedItem = newItem;
			}
			if(combo.SelectedItem == null)
				combo.SelectedItem = defaultItem;
		}
		private void updateDataInEscortGroupOrListCombo(Byte visEscortType, Guid expectedGuidToSelect) {
			visEscortGroupOrListCombo.Items.Clear();

			// Type 2 uses the list names, and types 1 and 3 use the group names. Any other type
			// leaves the combo empty and disabled, so saveGUIOption then stores Guid.Empty.
			switch(visEscortType) {
				case 1:
				case 2:
				case 3:
					visEscortGroupOrListCombo.Enabled = true;
					updateObjectsCombo(visEscortGroupOrListCombo, expectedGuidToSelect, (visEscortType == 2) ? _visListNameSync : _visGroupNameSync,
						(visEscortType == 2) ? Properties.Resources.VisListDefault : Properties.Resources.VisGroupDefault);
					break;
				default:
					visEscortGroupOrListCombo.Enabled = false; break;
			}
		}
		/// <summary>
		/// With a null option all checks are cleared and type 0 is shown. The guard is reset to
		/// false at the end, so callers that set it beforehand are released here.
		/// </summary>
		private void setupGUIOption(PersonOptions option) {
			_preventReSetup = true;

			hostCheckBeforeDeniedCheck.Checked = (option != null && option.HostCheckBeforeDenied);
			hostCheckBeforeGrantCheck.Checked = (option != null && option.HostCheckBeforeGrant);
			useLongTimesCheck.Checked = (option != null && option.UseLongTimes);
			allowOnePassCheck.Checked = (option != null && option.AllowOnePass);
			visEscortTypeCombo.SelectedIndex = (option != null) ? option.VisEscortType : 0;
			if(option == null) {
				updateDataInEscortGroupOrListCombo(0, Guid.Empty);
			} else {
				updateDataInEscortGroupOrListCombo(option.VisEscortType, option.VisEscortGroupGuid);
			}

			_preventReSetup = false;
		}
		private void saveGUIOption(PersonOptions option) {
			option.HostCheckBeforeDenied = hostCheckBeforeDeniedCheck.Checked;
			option.HostCheckBeforeGrant = hostCheckBeforeGrantCheck.Checked;
			option.UseLongTimes = useLongTimesCheck.Checked;
			option.AllowOnePass = allowOnePassCheck.Checked;
			option.VisEscortType = (Byte)visEscortTypeCombo.SelectedIndex;
			// When the combo is empty no item is selected, so Guid.Empty is stored.
			option.VisEscortGroupGuid = (visEscortGroupOrListCombo.SelectedItem == null) ? Guid.Empty : (visEscortGroupOrListCombo.SelectedItem as ObjectComboItem).ObjectGuid;
		}

		//callbacks
		private void onMainTreeAfterSelect(object sender, TreeViewEventArgs e) {
			SuspendLayout();

			// This branch expects the AAN's grandparent node to be its root. Without its own
			// options, the root's values are shown in a disabled group.
			if(e.Node is EvmeriaAANNode) {
				EvmeriaAANNode selNode = e.Node as EvmeriaAANNode;
				customizeCheck.Visible = true;
				settingsGroup.Visible = true;
				Boolean options = selNode.Options != null;
				settingsGroup.Enabled = options;
				// Set before changing customizeCheck so that onCustomizeCheckChanged does not
				// treat the change as a user action.
				_preventReSetup = true;
				customizeCheck.Checked = options;
				setupGUIOption(options ? selNode.Options : (selNode.Parent.Parent as EvmeriaRootNode).Options);
			} else if(e.Node is EvmeriaRootNode) {
				EvmeriaRootNode selNode = e.Node as EvmeriaRootNode;
				settingsGroup.Visible = true;
				settingsGroup.Enabled = true;
				customizeCheck.Visible = false;
				setupGUIOption(selNode.Options);
			} else {
				settingsGroup.Visible = false;
				customizeCheck.Visible = false;
				setupGUIOption(null);
			}

			ResumeLayout();
		}
		private void onVisTypeOptionChanged(object sender, EventArgs e) {
			if(!_preventReSetup) {
				_preventReSetup = true;

				(mainTree.SelectedNode as EvmeriaOptionsNode).Options.VisEscortGroupGuid = Guid.Empty;
				updateDataInEscortGroupOrListCombo((Byte)visEscortTypeCombo.SelectedIndex, Guid.Empty);

				_preventReSetup = false;
				// Called after the guard is cleared so that the new type and the empty guid are
				// saved.
				onSomeOptionChanged(sender, e);
			}
		}
		private void onSomeOptionChanged(object sender, EventArgs e) {
			if(!_preventReSetup) {
				saveGUIOption((mainTree.SelectedNode as EvmeriaOptionsNode).Options);
				// The Apply button is enabled by the first user edit and stays enabled.
				if(!applyButton.Enabled) applyButton.Enabled = true;
			}
		}
		private void onCustomizeCheckChanged(object sender, EventArgs e) {
			if(_preventReSetup) return;

			if(mainTree.SelectedNode == null || !(mainTree.SelectedNode is EvmeriaAANNode)) {
				throw new InvalidOperationException("Customizing not AAN node...");
			}

			if(!applyButton.Enabled) applyButton.Enabled = true;

			EvmeriaAANNode selNode = mainTree.SelectedNode as EvmeriaAANNode;
			if(customizeCheck.Checked) {
				//copy options from root
				selNode.Options = (selNode.Parent.Parent as EvmeriaRootNode).Options.Clone() as PersonOptions;
				_aanOptionsSync[selNode.ObjectGuid] = selNode.Options;
				settingsGroup.Enabled = true;
				setupGUIOption(selNode.Options);
			} else {
				//reset to root
				setupGUIOption((selNode.Parent.Parent as EvmeriaRootNode).Options);
				settingsGroup.Enabled = false;
				selNode.Options = null;
				// With the options set to null and the entry removed, Apply omits this AAN, so it
				// inherits its root's options again.
				_aanOptionsSync.Remove(selNode.ObjectGuid);
			}
		}
	}
}

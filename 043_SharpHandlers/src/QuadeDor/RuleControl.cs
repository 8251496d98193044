/*
 * Shows every known event I/O parameter as a checkable tree split into permanent and eventual
 * groups, and converts between that tree and a Base64 string of UTF-8 JSON holding the checked
 * IDs. SetupParameters rebuilds the tree and node list from such a string. onAfterCheck keeps
 * group and child marks consistent during edits. GetDataString encodes the checked nodes back into
 * the same format, so it depends on SetupParameters having filled the node list first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Newtonsoft.Json;
using Protocol;

namespace QuadeDor
{
    // ReSharper disable once InconsistentNaming
    internal partial class RuleControl : UserControl
    {
        /// <summary>
        /// Set while onAfterCheck changes marks itself, so the AfterCheck events those changes
        /// raise return at once instead of recursing.
        /// </summary>
        private bool _forceModifyCheck;
        private List<EventIOParamTreeNode> _eventIONodes;

        internal RuleControl()
        {
            InitializeComponent();
            _eventIONodes = null;
            _forceModifyCheck = false;
        }

        private void onAfterCheck(object sender, TreeViewEventArgs e)
        {
            if (_forceModifyCheck) return;
            _forceModifyCheck = true;
            paramsTree.BeginUpdate();
            if (e.Node is EventIOParamTreeNode)
            {
                // Unchecking one parameter clears its group's mark, but checking one leaves the
                // group unchanged.
                if (!e.Node.Checked && e.Node.Parent.Checked)
                {
                    e.Node.Parent.Checked = false;
                }
            }
            else
            {
                // A change on a group node is copied to all of its children.
                foreach (TreeNode childNode in e.Node.Nodes)
                {
                    childNode.Checked = e.Node.Checked;
                }
            }
            paramsTree.EndUpdate();
            _forceModifyCheck = false;
        }

        internal void SetupParameters(string dataBase64)
        {
            HashSet<EventIOIDs> parametersID;
            // Input that is not valid Base64 or JSON, or that has no ID set, leaves every
            // parameter unchecked instead of failing.
            try
            {
                RuleParamsJObject ruleParameters = JsonConvert.DeserializeObject<RuleParamsJObject>(Encoding.UTF8.GetString(Convert.FromBase64String(dataBase64)));
                parametersID = ruleParameters.EventIOIDs ?? new HashSet<EventIOIDs>();
            }
            catch
            {
                parametersID = new HashSet<EventIOIDs>();
            }
            _eventIONodes = new List<EventIOParamTreeNode>();
            paramsTree.BeginUpdate();
            paramsTree.Nodes.Clear();
            TreeNode permanetGroupNode = new TreeNode("Permanent I/O elements");
            TreeNode eventualGroupNode = new TreeNode("Eventual I/O elements");
            foreach (EventIOIDs eventIOID in Enum.GetValues(typeof(EventIOIDs)))
            {
                EventIOParamsBase parameter;
                // An ID with no registered parameter, or one whose group is neither Permanent nor
                // Eventual, gets no node.
                if (!EventIOSync.TryGetParametersSync(eventIOID, out parameter))
                {
                    continue;
                }
                TreeNode groupNode;
                switch (parameter.Group)
                {
                    case ParamGroup.Permanent:
                        groupNode = permanetGroupNode;
                        break;
                    case ParamGroup.Eventual:
                        groupNode = eventualGroupNode;
                        break;
                    default:
                        continue;
                }
                _eventIONodes.Add(new EventIOParamTreeNode(eventIOID, parameter) { Checked = parametersID.Contains(eventIOID) });
                groupNode.Nodes.Add(_eventIONodes.Last());
            }
            paramsTree.Nodes.Add(permanetGroupNode);
            paramsTree.Nodes.Add(eventualGroupNode);
            // Orders nodes at each level by their text, so parameters appear by description rather
            // than in enum order.
            paramsTree.Sort();
            paramsTree.EndUpdate();
        }

        internal string GetDataString()
        {
            // Only nodes built by the last SetupParameters are counted, and each checked ID
            // appears once.
            RuleParamsJObject ruleParameters = new RuleParamsJObject { EventIOIDs = new HashSet<EventIOIDs>(_eventIONodes.Where(n => n.Checked).Select(n => n.EventIOID)) };
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(ruleParameters)));
        }
    }

    /// <summary>
    /// A tree node for one parameter, labelled with its description; onAfterCheck tells it apart
    /// from group nodes by this type.
    /// </summary>
    internal sealed class EventIOParamTreeNode : TreeNode
    {
        internal readonly EventIOIDs EventIOID;
        internal readonly EventIOParamsBase ParameterInfo;

        internal EventIOParamTreeNode(EventIOIDs eventIOID, EventIOParamsBase parameter) : base(parameter.Description)
        {
            EventIOID = eventIOID;
            ParameterInfo = parameter;
        }
    }
}

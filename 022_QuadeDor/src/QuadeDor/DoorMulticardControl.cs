/*
 * Splits card groups between an available list and an ordered result list in which each group
 * carries a swipe count from 1 to 255. SetupParameters decodes an id-to-name table and the stored
 * setting. Groups named in both go to the result list, and the rest go to the available list. The
 * buttons move groups between the lists, shift a contiguous selection up or down, and change swipe
 * counts. GetDataString packs the result list in its on-screen order. _resultListManualChange
 * stops the selection handler from running while moveGroup rebuilds the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace QuadeDor
{
    /// <summary>
    /// Контрол для настройки мультикарты
    /// </summary>
    public partial class DoorMulticardControl : UserControl
    {
        /// <summary>
        /// Set only inside moveGroup, while items are removed and reinserted, so the selection
        /// handler skips the intermediate states; moveGroup calls the handler once at the end.
        /// </summary>
        private bool _resultListManualChange = false;

        /// <summary>
        /// Контрол для настройки мультикарты
        /// </summary>
        public DoorMulticardControl()
        {
            InitializeComponent();
            BackColor = SharpUtils.ColorScheme.Get().MainBackColor;
            ForeColor = SharpUtils.ColorScheme.Get().MainForeColor;
            SharpUtils.GUIHelper.SetListViewDoubleBuffered(groupsListView);
            SharpUtils.GUIHelper.SetListViewDoubleBuffered(groupsResultListView);
        }

        /// <summary>
        /// Установить отображение
        /// </summary>
        /// <param name="base64MiscDataString">данные о группах карт</param>
        /// <param name="base64DataString">данные хранимой настройки</param>
        internal void SetupParameters(string base64MiscDataString, string base64DataString)
        {
            // Both lists are cleared below, so nothing is selected and only the add button is left
            // to its own handler.
            groupRemoveBtn.Enabled = false;
            groupUpBtn.Enabled = false;
            groupDownBtn.Enabled = false;
            swipeUpBtn.Enabled = false;
            swipeDownBtn.Enabled = false;


            groupsListView.Items.Clear();
            groupsResultListView.Items.Clear();
            // The table is decoded with Encoding.Default and holds records split by '\x1', each
            // made of an id and a name split by '\x2'. A record "12\x2Guards" gives names["12"] =
            // "Guards", and a repeated id keeps the later name.
            var rs = System.Text.Encoding.Default.GetString(Convert.FromBase64String(base64MiscDataString));

            var names = new Dictionary<string, string>();
            foreach (var ri in rs.Split(new char[] { '\x1' }, StringSplitOptions.RemoveEmptyEntries))
            {
                var s = ri.Split(new char[] { '\x2' }, StringSplitOptions.RemoveEmptyEntries);
                names[s[0]] = s[1];
            }
            List<Tuple<string, int>> result;
            MulticardOptionsHelper.Extract(names.Keys, base64DataString, out result);

            foreach (var item in result)
            {
                // Result entries whose id has no name are skipped. Removing the id leaves each
                // group in exactly one list, and a repeated id in the result is added only once.
                if (names.ContainsKey(item.Item1))
                {
                    groupsResultListView.Items.Add(new GroupWithSwipeListItem(new GroupListItem(item.Item1, names[item.Item1]), item.Item2));
                    names.Remove(item.Item1);
                }
            }

            // Enumeration order does not matter here because groupsListView sorts ascending by
            // text.
            foreach (var item in names)
            {
                groupsListView.Items.Add(new GroupListItem(item.Key, item.Value));
            }
        }

        /// <summary>
        /// Packs (group id, swipe count) pairs in result-list order, so reordering in the view
        /// changes the stored order.
        /// </summary>
        internal string GetDataString()
        {
            var list = new List<Tuple<string, int>>();

            for (int i = 0; i < groupsResultListView.Items.Count; i++)
            {
                var item = groupsResultListView.Items[i] as GroupWithSwipeListItem;
                list.Add(Tuple.Create(item.LinkedGroupItem.GroupId, item.SwipeTime));
            }
            return MulticardOptionsHelper.Pack(list);
        }

        private void onGroupAdd(object sender, EventArgs e)
        {
            groupsListView.BeginUpdate();
            groupsResultListView.BeginUpdate();

            foreach (GroupListItem item in groupsListView.SelectedItems)
            {
                // A newly added group starts with a swipe count of 1. The wrapper keeps the
                // original GroupListItem, so onGroupRemove can return that same item.
                groupsResultListView.Items.Add(new GroupWithSwipeListItem(item, 1));
                groupsListView.Items.Remove(item);
                item.Selected = false;
            }

            groupsListView.EndUpdate();
            groupsResultListView.EndUpdate();
        }

        private void onGroupRemove(object sender, EventArgs e)
        {
            groupsListView.BeginUpdate();
            groupsResultListView.BeginUpdate();

            foreach (GroupWithSwipeListItem item in groupsResultListView.SelectedItems)
            {
                groupsListView.Items.Add(item.LinkedGroupItem);
                groupsResultListView.Items.Remove(item);

                item.Selected = false;
            }

            groupsListView.EndUpdate();
            groupsResultListView.EndUpdate();
        }

        /// <summary>
        /// Relies on a contiguous selection that avoids the needed edge, which
        /// onGroupResultViewSelectionChanged ensures by enabling the up and down buttons only then.
        /// Example: with 5 items and indices 2 and 3 selected, moving up removes at index 2 twice,
        /// then inserts at 1 and 2. Moving down removes them and inserts at 3 and 4.
        /// </summary>
        private void moveGroup(bool isIncrement)
        {
            groupsResultListView.BeginUpdate();
            _resultListManualChange = true;
            var items = new List<GroupWithSwipeListItem>(groupsResultListView.SelectedItems.Cast<GroupWithSwipeListItem>());
            int startIndex = groupsResultListView.SelectedIndices.Cast<int>().Min();

            Enumerable.Repeat(0, groupsResultListView.SelectedIndices.Count).ToList().ForEach(i => groupsResultListView.Items.RemoveAt(startIndex));

            startIndex += isIncrement ? 1 : -1;
            items.ForEach(i => groupsResultListView.Items.Insert(startIndex++, i));

            _resultListManualChange = false;
            groupsResultListView.EndUpdate();
            onGroupResultViewSelectionChanged(this, new EventArgs());
        }

        private void onGroupUp(object sender, EventArgs e)
        {
            moveGroup(false);
        }

        private void onGroupDown(object sender, EventArgs e)
        {
            moveGroup(true);
        }

        private void moveGroupSwipeTimes(bool isIncrement)
        {
            foreach (GroupWithSwipeListItem item in groupsResultListView.SelectedItems)
            {
                item.MoveSvipeTimes(isIncrement);
            }
        }

        private void onSwipeUp(object sender, EventArgs e)
        {
            moveGroupSwipeTimes(true);
        }

        private void onSwipeDown(object sender, EventArgs e)
        {
            moveGroupSwipeTimes(false);
        }

        private void onGroupsListviewSelectionChanged(object sender, EventArgs e)
        {
            bool enableChange = groupsListView.SelectedItems.Count != 0;
            int itemAmount = (groupsResultListView.Items.Count + groupsListView.SelectedItems.Count);
            // Adding is allowed only if the result list would then hold at most 7 groups. With 5
            // groups present, 2 selected gives 7 and is allowed, while 3 selected gives 8 and is
            // not.
            groupAddBtn.Enabled = enableChange && itemAmount <= 7;
        }

        private void onGroupResultViewSelectionChanged(object sender, EventArgs e)
        {
            if (!_resultListManualChange)
            {
                SuspendLayout();

                bool enableChange = groupsResultListView.SelectedItems.Count != 0;
                var idxs = new List<int>(groupsResultListView.SelectedIndices.Cast<int>());
                // Checks that the distinct selected indices fill the whole run from min to max. Example:
                // 2,3,4 gives 4-2+1 = 3.
                bool idxsCorrect = idxs.Count == 0 ? false : idxs.Max() - idxs.Min() + 1 == idxs.Count;
                // Up is disabled when the first item is selected, and down when the last one is.
                // Short-circuit evaluation reaches Items[0] only when something is selected, so
                // the list is not empty at that point.
                bool upEnable = idxsCorrect && enableChange && groupsResultListView.SelectedItems.IndexOf(groupsResultListView.Items[0]) == -1;
                bool downEnable = idxsCorrect && enableChange && groupsResultListView.SelectedItems.IndexOf(groupsResultListView.Items[groupsResultListView.Items.Count - 1]) == -1;

                groupRemoveBtn.Enabled = enableChange;
                groupUpBtn.Enabled = upEnable;
                groupDownBtn.Enabled = downEnable;
                swipeUpBtn.Enabled = enableChange;
                swipeDownBtn.Enabled = enableChange;

                ResumeLayout();
            }
        }
    }

    /// <summary>
    /// ToString returns Name, so a control that shows items by their text displays the name while
    /// Id stays attached.
    /// </summary>
    class ScheduleComboItem
    {
        internal string Id { get; private set; }
        internal string Name { get; private set; }

        internal ScheduleComboItem(string id, string name)
        {
            Id = id;
            Name = name;
        }

        public override string ToString()
        {
            return Name;
        }
    }

    /// <summary>
    /// The visible text is the group name, and GroupId is what GetDataString stores.
    /// </summary>
    class GroupListItem : ListViewItem
    {
        internal string GroupName { get; private set; }
        internal string GroupId { get; private set; }

        internal GroupListItem(string groupId, string groupName)
            : base(groupName)
        {
            GroupName = groupName;
            GroupId = groupId;
        }

        public override string ToString()
        {
            return GroupName;
        }
    }

    /// <summary>
    /// The second column shows SwipeTime and is kept in step by MoveSvipeTimes.
    /// </summary>
    class GroupWithSwipeListItem : ListViewItem
    {
        internal GroupListItem LinkedGroupItem { get; private set; }
        internal int SwipeTime { get; private set; }

        internal GroupWithSwipeListItem(GroupListItem linkedGroupItem, int swipeTimes) : base(linkedGroupItem.GroupName)
        {
            LinkedGroupItem = linkedGroupItem;
            SwipeTime = swipeTimes;
            SubItems.Add(SwipeTime.ToString());
        }

        internal void MoveSvipeTimes(bool isIncrement)
        {
            // Steps outside 1..255 are ignored: 255 + 1 and 1 - 1 leave the count unchanged.
            int swipe = SwipeTime + (isIncrement ? 1 : -1);

            if (swipe >= 1 && swipe <= 255 && swipe != SwipeTime)
            {
                SwipeTime = swipe;
                SubItems[1].Text = swipe.ToString();
            }
        }
    }
}

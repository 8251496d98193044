/*
 * Shows card readers in a tree grouped by server and reader type, lets the user choose which of
 * them are used, and writes that choice back out. SetData parses the incoming message into
 * servers, reader types and readers, restores the saved selection and builds the tree.
 * GetDataBSTRString serializes the checkbox and the selection. Every full rebuild goes through
 * filterTree, which combines the usage mode with the name, ID, type and server filters. Picks from
 * a list apply at once, while typed text applies after a 2-second timer. Double-clicking a reader
 * toggles it in _selectedReaders, the state shared by both halves.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using ITV.Misc;
using PropWrapper.Properties;
using QuadeDor;
using QuadeDor.StorageObjects;
using SharpUtils;

namespace PropWrapper
{
    partial class ReadersSettingsControl : MsgWrapperExtensionControl
    {
        #region Constants, Consts

        /// <summary>
        /// Matches parameter names of the form ACRT_&lt;type&gt;; the captured suffix also builds
        /// the ACRTN_ and ACRI_ parameter names read in SetData.
        /// </summary>
        static readonly Regex ACR_TYPE_REGEX = new Regex(@"^ACRT_(?<type>[A-Z_0-9]+)$");

        #endregion


        #region Properties; members

        /// <summary>
        /// Holds every reader from all ACRT_ parameters, with CoreType set to its type suffix; it
        /// is assigned only by SetData.
        /// </summary>
        IReadOnlyList<CoreObject> _allReaders;

        /// <summary>
        /// Holds the servers parsed from the slaves parameter; readers refer to them by SlaveId,
        /// which is compared with the server's CoreId.
        /// </summary>
        IReadOnlyList<CoreObject> _allSlaves;

        /// <summary>
        /// Reader type info keyed by type suffix; it is null until SetData, and filterTree reads
        /// it, so SetData has to run first.
        /// </summary>
        IReadOnlyDictionary<string, ReaderType> _readerTypeNames;

        /// <summary>
        /// Holds the current selection, toggled by double-click; GetDataBSTRString writes it out in
        /// this list's order.
        /// </summary>
        List<CoreObject> _selectedReaders;

        /// <summary>
        /// Debounces typed filters: each keystroke restarts it and filterTree stops it, so a
        /// rebuild runs 2000 ms after the last change.
        /// </summary>
        Timer _filterTimer;

        /// <summary>
        /// Records the mode the tree was last built in; filterTree reloads it from
        /// filterGroupCombo, and the double-click and clear handlers use it to decide whether to
        /// patch nodes or rebuild.
        /// </summary>
        UsageModes _usageMode;

        /// <summary>
        /// While this is true the filter handlers ignore changes, so code can set several filter
        /// controls and then run filterTree once.
        /// </summary>
        bool _preventFiltersChange;

        #endregion

        #region Construction destruction

        public ReadersSettingsControl()
        {
            // Контролы конструктор
            InitializeComponent();
            _readerTypeNames = null;

            _preventFiltersChange = false;

            _filterTimer = new Timer();
            _filterTimer.Interval = 2000;
            _filterTimer.Tick += (s, e) => filterTree();

            // Применить цветовую схему в главную панель
            ColorScheme scheme = ColorScheme.Get();
            BackColor = scheme.MainBackColor;
            ForeColor = scheme.MainForeColor;

            // Обработчики
            filterGroupCombo.Items.Add(Resources.FilterUsageAny);
            // Item order must follow UsageModes (Any, UsedOnly, UnusedOnly), because filterTree
            // casts SelectedIndex straight to that enum.
            filterGroupCombo.Items.Add(Resources.FilterUsageUsed);
            filterGroupCombo.Items.Add(Resources.FilterUsageUnused);
            // This is set before the handlers below are attached, so it does not start a rebuild.
            filterGroupCombo.SelectedIndex = 0;
            _usageMode = UsageModes.UsedOnly;

            // Picking from a list applies at once, while typing into a text box or a combo's edit
            // part goes through the delay timer.
            filterGroupCombo.SelectedIndexChanged += onFilterChanged;
            filterNameText.TextChanged += onDelayedFilterChanged;
            filterIDText.TextChanged += onDelayedFilterChanged;
            filterServerCombo.SelectedIndexChanged += onFilterChanged;
            filterServerCombo.TextChanged += onDelayedFilterChanged;
            filterTypeCombo.SelectedIndexChanged += onFilterChanged;
            filterTypeCombo.TextChanged += onDelayedFilterChanged;

            resetFiltersButton.Click += onResetFilters;
            readersTree.NodeMouseDoubleClick += onNodeMouseDoubleClick;
        }

        /// <summary>
        /// Clears every filter under _preventFiltersChange so the six assignments neither rebuild
        /// nor start the timer, then rebuilds once.
        /// </summary>
        void onResetFilters(object sender, EventArgs e)
        {
            _preventFiltersChange = true;

            filterGroupCombo.SelectedIndex = 0;
            filterNameText.Text = string.Empty;
            filterTypeCombo.Text = string.Empty;
            filterIDText.Text = string.Empty;
            filterServerCombo.SelectedItem = null;
            filterServerCombo.Text = string.Empty;

            _preventFiltersChange = false;

            filterTree();
        }

        /// <summary>
        /// Toggles a reader in or out of the selection and patches the tree in place instead of
        /// rebuilding it.
        /// </summary>
        void onNodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            ReaderTreeNode reader = e.Node as ReaderTreeNode;
            if(reader == null)
            {
                return;
            }

            // Reader nodes sit under a type node, which sits under a server node, as filterTree
            // builds them.
            ReaderTypeTreeNode readerType = e.Node.Parent as ReaderTypeTreeNode;
            ReaderSlaveTreeNode slaveNode = readerType.Parent as ReaderSlaveTreeNode;

            bool removed = _selectedReaders.Remove(reader.Reader);
            if(!removed)
            {
                _selectedReaders.Add(reader.Reader);
            }
            checkClearButton();

            // When the reader no longer fits the shown mode, its node is removed and empty type
            // and server nodes are pruned; otherwise only its used mark changes. For example, in
            // UsedOnly, double-clicking a used reader drops it from both the selection and the
            // tree.
            if ((removed && _usageMode == UsageModes.UsedOnly)
                || (!removed && _usageMode == UsageModes.UnusedOnly))
            {
                readerType.Nodes.Remove(e.Node);

                if (readerType.Nodes.Count == 0)
                {
                    readerType.Parent.Nodes.Remove(readerType);

                    if (slaveNode.Nodes.Count == 0)
                    {
                        readersTree.Nodes.Remove(slaveNode);
                    }
                    // The type node is gone, so there is no counter left to shift.
                    return;
                }
            }
            else {
                reader.SetUsed(!removed);
            }

            // The type node's counter counts used readers and moves by one in Any and UsedOnly,
            // for example by -1 when a reader has just left the selection.
            if (_usageMode != UsageModes.UnusedOnly)
            {
                readerType.ShiftCounter(removed ? -1 : 1);
            }
        }

        /// <summary>
        /// Rebuilds a .bmp file in memory from a base64 DIB by prefixing a 14-byte file header so
        /// Image.FromStream can read it. The result is copied into a new Bitmap inside the using
        /// block, so it does not need the stream after it closes. It returns false only for null or
        /// empty input; invalid base64 or image data throws.
        /// </summary>
        static bool tryExtractIcon(string base64Raw, out Bitmap icon)
        {
            if (string.IsNullOrEmpty(base64Raw))
            {
                icon = null;
                return (false);
            }
            
            byte[] rawBitmap = Convert.FromBase64String(base64Raw);

            // Сборка BITMAP в памяти
            List<byte> bytes = new List<byte>();
            bytes.AddRange(new byte[] { //BITMAPFILEHEADER (14 bytes)
                0x42, 0x4D,             // 'BM'
            });
            // The file size field is the DIB length plus the 14 header bytes, written by
            // BitConverter in the machine's byte order.
            bytes.AddRange(BitConverter.GetBytes((uint)(rawBitmap.Length + 14)));

            // Зарезервировано
            bytes.AddRange(Enumerable.Repeat<byte>(0, 4));
            // Сдвиг до начала пикселей
            bytes.AddRange(Enumerable.Repeat<byte>(0, 4));

            // До конца RawBitmap все по тому же формату DIB и битам
            byte[] extBitmap = bytes.ToArray().Concat(rawBitmap).ToArray();

            // Собственно получение Bitmap
            using (MemoryStream ms = new MemoryStream(extBitmap))
            {
                // Получаем несжатое изображение DIB (без потерь)
                icon = new Bitmap(Image.FromStream(ms));
                // Делаем прозрачным фон
                icon.MakeTransparent(Color.FromArgb(0x00, 0x80, 0x80));
            }

            return (true);
        }


        #endregion

        #region Control event processing

        void onControlCollapseButton(object sender, EventArgs e)
        {
            if (readersTree.Nodes.Count > 0)
            {
                readersTree.CollapseAll();
            }
        }

        /// <summary>
        /// Drops the whole selection. In UnusedOnly the tree is not rebuilt here, so it keeps its
        /// current nodes until the next filter change.
        /// </summary>
        void onControlClearButton(object sender, EventArgs e)
        {
            controlClearButton.Enabled = false;
            _selectedReaders.Clear();

            if (_usageMode != UsageModes.UnusedOnly)
            {
                filterTree();
            }
        }

        /// <summary>
        /// Stops the debounce timer so no further tick calls filterTree.
        /// </summary>
        protected override void dispose(bool disposing)
        {
            _filterTimer.Stop();
        }


        #endregion

        #region Filters

        /// <exclude/>
        /// <summary>Обработчик для прямого применения при изменении</summary>
        void onFilterChanged(object sender, EventArgs e)
        {
            // Runs only when a window handle exists and outside bulk updates; it cancels any
            // pending delayed run, so a list pick is applied exactly once.
            if (!Disposing && !IsDisposed && IsHandleCreated && !_preventFiltersChange)
            {
                _filterTimer.Stop();
                delayBar.Visible = false;
                filterTree();
            }
        }

        /// <exclude/>
        /// <summary>Обработчик для применения после интервала бездействия</summary>
        void onDelayedFilterChanged(object sender, EventArgs e)
        {
            if (!Disposing && !IsDisposed && IsHandleCreated && !_preventFiltersChange)
            {
                // Stop followed by Start restarts the 2000 ms count, so continuous typing keeps
                // postponing the rebuild.
                _filterTimer.Stop();
                _filterTimer.Start();

                delayBar.Style = ProgressBarStyle.Blocks;
                delayBar.Visible = true;
                delayBar.Style = ProgressBarStyle.Marquee;
            }
        }

        void checkClearButton()
        {
            controlClearButton.Enabled = (_selectedReaders.Count > 0);
        }

        /// <summary>
        /// Rebuilds the whole tree: it picks the reader set by usage mode, applies the filters,
        /// then groups the readers by server and type.
        /// </summary>
        void filterTree()
        {
            _filterTimer.Stop();
            // For example, combo index 2 gives UnusedOnly, which shows every loaded reader not in
            // the selection.
            _usageMode = (UsageModes)filterGroupCombo.SelectedIndex;
            if (Disposing || IsDisposed)
            {
                return;
            }

            // Empty text boxes become null so Filter.Check skips them; the empty first combo entry
            // is a string, and it means no exact type or server.
            Filter filter = new Filter
            {
                IdString = string.IsNullOrEmpty(filterIDText.Text) ? null : filterIDText.Text,
                NameString = string.IsNullOrEmpty(filterNameText.Text) ? null : filterNameText.Text,
                CoreType = (filterTypeCombo.SelectedItem == null || (filterTypeCombo.SelectedItem is string)) ? null
                    : (filterTypeCombo.SelectedItem as ReaderTypeComboItem).ReaderType,
                Slave = (filterServerCombo.SelectedItem == null || (filterServerCombo.SelectedItem is string)) ? null
                    : filterServerCombo.SelectedItem as CoreObject
            };

            readersTree.SuspendLayout();
            readersTree.BeginUpdate();
            readersTree.Nodes.Clear();

            IEnumerable<CoreObject> objects;
            switch (_usageMode)
            {
                case UsageModes.UsedOnly:
                    objects = _selectedReaders;
                    break;

                case UsageModes.UnusedOnly:
                    objects = _allReaders.Except(_selectedReaders);
                    break;

                default:
                    objects = _allReaders;
                    break;
            }

            // The query is deferred, so this and the Where clauses below run only at GroupBy,
            // after all filters are in place.
            objects = objects.Where(r => filter.Check(r));

            // Фильтр по текстовому введенному серверу
            if (!string.IsNullOrEmpty(filterServerCombo.Text))
            {
                // Typed server text keeps the servers whose names contain it, then keeps readers
                // on those servers; it applies on top of a server picked from the list.
                List<String> filteredSlaves = _allSlaves
                    .Where(s => s.CoreName.ContainsNoCase(filterServerCombo.Text))
                    .Select(s => s.CoreId).ToList();

                objects = objects.Where(r => filteredSlaves.Contains(r.SlaveId));
            }

            // Фильтр по текстовому введенному типу
            if (!string.IsNullOrEmpty(filterTypeCombo.Text))
            {
                // Typed type text is matched the same way against display names and mapped back to
                // type codes.
                List<string> filteredTypes = _readerTypeNames.Values
                    .Where(s => s.TypeName.ContainsNoCase(filterTypeCombo.Text))
                    .Select(s => s.CoreType).ToList();

                objects = objects.Where(r => filteredTypes.Contains(r.CoreType));
            }

            // Разложить по типам и серверам ридеры
            var slaveGroups = objects.GroupBy(r => r.SlaveId).ToDictionary(k => k.Key, v => v);

            // Creates one server node per SlaveId; that node is added even if every type under it
            // is skipped below.
            foreach (KeyValuePair<string, IGrouping<string, CoreObject>> slaveGroup in slaveGroups)
            {
                ReaderSlaveTreeNode slaveNode = new ReaderSlaveTreeNode(slaveGroup.Key);

                foreach (IGrouping<string, CoreObject> typesGroup in slaveGroup.Value.GroupBy(r => r.CoreType))
                {
                    ReaderType readerTypeInfo;
                    // Readers whose type has no entry in _readerTypeNames are left out of the
                    // tree.
                    if (!_readerTypeNames.TryGetValue(typesGroup.Key, out readerTypeInfo))
                    {
                        continue;
                    }

                    // Видимо не заполнен еще
                    if(readerTypeInfo == null)
                    {
                        continue;
                    }

                    ReaderTypeTreeNode typeNode = new ReaderTypeTreeNode(typesGroup.Key, readerTypeInfo.TypeName, readerTypeInfo.IconListIndex);

                    // Добавить внутрь дерева для сортировки по UID, которые в ModelName
                    ReaderTreeNode[] readers = typesGroup.Select(r => new ReaderTreeNode(r, _selectedReaders.Contains(r), readerTypeInfo.IconListIndex)).ToArray();
                    typeNode.Nodes.AddRange(readers);

                    // Добавить в счетчик используемых устройств типа
                    int counterUsedSum = readers.Count(n => n.IsUsed);
                    // Starts the counter at the number of readers in this group that are in the
                    // selection, for example 3 when 3 of 5 are selected.
                    if (counterUsedSum > 0)
                    {
                        typeNode.ShiftCounter(counterUsedSum);
                    }
                    
                    slaveNode.Nodes.Add(typeNode);
                }

                readersTree.Nodes.Add(slaveNode);
            }

            readersTree.Sort();

            // Развернуть все в режиме используемых, иначе развернуть если найден только один сервер
            if (_usageMode == UsageModes.UsedOnly)
            {
                readersTree.ExpandAll();
            }
            else if (readersTree.Nodes.Count == 1)
            {
                readersTree.Nodes[0].Expand();
            }

            readersTree.EndUpdate();
            readersTree.ResumeLayout();
            // Hides the delay indicator even when the rebuild came from the timer tick.
            delayBar.Visible = false;
        }

        #endregion

        #region Get/Set data functions


        /// <summary>Перебор всех READER.id. с совпадением и выборка этих читателей из общего списка</summary>
        static List<CoreObject> extractSelectedReaders(Msg message, IReadOnlyList<CoreObject> readers)
        {
            // Тип один из списка - READER.type.<index>
            // UID - READER.id.<index>
            List<CoreObject> selectedReaders = new List<CoreObject>();

            // Reads indexes 0 to count-1. Entries with an empty id or type are skipped, and
            // entries matching no loaded reader by both type and id are dropped. An index repeated
            // for the same reader adds it twice.
            int readersCount = message.GetParamAsInt32("READER.id.count");
            for (int index = 0; index < readersCount; index++)
            {
                String readerId = message.GetParam($"READER.id.{index}");
                String readerType = message.GetParam($"READER.type.{index}");

                if (string.IsNullOrEmpty(readerId) || string.IsNullOrEmpty(readerType))
                {
                    continue;
                }

                CoreObject someReader = readers.FirstOrDefault(r => r.CoreType == readerType && r.CoreId == readerId);
                if(someReader != null)
                {
                    selectedReaders.Add(someReader);
                }
            }

            return (selectedReaders);
        }

        /// <summary>
        ///     Установка данных из Msg
        /// </summary>
        internal override void SetData(Msg message)
        {
            // Only the exact value "1" checks the box.
            confirmCheck.Checked = (message.GetParam("confirm_card_assignment") == "1");

            // Список серверов
            _allSlaves = PropUtils.ExtractObjects(message.GetParam("slaves"), "SLAVE").Objects;

            // Типы поддерживаемых считывателей по коду/типу CoreType
            Dictionary<string, ReaderType> readerNames = new Dictionary<string, ReaderType>();
            List<CoreObject> allReaders = new List<CoreObject>();

            // Построить список иконок
            readersTree.ImageList = new ImageList();
            // Index 0 is the common reader icon, used for types without their own icon, and index
            // 1 is the server icon; type icons follow from index 2.
            readersTree.ImageList.ColorDepth = ColorDepth.Depth32Bit;
            readersTree.ImageList.ImageSize = new Size(14, 14);
            readersTree.ImageList.Images.Add(Resources.reader_common);
            readersTree.ImageList.Images.Add(Resources.slave_small_icon);

            // Перебор всех заполненных типов считывателей
            foreach (string paramType in message.GetParamNames())
            {
                // ACRT_<type> = список считывателей типа
                // ACRTN_<type> = имя типа в base64
                // ACRI_<type> = иконка в base64
                Match readerTypeMatch = ACR_TYPE_REGEX.Match(paramType);
                if (!readerTypeMatch.Success)
                {
                    continue;
                }

                string readerType = readerTypeMatch.Groups["type"].Value;
                // The type name comes base64-encoded in ACRTN_<type> and is decoded with the
                // system default encoding; types with an empty name are skipped.
                string readerName = Encoding.Default.GetString(Convert.FromBase64String(message.GetParam("ACRTN_" + readerType)));
                if (string.IsNullOrEmpty(readerType) || string.IsNullOrEmpty(readerName))
                {
                    continue;
                }

                string readerIconParam = "ACRI_" + readerType;
                Bitmap icon;
                // A missing or empty ACRI_ parameter leaves the type on icon index 0.
                if(!message.ContainsParam(readerIconParam) || !tryExtractIcon(message.GetParam(readerIconParam), out icon))
                {
                    icon = null;
                }

                int readerIconIndex = 0;
                if (icon != null)
                {
                    // For example, the first type with an icon gets index 2 and the second gets
                    // index 3.
                    readerIconIndex = readersTree.ImageList.Images.Count;
                    readersTree.ImageList.Images.Add(icon);
                }

                readerNames[readerType] = new ReaderType(readerType, readerName, icon, readerIconIndex);

                CoreObjectsList readers = PropUtils.ExtractObjects(message.GetParam(paramType), $"Readers: {readerType}");
                // Readers take their type from the parameter name, and both filtering and saving
                // rely on it.
                readers.Objects.ForEach(o => o.CoreType = readerType);
                allReaders.AddRange(readers.Objects);
            }

            // These must be assigned before filterTree below, which reads them.
            _readerTypeNames = readerNames;
            _allReaders = allReaders;
            _selectedReaders = extractSelectedReaders(message, _allReaders);
            if(_selectedReaders.Count > 0)
            {
                // A saved selection switches the view to used readers; the flag keeps
                // onFilterChanged from rebuilding before the explicit call below.
                _preventFiltersChange = true;
                filterGroupCombo.SelectedIndex = 1;
                _preventFiltersChange = false;
            }

            filterTree();

            checkClearButton();

            // Заполнить варианты поиска + перебор всех заполненных типов считывателей
            filterTypeCombo.BeginUpdate();
            filterTypeCombo.Items.Clear();
            // The empty first item lets the user choose no type, since filterTree treats string
            // items as no filter.
            filterTypeCombo.Items.Add(string.Empty);
            filterTypeCombo.Items.AddRange(_readerTypeNames.Select(x => new ReaderTypeComboItem(x.Key, x.Value.TypeName)).ToArray());
            filterTypeCombo.EndUpdate();

            // Заполнить варианты поиска + перебор всех серверов
            filterServerCombo.BeginUpdate();
            filterServerCombo.Items.Clear();
            filterServerCombo.Items.Add(string.Empty);
            filterServerCombo.Items.AddRange(_allSlaves.ToArray());
            filterServerCombo.EndUpdate();
        }

        /// <summary>
        ///     Выдача данных в Msg
        /// </summary>
        internal override int GetDataBSTRString()
        {
            // Writes the checkbox and the selection as indexed pairs that extractSelectedReaders
            // reads back. For example, two readers give READER.type.0 with READER.id.0,
            // READER.type.1 with READER.id.1, and both counts set to 2.
            Msg msg = new Msg("");

            msg.SetParamInt("confirm_card_assignment", confirmCheck.Checked ? 1 : 0);

            int count = 0;
            foreach (CoreObject obj in _selectedReaders)
            {
                msg.SetParam(String.Format("READER.type.{0}", count), obj.CoreType);
                msg.SetParam(String.Format("READER.id.{0}", count), obj.CoreId);
                count++;
            }

            msg.SetParamInt("READER.type.count", count);
            msg.SetParamInt("READER.id.count", count);

            // Marshal.StringToBSTR allocates unmanaged memory, which whoever receives this pointer
            // has to release with FreeBSTR.
            return ((int)System.Runtime.InteropServices.Marshal.StringToBSTR(msg.ToString()));
        }


        #endregion

        #region Window functions
        /// <summary>
        /// After the base paint, invalidates every child and its descendants so they redraw
        /// together with the control.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);

            // При перерисовке (WM_PAINT)
            if (m.Msg == 0xf)
            {
                // Обновить вообще на всех контролах на форме
                foreach (Control c in this.Controls)
                {
                    c.Invalidate(true);
                }
            }
        }

        #endregion

        /// <summary>
        /// Holds display data for one reader type: its code, decoded name, icon and position in the
        /// tree's image list.
        /// </summary>
        sealed class ReaderType
        {
            internal readonly string CoreType;

            internal readonly string TypeName;

            internal readonly Bitmap Icon;

            internal readonly int IconListIndex;

            internal ReaderType(string coreType, string typeName, Bitmap icon, int iconListIndex)
            {
                CoreType = coreType;
                TypeName = typeName;
                Icon = icon;
                IconListIndex = iconListIndex;
            }
        }

        /// <summary>
        /// Values match the item order of filterGroupCombo.
        /// </summary>
        enum UsageModes
        {
            Any,
            UsedOnly,
            UnusedOnly
        }

        /// <summary>
        /// Reader filter in which every non-null criterion must match, while a null criterion
        /// places no restriction.
        /// </summary>
        sealed class Filter
        {
            internal string CoreType { get; set; }

            internal string IdString { get; set; }

            internal string NameString { get; set; }

            internal CoreObject Slave { get; set; }

            internal bool Check(CoreObject reader)
            {
                if (Slave != null && reader.SlaveId != Slave.CoreId)
                {
                    return false;
                }
                if(CoreType != null && reader.CoreType != CoreType)
                {
                    return (false);
                }
                // ID and name match as substrings through ContainsNoCase, while type and server
                // need exact equality.
                if (IdString != null && !reader.CoreId.ContainsNoCase(IdString))
                {
                    return false;
                }
                if (NameString != null && !reader.CoreName.ContainsNoCase(NameString))
                {
                    return false;
                }
                return true;
            }
        }
    }
}

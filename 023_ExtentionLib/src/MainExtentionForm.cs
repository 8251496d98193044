/*
 * Drives a reader found over USB HID to read, write and re-key blocks on sector-based cards, and
 * to write a counter or card number for a person held by the host core. On load the form restores
 * its fields from application settings, looks for the reader by vendor and product id, connects,
 * and sends UPDATE_COUNTER with the person id to the core. The core's UPDATE_COUNTER message is
 * handled in onCoreMessage, which either prefills the data field from the counter or lists the
 * person's cards for selection. Read, write and password changes run on background tasks
 * serialized by _deviceLock. Each one rebuilds the shared _mp parameter block from the controls,
 * then calls select, login and the block or key operation in that order. Settings are saved on
 * both OK and Cancel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;

using PersonExtentions;
using WCLHidDevice;
using WCLHidDevice.HID;

using IM1100URW;


namespace ExtentionLib
{
    public partial class MainExtentionForm : Form
    {
        private ExtentionData _extentionData;
        List<string> _personCardsList;

        /// <summary>
        /// Last counter received from the core; onUpdateButton increments it and onOkButton sends
        /// it plus one when above 543000.
        /// </summary>
        internal int Counter { get; private set; }

        /// <summary>
        /// Static, so every form instance shares one reader object, and each constructor replaces
        /// it.
        /// </summary>
        private static DirectIM1100U _device;
        /// <summary>
        /// Starts as a description built from the vendor and product ids and is replaced by the
        /// matching device found while browsing on load.
        /// </summary>
        private HIDInfo _inf;
        /// <summary>
        /// Parameter block passed to every device call; the device methods take keys and addresses
        /// from it, and ReadBlock leaves its data in blockValue. Each operation replaces it at its
        /// start.
        /// </summary>
        private MifareParam _mp;
        /// <summary>
        /// Held by each background operation for its whole run, so two button clicks cannot
        /// interleave device calls or swap _mp under each other.
        /// </summary>
        private readonly object _deviceLock = new object();

        public MainExtentionForm(ExtentionData extentionData)
        {
            _personCardsList = new List<string>();
            _device = new DirectIM1100U();
            _inf = new HIDInfo("IM-1100U", "", "", "", Consts.VendorId, Consts.ProductId);
            _mp = new MifareParam();

            _extentionData = extentionData;
            // Detached again in OnClosed.
            _extentionData.CoreConnector.OnCoreMessage += onCoreMessage;

            InitializeComponent();
        }

        private void onMainExtentionFormLoad(object sender, EventArgs e)
        {

            // Заполнение контролов
            this.Invoke((Action)(() =>
            {
                fillParamFieldsInForm("W");
                fillParamFieldsInForm("R");
                fillParamFieldsInForm("C");
                SavePassCheckBoxW.Checked = Properties.Settings.Default.PwdWCheck;
                SavePassCheckBoxR.Checked = Properties.Settings.Default.PwdRCheck;
            }));

            //Коннект ICard
            foreach (var hidInfo in WCLHidDevice.HID.HIDBrowse.Browse())
            {
                // Takes the first browsed HID device whose ids match the reader's; if none match,
                // _inf keeps the description from the constructor.
                if (hidInfo.Pid == Consts.ProductId && hidInfo.Vid == Consts.VendorId)
                {
                    _inf = hidInfo;
                    break;
                }
            }

            // Only on success is the core notified and the reader connected, enabling the write
            // and update buttons; otherwise the label and log ask the user to reconnect.
            if (FindIM1100U.doGetHID(ref _inf))
            {
                _extentionData.CoreConnector.NotifyEvent("UPDATE_COUNTER", "person_id", _extentionData.PersonId);
                _device.Connect(_inf);
                Utils.InvokeAddTexboxTextwithlb(textBoxLog, String.Format(Properties.Resources.CONNECT_DONE, _inf.Product));
                Utils.InvokeSetLabelText(infoLabel, String.Format(Properties.Resources.CONNECT_DONE, _inf.Product));
                Utils.InvokeSetControlEnabled(WriteCardBlockButton, true);
                Utils.InvokeSetControlEnabled(UpdateButton, true);
            }
            else
            {
                Utils.InvokeSetLabelText(infoLabel, String.Format(Properties.Resources.CONNECT_FAIL + " " + Properties.Resources.RECONNECT, _inf.Product));
                Utils.InvokeAddTexboxTextwithlb(textBoxLog, String.Format(Properties.Resources.CONNECT_FAIL, _inf.Product));
                Utils.InvokeAddTexboxTextwithlb(textBoxLog, Properties.Resources.RECONNECT);
            }
        }

        /// <summary>
        /// Finds each control by its name prefix plus the group letter (W, R or C), loads sectors 0
        /// to 15 as boxed ints and restores saved selections from settings keys built the same way,
        /// such as "SectorW" or "KeyR".
        /// </summary>
        private void fillParamFieldsInForm(string secLetter)
        {
            for (int i = 0; i < 16; i++)
            {
                (Controls.Find("SectorCombo" + secLetter, true).FirstOrDefault() as ComboBox).Items.Add(i);
            }
            (Controls.Find("SectorCombo" + secLetter, true).FirstOrDefault() as ComboBox).SelectedIndex = (int)Properties.Settings.Default["Sector" + secLetter];
            (Controls.Find("KeysCombo" + secLetter, true).FirstOrDefault() as ComboBox).SelectedIndex = (int)Properties.Settings.Default["Key" + secLetter];

            // For W and R, setting the sector above already raised onSectorChanged, which filled
            // the block list, so the saved block index can be applied; the C group has no block
            // list and no saved password.
            if (secLetter == "W" || secLetter == "R")
            {
                (Controls.Find("textBoxPas" + secLetter, true).FirstOrDefault() as TextBox).Text = (string)Properties.Settings.Default["Password" + secLetter];
                (Controls.Find("BlockCombo" + secLetter, true).FirstOrDefault() as ComboBox).SelectedIndex = (int)Properties.Settings.Default["Block" + secLetter];
            }

            // Only the write group restores saved data text.
            if(secLetter == "W")
            {
                (Controls.Find("textBoxData" + secLetter, true).FirstOrDefault() as TextBox).Text = (string)Properties.Settings.Default["Data" + secLetter];
            }
        }

        /// <summary>
        /// Copies every group's selections to settings on the UI thread, then persists them. A
        /// password is stored only when its Save Password box is checked, so an unchecked box keeps
        /// the earlier saved password rather than clearing it.
        /// </summary>
        private void onSaveSettings(object sender, EventArgs e)
        {
            this.Invoke((Action)(() => {
                // Запись текущих настроек
                Properties.Settings.Default.KeyW = KeysComboW.SelectedIndex;
                Properties.Settings.Default.SectorW = SectorComboW.SelectedIndex;
                Properties.Settings.Default.BlockW = BlockComboW.SelectedIndex;
                Properties.Settings.Default.DataW = textBoxDataW.Text;
                if (SavePassCheckBoxW.Checked)
                {
                    Properties.Settings.Default.PasswordW = textBoxPasW.Text;
                }

                Properties.Settings.Default.KeyR = KeysComboR.SelectedIndex;
                Properties.Settings.Default.SectorR = SectorComboR.SelectedIndex;
                Properties.Settings.Default.BlockR = BlockComboR.SelectedIndex;
                if (SavePassCheckBoxR.Checked)
                {
                    Properties.Settings.Default.PasswordR = textBoxPasR.Text;
                }

                Properties.Settings.Default.KeyC = KeysComboC.SelectedIndex;
                Properties.Settings.Default.SectorC = SectorComboC.SelectedIndex;

                Properties.Settings.Default.PwdWCheck = SavePassCheckBoxW.Checked;
                Properties.Settings.Default.PwdRCheck = SavePassCheckBoxR.Checked;
            }));

            Properties.Settings.Default.Save();
            Utils.InvokeAddTexboxTextwithlb(textBoxLog, Properties.Resources.SAVE_PARAMS);
        }

        /// <summary>
        /// Device work runs on a thread-pool task so the UI stays responsive; the lock keeps it one
        /// at a time.
        /// </summary>
        private void readButton_Click(object sender, EventArgs e)
        {
            (new Task(() => { lock (_deviceLock) readCardBlock(); })).Start();
        }

        private void onWriteCardButton(object sender, EventArgs e)
        {
            (new Task(() => { lock (_deviceLock) writeCardBlock(); })).Start();
        }

        private void onModifyPasswordButton(object sender, EventArgs e)
        {
            (new Task(() => { lock (_deviceLock) modifyPassword(); })).Start();
        }

        /// <summary>
        /// Runs one device step on the shared _mp and shows errorMessage in the info label on
        /// failure; callers chain steps and return at the first false.
        /// </summary>
        private bool tryDoAction(Func<MifareParam, bool> func, string errorMessage)
        {
            var res = func(_mp);
            if (!res)
            {
                Utils.InvokeSetLabelText(infoLabel, errorMessage);
            }
            return res;
        }

        /// <summary>
        /// Builds _mp from the given controls on the UI thread; both sector and block combos need a
        /// selection, since their SelectedItem is parsed. Returns false only when data is needed
        /// and the write data box is empty.
        /// </summary>
        private bool fillParams(ComboBox keysCombo, ComboBox sectorCombo, ComboBox blockCombo, TextBox textBoxPas, bool  needData = false)
        {
            string data = "";
            bool res = true;

            // Fixed timeout and LED, beep and control codes sent with every operation.
            _mp.FunctionTimeout = 10;
            _mp.Ocled = "02";
            _mp.Ocbeep = "02";
            _mp.Occontrol = "01";

            this.Invoke((Action)(() =>
            {
                // Index 0 is KeyA and maps to "AA"; anything else becomes "BB".
                _mp.keyType = (keysCombo.SelectedIndex == 0) ? "AA" : "BB";
                // A password is used only when exactly 12 characters long; any other length falls
                // back to Consts.defaultPwd.
                _mp.keyValue = (textBoxPas.Text.Length == 12) ? textBoxPas.Text : Consts.defaultPwd;
                _mp.sectorNo = int.Parse(sectorCombo.SelectedItem.ToString());
                _mp.blockNo = int.Parse(blockCombo.SelectedItem.ToString());

                if (needData)
                {
                    // Data always comes from the write group's box, whatever controls were passed
                    // in.
                    if (textBoxDataW.Text.Length == 0)
                        res = false;
                    else
                    {
                        // Each ASCII character becomes two uppercase hex digits, so the
                        // 16-character text "0000543001000000" yields 32 digits.
                        data = Bytes2HexStr(Encoding.ASCII.GetBytes(textBoxDataW.Text));
                        // Because the text was checked non-empty, data is not empty here and the
                        // second branch runs: Consts.dataNotEmpty is appended and 36 characters
                        // kept, for the example above the 32 digits plus the constant's first 4
                        // characters.
                        data = (data.Length == 0) ? (data + Consts.dataEmpty).Substring(0, 96) : (data + Consts.dataNotEmpty).Substring(0, 36);
                        // blockValue holds the ASCII codes of the hex characters, not the decoded
                        // bytes; writeCardBlock decodes them back for its log.
                        _mp.blockValue = Encoding.ASCII.GetBytes(data);
                    }
                }
            }));

            return res;
        }

        /// <summary>
        /// SelectedItem is a boxed int added by fillParamFieldsInForm, so the cast holds; it is
        /// null while nothing is selected.
        /// </summary>
        private void onSectorChangedW(object sender, EventArgs e)
        {
            if (SectorComboW.SelectedItem != null)
                BlockComboFill(BlockComboW, (int)SectorComboW.SelectedItem);
        }

        /// <summary>
        /// Same as the write group, filling the read group's block list.
        /// </summary>
        private void onSectorChangedR(object sender, EventArgs e)
        {
            if (SectorComboR.SelectedItem != null)
                BlockComboFill(BlockComboR, (int)SectorComboR.SelectedItem);
        }

        /// <summary>
        /// Lists the first three blocks of the sector, sector*4 to sector*4+2, leaving out its
        /// fourth block. Remove(0) drops block 0, which only appears for sector 0: sector 0 gives 1
        /// and 2, sector 3 gives 12, 13 and 14. The first remaining block is selected.
        /// </summary>
        private void BlockComboFill(ComboBox cb, int sectorNum)
        {
            cb.Items.Clear();
            for (int i = 0; i < 3; i++)
                cb.Items.Add(sectorNum*4 + i);
            cb.Items.Remove(0);
            cb.SelectedIndex = 0;
        }

        private void updateCounterControls()
        {
            // Pads the counter into the 16-character data text: Counter 543001 gives "0000" +
            // "543001" + six zeros = "0000543001000000".
            if (Counter > 0)
            {
                string ch0 = String.Format("0000{0}{1}", Counter, "00000000000000000000000000000000").Substring(0, 16);
                Utils.InvokeSetTexboxText(textBoxDataW, ch0);
            }
        }

        /// <summary>
        /// Shows the collected card entries and enables the list for selection.
        /// </summary>
        private void updateControlsState()
        {            
            if (_personCardsList != null)
            {
                Utils.InvokeSetListBoxValues(UserCardsListBox, _personCardsList);
                Utils.InvokeSetControlEnabled(UserCardsListBox, true);
            }
            else
                Utils.InvokeAddTexboxTextwithlb(textBoxLog, Properties.Resources.USER_CARDS_IS_EMPTY);            
        }

        private void onCoreMessage(object sender, PersonExtentions.CoreMessageArgs e)
        {
            // Only UPDATE_COUNTER is handled; other actions are ignored.
            switch (e.Event.Action) // Тут не наша задача проверить ссылку на этот action, потому что он будет проверен в ядре
            {
                case "UPDATE_COUNTER":
                    {
                        string usersCard = e.Event.GetParam("USERS_CARD");
                        // "|" or nothing means the person has no cards: the event's counter is
                        // shown and prefilled as data, ready to write.
                        if (usersCard == "|" || String.IsNullOrEmpty(usersCard)) {
                            Counter = e.Event.GetParamAsInt32("draromex_counter");
                            Utils.InvokeSetLabelText(infoLabel, String.Format(Properties.Resources.CARD_BLOCK_IS, Counter));
                            Utils.InvokeSetControlEnabled(WriteCardBlockButton, true);
                            updateCounterControls();
                        }
                        else
                        {
                            Utils.InvokeSetControlEnabled(WriteCardBlockButton, false);
                            Utils.InvokeSetLabelText(infoLabel, Properties.Resources.CARDS_IS_NOT_EMPTY + " " + Properties.Resources.SELECT_CARD);                            

                            // Otherwise USERS_CARD must hold space-separated numbers, a '|', then
                            // space-separated names paired by position, with at least as many
                            // names as numbers. "12345 67890|A B" adds "(12345)A" and "(67890)B";
                            // an empty number shows as "(0)". Entries are appended to the existing
                            // list.
                            string[] cards = usersCard.Split('|')[0].Split(' ');
                            string[] cardsNames = usersCard.Split('|')[1].Split(' ');

                            for (int i = 0; i < cards.Length; i++)
                            {
                                string curNum = String.IsNullOrEmpty(cards[i]) ? "(0){1}" : "({0}){1}";
                                _personCardsList.Add(String.Format(curNum, cards[i], cardsNames[i]));
                            }
                            updateControlsState();
                        }
                        break;
                    }
            }
        }

        /// <summary>
        /// Takes the text after the first ')' of the chosen entry and accepts 1 to 10 characters.
        /// Entry "(0)1234567" yields "1234567" and data "0000" + "1234567" + "00000" =
        /// "0000123456700000".
        /// </summary>
        private void onCardListBoxSelect(object sender, EventArgs e)
        {
            string card = "";
            // Invoke from the UI thread runs the delegate at once, so card is set before the next
            // line.
            this.Invoke((Action)(() => {
                card = UserCardsListBox.SelectedItem.ToString();
            }));

            // IndexOf returns -1 when there is no ')', so startFrom is 0 and the whole entry is
            // used; an entry ending in ')' fails the check.
            int startFrom = card.IndexOf(')') + 1;
            if (!String.IsNullOrEmpty(card) && (startFrom) < card.Length)
            {
                card = card.Substring(startFrom);
                if( card.Length > 0 && card.Length < 11)
                {
                    string ch0 = String.Format("0000{0}{1}", card, "00000000000000000000000000000000").Substring(0, 16);
                    Utils.InvokeRemoveTexboxText(textBoxDataW);
                    Utils.InvokeSetTexboxText(textBoxDataW, ch0);
                    Utils.InvokeSetLabelText(infoLabel, Properties.Resources.ATTACH_CARD);
                    Utils.InvokeSetControlEnabled(WriteCardBlockButton, true);
                }
                else
                    Utils.InvokeAddTexboxTextwithlb(textBoxLog, Properties.Resources.WRONG_CODE_LENGTH);
            }
            else
                Utils.InvokeAddTexboxTextwithlb(textBoxLog, Properties.Resources.WRONG_CODE_LENGTH);
        }
        
        /// <summary>
        /// Two uppercase hex digits per byte, so "AB" as ASCII gives "4142"; an empty array gives
        /// an empty string.
        /// </summary>
        private static string Bytes2HexStr(byte[] bData)
        {
            string str = string.Empty;
            for (int i = 0; i < bData.Length; i++)
            {
                str += bData[i].ToString("X2");
            }
            return str;
        }

        protected override void OnClosed(EventArgs e)
        {
            // Detaching stops later core messages from reaching the closed form.
            _extentionData.CoreConnector.OnCoreMessage -= onCoreMessage;
            base.OnClosed(e);
        }

        private void onClearLogButton(object sender, EventArgs e)
        {
            Utils.InvokeRemoveTexboxText(textBoxLog);
        }

        /// <summary>
        /// Parses each pair of hex digits at even offsets into one byte: "4142" gives 0x41, 0x42.
        /// The string needs even length, or the last Substring runs past the end.
        /// </summary>
        private static byte[] hexstringToByteArray(string hex)
        {
            return Enumerable.Range(0, hex.Length).Where(x => x % 2 == 0).Select(x => Convert.ToByte(hex.Substring(x, 2), 16)).ToArray();
        }

        /// <summary>
        /// Same background write as the Write card button, using the data filled from the counter
        /// or selected card.
        /// </summary>
        private void onWriteCardBlockButton(object sender, EventArgs e)
        {
            onWriteCardButton(sender, e);
        }

        private void onUpdateButton(object sender, EventArgs e)
        {
            // The counter is sent to the core only once it passes 543000: 543000 becomes 543001
            // and is sent, smaller values only change the local counter.
            int newCounter = ++Counter;
            if (newCounter > 543000)
                _extentionData.CoreConnector.NotifyEvent("UPDATE_COUNTER",
                                                        "draromex_counter",
                                                        Counter.ToString());
        }
        
        private void onOkButton(object sender, EventArgs e)
        {
            // Settings are saved before closing, and a counter above 543000 is reported one higher
            // than the value held, so 543001 is sent as 543002.
            DialogResult = DialogResult.OK;
            onSaveSettings(sender, e);
            if (Counter >  543000)
                _extentionData.CoreConnector.NotifyEvent("UPDATE_COUNTER",
                                                            "draromex_counter",
                                                            (Counter + 1).ToString());
            this.Close();
        }

        private void onCancelButton(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            // Cancel still saves settings.
            onSaveSettings(sender, e);
            this.Close();
        }

        #region Методы подключения по USB

        private void readCardBlock()
        {
            // A fresh parameter block per call keeps values from an earlier write or key change
            // out of this read.
            _mp = new MifareParam();
            fillParams(KeysComboR, SectorComboR, BlockComboR, textBoxPasR);
            Byte[] newblock = Encoding.ASCII.GetBytes("");
            // GetBytes("") is empty, so the resize gives a 32-byte zeroed buffer for ReadBlock to
            // fill.
            Array.Resize(ref newblock, 32);
            _mp.blockValue = newblock;

            // Select, login and read must run in this order; the first failure shows its message
            // in the info label and ends the read.
            if (!tryDoAction(_device.SelectCard, Properties.Resources.NO_CARD))
                return;
            if (!tryDoAction(_device.LoginSector, Properties.Resources.LOGIN_FAIL))
                return;
            if (!tryDoAction(_device.ReadBlock, Properties.Resources.READ_CARD_BLOCK_FAIL))
                return;

            // The block is shown as ASCII text in both the log and the read data box.
            Utils.InvokeAddTexboxTextwithlb(textBoxLog, string.Format(Properties.Resources.READ_CARD_BLOCK, System.Text.Encoding.ASCII.GetString(_mp.blockValue)));
            Utils.InvokeRemoveTexboxText(textBoxDataR);
            Utils.InvokeSetTexboxText(textBoxDataR, System.Text.Encoding.ASCII.GetString(_mp.blockValue));

            _device.Beep(_mp);

            return;
        }

        private void writeCardBlock()
        {
            _mp = new MifareParam();
            // Empty write data aborts before touching the reader.
            if (!fillParams(KeysComboW, SectorComboW, BlockComboW, textBoxPasW, true))
            {
                Utils.InvokeAddTexboxTextwithlb(textBoxLog, Properties.Resources.NO_DATA);
                return;
            }

            if (!tryDoAction(_device.SelectCard, Properties.Resources.NO_CARD))
                return;
            if (!tryDoAction(_device.LoginSector, Properties.Resources.LOGIN_FAIL))
                return;
            if (!tryDoAction(_device.WriteBlock, Properties.Resources.CARD_BLOCK_WRITED_FAIL))
                return;

            // Called with the same _mp, whose keyValue is the key used to log in; its return value
            // is ignored.
            _device.WriteKey(_mp);

            Utils.InvokeAddTexboxTextwithlb(textBoxLog, String.Format(Properties.Resources.CARD_BLOCK_WRITED, Encoding.ASCII.GetString(hexstringToByteArray(Encoding.ASCII.GetString(_mp.blockValue)))));
            _device.Beep(_mp);

            // When the person had no cards to choose from, a successful write lets the user finish
            // with Done and disables Cancel.
            if (!Utils.InvokeHasListBoxItems(UserCardsListBox))
            {
                Utils.InvokeSetControlEnabled(DoneButton, true);
                Utils.InvokeSetControlEnabled(CancelButton, false);
            }            
        }

        private void modifyPassword()
        {
            _mp = new MifareParam();
            // Sector and key type come from the change-password group but the block from the write
            // group; the old password is the login key.
            fillParams(KeysComboC, SectorComboC, BlockComboW, textBoxOldPasC, false);

            bool valid = true;
            this.Invoke((Action)(() => {
                // All three passwords must be exactly 12 characters and the two new ones equal;
                // the check runs on the UI thread and its outcome is carried out through valid.
                if (textBoxOldPasC.Text.Length != 12 || textBoxNewPasC.Text.Length != 12 || textBoxNewPas2C.Text.Length != 12)
                {
                    Utils.InvokeAddTexboxTextwithlb(textBoxLog, Properties.Resources.WRONG_PWD1);
                    valid = false;
                    return;
                }
                else if (textBoxNewPasC.Text != textBoxNewPas2C.Text)
                {
                    Utils.InvokeAddTexboxTextwithlb(textBoxLog, Properties.Resources.WRONG_PWD2);
                    valid = false;
                    return;
                }
            }));
            if (!valid)
                return;

            if (!tryDoAction(_device.SelectCard, Properties.Resources.NO_CARD))
                return;
            if (!tryDoAction(_device.LoginSector, Properties.Resources.LOGIN_FAIL))
                return;

            // After logging in with the old key, keyValue is switched to the new one for WriteKey.
            this.Invoke((Action)(() => {
                _mp.keyValue = (textBoxNewPasC.Text.Length == 12) ? textBoxNewPasC.Text : Consts.defaultPwd;
            }));                

            if (!tryDoAction(_device.WriteKey, Properties.Resources.SECTOR_KEY_WRITED_FAIL))
                return;

            _device.Beep(_mp);
            Utils.InvokeAddTexboxTextwithlb(textBoxLog, Properties.Resources.NEW_KEY_WRITED);
        }

        #endregion
    }
}

/*
 * Runs the card-reading dialog. On load it gets the readers from BioSDK.Wrapper, restores the
 * saved settings from CardsRegistry and can start a read right away. A read calls ReadSerial on a
 * worker task. setupData then turns the returned bytes into a hex display and converts them, using
 * the selected interpretation, into _cardData, which GetResult returns. finish writes the settings
 * back and closes with OK only when data exists, and the dialog refuses to close while a read is
 * still pending.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows.Forms;
using PersonExtentions;

namespace ExtentionLib
{
    internal partial class CardsForm : CustomExtDialogForm
    {
        /// <summary>
        /// Non-null only while a read is being awaited; OnClosing checks it to block closing
        /// mid-read.
        /// </summary>
        private Task<Tuple<BioSDK.Wrapper.Errors, byte[]>> _readTask;
        /// <summary>
        /// Starts as AUTO and is replaced on load by the saved device or the first listed reader.
        /// </summary>
        private BioSDK.Wrapper.DEVICE_ID _selectedDeviceId;
        /// <summary>
        /// The converted result; its presence gates the OK button, finish and the result labels.
        /// </summary>
        private ReadCardData _cardData;
        /// <summary>
        /// Raw bytes from the last successful read, kept so a new interpretation can be applied
        /// without reading the card again.
        /// </summary>
        private byte[] _fullCardData;

        internal CardsForm()
        {
            _readTask = null;
            _cardData = null;
            _fullCardData = null;
            _selectedDeviceId = BioSDK.Wrapper.DEVICE_ID.AUTO;

            InitializeComponent();

            // setupData casts SelectedIndex straight to Interpretations, so this item order must
            // match that enum; the first five items are the 3 to 7 byte hex forms.
            interpretationCombo.Items.AddRange(new object[] {
                Properties.Resources.SC_UI_3_BYTES,
                Properties.Resources.SC_UI_4_BYTES,
                Properties.Resources.SC_UI_5_BYTES,
                Properties.Resources.SC_UI_6_BYTES,
                Properties.Resources.SC_UI_7_BYTES,
                Properties.Resources.SC_UI_SDEC_W26,
                Properties.Resources.SC_UI_SDEC_W32,
                Properties.Resources.SC_UI_W26,
                Properties.Resources.SC_UI_W32
            });

            // Default choice before the load handler applies the saved index.
            interpretationCombo.SelectedIndex = 5;
        }

        public override object GetResult()
        {
            return _cardData;
        }

        private void onOkButton(object sender, EventArgs e)
        {
            finish();
        }

        private void onCancelButton(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Does nothing until a read has succeeded, so neither OK nor close-on-success can end the
        /// dialog without a result.
        /// </summary>
        private void finish()
        {
            if (_cardData != null)
            {
                CardsRegistry registry = new CardsRegistry();
                // Stores index plus 3, e.g. index 5 is stored as 8; the load handler subtracts 3
                // to restore it.
                registry.MaxCodeLength = interpretationCombo.SelectedIndex + 3;
                registry.BeginReadOnOpen = beginReadOnOpenCheck.Checked;
                registry.CloseOnSuccess = closeOnSuccessCheck.Checked;
                registry.LastUsedDeviceId = _selectedDeviceId;

                DialogResult = DialogResult.OK;
                Close();
            }
        }

        private async void onMainExtentionFormLoad(object sender, EventArgs e)
        {
            List<Tuple<BioSDK.Wrapper.DEVICE_ID, string>> readers;
            // An SDK error or an empty reader list closes the dialog with Cancel before any
            // setting is loaded.
            BioSDK.Wrapper.Errors error = BioSDK.Wrapper.GetDevices(out readers);

            if (error != BioSDK.Wrapper.Errors.NONE)
            {
                MessageBox.Show(string.Format("Unexpected SDK error ({0})", error));
                
                DialogResult = DialogResult.Cancel;
                Close();

                return;
            }

            if (!(readers.Count > 0))
            {
                MessageBox.Show(Properties.Resources.SC_UI_NO_READERS);

                DialogResult = DialogResult.Cancel;
                Close();

                return;
            }

            CardsRegistry registry = new CardsRegistry();
            // The stored length must be in the range 3 to 11 to map onto the nine items.
            interpretationCombo.SelectedIndex = registry.MaxCodeLength - 3;
            beginReadOnOpenCheck.Checked = registry.BeginReadOnOpen;
            closeOnSuccessCheck.Checked = registry.CloseOnSuccess;
            // Handlers are attached only after the saved values are applied, so restoring them
            // neither reconverts data nor calls finish.
            interpretationCombo.SelectedIndexChanged += onCodeLengthChanged;
            closeOnSuccessCheck.CheckedChanged += onCloseOnSuccessChanged;
            okButton.Visible = !closeOnSuccessCheck.Checked;

            _selectedDeviceId = registry.LastUsedDeviceId;

            readerCombo.SuspendLayout();
            // Selects the first reader whose ID matches the saved one; if none matches, the code
            // below falls back to the first reader and updates _selectedDeviceId.
            for (int i = 0; i < readers.Count; ++i)
            {
                int addedIndex = readerCombo.Items.Add(new ReaderComboItem(readers[i].Item1, readers[i].Item2));

                if (readerCombo.SelectedIndex == -1 &&
                    readers[i].Item1 == _selectedDeviceId) // check registry for selected device
                {
                    readerCombo.SelectedIndex = addedIndex;
                }
            }
            if (readerCombo.SelectedIndex == -1)
            {
                readerCombo.SelectedIndex = 0;
                _selectedDeviceId = (readerCombo.SelectedItem as ReaderComboItem).ID;
            }

            // Subscribed after the initial selection so later user choices update the device used
            // by the next read.
            readerCombo.SelectedIndexChanged += (s, a) => _selectedDeviceId = (readerCombo.SelectedItem as ReaderComboItem).ID;
            // With a single reader there is nothing to choose, so the combo stays disabled.
            readerCombo.Enabled = (readers.Count > 1);
            readerCombo.ResumeLayout();

            if (beginReadOnOpenCheck.Checked)
            {
                await beginRead();
            }
        }

        /// <summary>
        /// Ticking close-on-success after a card was already read finishes at once; otherwise the
        /// OK button is shown only when auto-close is off.
        /// </summary>
        private void onCloseOnSuccessChanged(object sender, EventArgs e)
        {
            if (closeOnSuccessCheck.Checked && _cardData != null)
            {
                finish();

                return;
            }

            okButton.Visible = !closeOnSuccessCheck.Checked;
        }

        /// <summary>
        /// Locks every input while a read runs; the code and result rows appear only when idle and
        /// a result exists.
        /// </summary>
        private void changeState(bool isReading)
        {
            bool isNotReading = !isReading;
            bool isDataRead = (_cardData != null);

            SuspendLayout();

            okButton.Enabled = isNotReading &&  (_cardData != null);
            readCardButton.Enabled = isNotReading;
            cancelButton.Enabled = isNotReading;
            beginReadOnOpenCheck.Enabled = isNotReading;
            closeOnSuccessCheck.Enabled = isNotReading;
            interpretationCombo.Enabled = isNotReading;
            fullCodeLabel.Visible = (isNotReading & isDataRead);
            fullCodeDataLabel.Visible = (isNotReading & isDataRead);
            resultLabel.Visible = (isNotReading & isDataRead);
            resultDataLabel.Visible = (isNotReading & isDataRead);

            ResumeLayout();
        }

        private void setupData()
        {
            Interpretations interpretation = (Interpretations)interpretationCombo.SelectedIndex;
            string format;
            UInt64 number = 0;
            // Packs the bytes big-endian into one 64-bit number, e.g. {0x01, 0x2A, 0xFF} gives
            // 0x012AFF, formatted with "X6" as "012AFF"; beyond 8 bytes the earliest bytes are
            // shifted out.
            for (int i = 0; i < _fullCardData.Length; ++i)
            {
                number <<= 8;
                number |= (UInt64)(_fullCardData[i]);
            }
            format = number.ToString(string.Format("X{0}", _fullCardData.Length * 2));
            fullCodeDataLabel.Text = format;

            CardDataInterpretation dataInterpretation;

            switch (interpretation)
            {
                case Interpretations.W26:
                    dataInterpretation = new WiegandInterpretation(WiegandInterpretation.WiegandTypes.W26);
                    break;
                case Interpretations.W32:
                    dataInterpretation = new WiegandInterpretation(WiegandInterpretation.WiegandTypes.W32);
                    break;
                case Interpretations.SDEC_W26:
                    dataInterpretation = new WiegandInterpretation(WiegandInterpretation.WiegandTypes.W26S);
                    break;
                case Interpretations.SDEC_W32:
                    dataInterpretation = new WiegandInterpretation(WiegandInterpretation.WiegandTypes.W32S);
                    break;
                case Interpretations.HEX_3_BYTES:
                case Interpretations.HEX_4_BYTES:
                case Interpretations.HEX_5_BYTES:
                case Interpretations.HEX_6_BYTES:
                case Interpretations.HEX_7_BYTES:
                    // The byte count is the selected index plus 3, matching the combo items for 3
                    // to 7 bytes.
                    dataInterpretation = new HEXInterpretation((int)interpretation + 3);
                    break;
                default:
                    throw new InvalidOperationException("Unexpected card tye formatter");
            }

            // This value is what GetResult hands back and what makes finish proceed.
            _cardData = dataInterpretation.Convert(_fullCardData);
            fullCodeDataLabel.Text = number.ToString(string.Format("X{0}", _fullCardData.Length * 2));
            resultDataLabel.Text = _cardData.CardCode;
        }

        /// <summary>
        /// Clears the previous result first, so OK is disabled and the result rows are hidden
        /// during the new read.
        /// </summary>
        private async Task beginRead()
        {
            _fullCardData = null;
            _cardData = null;
            infoLabel.Text = Properties.Resources.SC_INFO_BRING;
            processPicture.Image = Properties.Resources.FOH02_gif;
            processPicture.Visible = true;
            changeState(true);

            // Runs the blocking SDK read off the UI thread so the form stays responsive while the
            // animation shows.
            _readTask = Task.Run(() => BioSDK.Wrapper.ReadSerial(_selectedDeviceId));

            SuspendLayout();

            Tuple<BioSDK.Wrapper.Errors, byte[]> result = await _readTask;
            _readTask = null;

            // On failure the error name is shown and the dialog stays open so the user can retry.
            if (result.Item1 != BioSDK.Wrapper.Errors.NONE)
            {
                processPicture.Image = Properties.Resources.remove_picture;
                infoLabel.Text = result.Item1.ToString();
                changeState(false);

                return;
            }
            _fullCardData = result.Item2;

            setupData();
            // By now _readTask is null, so OnClosing lets finish close the dialog.
            if (closeOnSuccessCheck.Checked)
            {
                finish();

                return;
            }
            processPicture.Image = Properties.Resources.card_image;
            infoLabel.Text = Properties.Resources.SC_INFO_SUCCESS;
            fullCodeLabel.Visible = true;
            fullCodeDataLabel.Visible = true;
            resultLabel.Visible = true;
            resultDataLabel.Visible = true;
            changeState(false);
        }

        private async void onReadCardButton(object sender, EventArgs e)
        {
            await beginRead();
        }

        /// <summary>
        /// Cancel, OK and the window close box are all refused while the read task is still
        /// running.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            if (_readTask != null && !_readTask.IsCompleted)
            {
                e.Cancel = true;

                return;
            }

            base.OnClosing(e);
        }

        /// <summary>
        /// Reconverts the stored bytes when the interpretation changes; before any successful read
        /// there is nothing to redo.
        /// </summary>
        private void onCodeLengthChanged(object sender, EventArgs e)
        {
            if (_fullCardData != null)
            {
                setupData();

                return;
            }
        }
    }
}

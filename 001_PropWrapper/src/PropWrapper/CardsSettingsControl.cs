/*
 * A WinForms control for editing a CardsSettings object: the card type, the minimum and maximum
 * card counts, and the facility and code field options, which are handed to two FieldOptionControl
 * children. SetData decodes the message's "cards_settings" parameter into that object, normalizes
 * it and shows it in the combos. From then on, the selection handlers write each user choice
 * straight into the same object. GetDataBSTRString serializes the object back into a new message.
 * The _preventGUIChanges flag keeps the handlers from reacting while the code sets combo
 * selections itself.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

using SharpUtils;
using QuadeDor.StorageObjects;

using SerializationHelper = ITV.Serialization.XmlStringSerializer<QuadeDor.StorageObjects.CardsSettings>;



namespace PropWrapper
{
	internal class CardsSettingsControl : MsgWrapperExtensionControl
	{
		/// <summary>
		/// Window message that asks a window to draw its client area into a supplied device
		/// context; WndProc watches for it.
		/// </summary>
		private const int WM_PRINTCLIENT = 0x0318;

		/// <summary>
		/// True while code sets combo selections, so the SelectedIndexChanged handlers return at
		/// once instead of treating those changes as user edits.
		/// </summary>
		private bool _preventGUIChanges = false;
		/// <summary>
		/// The single settings instance shared by the handlers, SetData, GetDataBSTRString and both
		/// field option controls; SetData replaces it.
		/// </summary>
		private CardsSettings _cardsSettings = null;



		public CardsSettingsControl()
		{
			InitializeComponent();

			BackColor = ColorScheme.Get().MainBackColor;
			ForeColor = ColorScheme.Get().MainForeColor;

			// card type
			cardsFormatCombo.Items.Add(new EnumComboItem<CardTypes>(CardTypes.Undefined, Properties.Resources.CardType0));
			cardsFormatCombo.Items.Add(new EnumComboItem<CardTypes>(CardTypes.Wiegand26, Properties.Resources.CardType1));
			cardsFormatCombo.Items.Add(new EnumComboItem<CardTypes>(CardTypes.Wiegand32, Properties.Resources.CardType2));
			cardsFormatCombo.Items.Add(new EnumComboItem<CardTypes>(CardTypes.Wiegand26CardOnly, Properties.Resources.CardType3));
			cardsFormatCombo.Items.Add(new EnumComboItem<CardTypes>(CardTypes.Wiegand32CardOnly, Properties.Resources.CardType4));
			cardsFormatCombo.Items.Add(new EnumComboItem<CardTypes>(CardTypes.TouchMemory, Properties.Resources.CardType5));
			cardsFormatCombo.Items.Add(new EnumComboItem<CardTypes>(CardTypes.Hikvision, Properties.Resources.CardType127));
			cardsFormatCombo.Items.Add(new EnumComboItem<CardTypes>(CardTypes.Custom, Properties.Resources.CardType255));

			// cards count
			foreach(ComboBox item in new ComboBox[]{ limitsMinCombo, limitsMaxCombo })
			{
				// Both limit combos get the same items. The limit handlers compare enum values
				// (for example newMin > currentMax), not positions in the list.
				item.Items.Add(new EnumComboItem<CardCounts>(CardCounts.Unlimited,  Properties.Resources.CardsCount0)  );
				item.Items.Add(new EnumComboItem<CardCounts>(CardCounts.One,        Properties.Resources.CardsCount1)  );
				item.Items.Add(new EnumComboItem<CardCounts>(CardCounts.Two,        Properties.Resources.CardsCount2)  );
				item.Items.Add(new EnumComboItem<CardCounts>(CardCounts.Three,      Properties.Resources.CardsCount3)  );
				item.Items.Add(new EnumComboItem<CardCounts>(CardCounts.Four,       Properties.Resources.CardsCount4)  );
				item.Items.Add(new EnumComboItem<CardCounts>(CardCounts.Five,       Properties.Resources.CardsCount5)  );
				item.Items.Add(new EnumComboItem<CardCounts>(CardCounts.Six,        Properties.Resources.CardsCount6)  );
				item.Items.Add(new EnumComboItem<CardCounts>(CardCounts.Seven,      Properties.Resources.CardsCount7)  );
				item.Items.Add(new EnumComboItem<CardCounts>(CardCounts.Eight,      Properties.Resources.CardsCount8)  );
				item.Items.Add(new EnumComboItem<CardCounts>(CardCounts.Nine,       Properties.Resources.CardsCount9)  );
				item.Items.Add(new EnumComboItem<CardCounts>(CardCounts.Ten,        Properties.Resources.CardsCount10) );
				item.Items.Add(new EnumComboItem<CardCounts>(CardCounts.Deprecated, Properties.Resources.CardsCount255));
			}
		}

		private void onCardsFormatChanged(object sender, EventArgs e)
		{
			// Ignored while SetData fills the combos; otherwise it stores the new type and passes
			// it to both field option controls.
			if(_preventGUIChanges) return;

			EnumComboItem<CardTypes> item = cardsFormatCombo.SelectedItem as EnumComboItem<CardTypes>;
			if(item != null)
			{
				_cardsSettings.CardType = item.Value;
				facilityOption.ProcessCardFormatChanged(item.Value);
				codeOption.ProcessCardFormatChanged(item.Value);
			}
		}



		internal override void SetData(ITV.Misc.Msg message)
		{
			string sDataBase64 = message.GetParam("cards_settings");

			// The parameter holds base64 of XML text in the default code page, which reverses the
			// encoding in GetDataBSTRString. Convert.FromBase64String throws on text that isn't
			// valid base64.
			_cardsSettings = new SerializationHelper(Encoding.Default.GetString(Convert.FromBase64String(sDataBase64))).Deserialize();
			// A null result gets default settings. If only one limit is Deprecated, both become
			// Deprecated: Min=Two with Max=Deprecated becomes Deprecated/Deprecated, so no mixed
			// state reaches the combos.
			if(_cardsSettings == null)
				_cardsSettings = new CardsSettings();
			else if(_cardsSettings.MinAmount != _cardsSettings.MaxAmount && (_cardsSettings.MinAmount == CardCounts.Deprecated || _cardsSettings.MaxAmount == CardCounts.Deprecated))
			{
				_cardsSettings.MinAmount = CardCounts.Deprecated;
				_cardsSettings.MaxAmount = CardCounts.Deprecated;
			}

			// Keeps the three selections below from running the handlers, which would rewrite the
			// limits or repeat the format propagation.
			_preventGUIChanges = true;

			// card type & limits
			PropUtils.SetItemInEnumCombo(cardsFormatCombo, _cardsSettings.CardType);
			PropUtils.SetItemInEnumCombo(limitsMinCombo, _cardsSettings.MinAmount);
			PropUtils.SetItemInEnumCombo(limitsMaxCombo, _cardsSettings.MaxAmount);
			// Min is locked whenever max is Deprecated, matching the handlers, which move min to
			// Deprecated along with max.
			limitsMinCombo.Enabled = (_cardsSettings.MaxAmount != CardCounts.Deprecated);

			_preventGUIChanges = false;

			// card block data
			facilityOption.Setup(_cardsSettings, CardFields.Facility);
			// Runs after the guard is cleared; both controls get the same instance that the
			// handlers modify.
			codeOption.Setup(_cardsSettings, CardFields.Code);

		}

		internal override Int32 GetDataBSTRString()
		{
			ITV.Misc.Msg data = new ITV.Misc.Msg("");
			data.SetParam("cards_settings", Convert.ToBase64String(Encoding.Default.GetBytes(SerializationHelper.ToXML(_cardsSettings))));
			// The BSTR is allocated in unmanaged memory and its pointer is returned as an Int32;
			// this method does not free it.
			return Marshal.StringToBSTR(data.ToString()).ToInt32();
		}

		protected override void WndProc(ref Message m)
		{
			base.WndProc(ref m);
			// After a print-client request, a task waits 500 ms and then invalidates this control
			// and its children so they repaint.
			if(m.Msg == WM_PRINTCLIENT)
				new Task(() => { Thread.Sleep(500); Invalidate(true); }).Start();
		}

		private void onLimitsMinComboChanged(object sender, EventArgs e)
		{
			if(_preventGUIChanges) return;

			// Keeps min ≤ max. With max=Three, picking min Five raises max to Five. With max
			// Unlimited, max stays as it is. Picking Deprecated while max isn't forces max to
			// Deprecated and locks the min combo.
			var newMin = (limitsMinCombo.SelectedItem as EnumComboItem<CardCounts>).Value;
			var currentMax = (limitsMaxCombo.SelectedItem as EnumComboItem<CardCounts>).Value;
			var newMax = currentMax;

			// if any of then deprecated
			if(newMin == CardCounts.Deprecated)
			{
				if(currentMax != CardCounts.Deprecated)
				{
					newMax = CardCounts.Deprecated;
					limitsMinCombo.Enabled = false;
				}
			}
			// or newMin > currentMax
			else if(currentMax != CardCounts.Unlimited && newMin > currentMax)
			{
				newMax = newMin;
			}

			// Keeps the programmatic max selection from running onLimitsMaxComboChanged.
			_preventGUIChanges = true;
			if(newMax != currentMax)
			{
				PropUtils.SetItemInEnumCombo(limitsMaxCombo, newMax);
				_cardsSettings.MaxAmount = newMax;
			}
			_cardsSettings.MinAmount = newMin;
			_preventGUIChanges = false;
		}

		private void onLimitsMaxComboChanged(object sender, EventArgs e)
		{
			if(_preventGUIChanges) return;

			var currentMin = (limitsMinCombo.SelectedItem as EnumComboItem<CardCounts>).Value;
			// Picking max Three with min Five lowers min to Three. If min was Deprecated, any real
			// max resets min to Unlimited. Picking Deprecated pulls min to Deprecated and locks
			// its combo.
			var newMax = (limitsMaxCombo.SelectedItem as EnumComboItem<CardCounts>).Value;
			var newMin = currentMin;

			// if any of then deprecated
			if(newMax == CardCounts.Deprecated)
			{
				if(currentMin != CardCounts.Deprecated)
				{
					newMin = CardCounts.Deprecated;
					limitsMinCombo.Enabled = false;
				}
			}
			// or currentMin is deprecated, or newMax != Unlimited (0) && newMax < currentMin.
			else if(currentMin == CardCounts.Deprecated || (newMax != CardCounts.Unlimited && newMax < currentMin))
			{
				newMin = (currentMin == CardCounts.Deprecated ? CardCounts.Unlimited : newMax);
			}

			// Unlocks the min combo whenever min leaves Deprecated, undoing the lock set when both
			// were Deprecated.
			if(newMin != CardCounts.Deprecated)
				limitsMinCombo.Enabled = true;

			_preventGUIChanges = true;
			if(newMin != currentMin)
			{
				PropUtils.SetItemInEnumCombo(limitsMinCombo, newMin);
				_cardsSettings.MinAmount = newMin;
			}
			_cardsSettings.MaxAmount = newMax;
			_preventGUIChanges = false;
		}



		protected override void Dispose(bool disposing)
		{
			if(disposing && (components != null))
			{
				components.Dispose();
			}

			base.Dispose(disposing);
		}

		#region Component Designer generated code

		private System.ComponentModel.IContainer components = null;

		private System.Windows.Forms.ColorizedGroupBox formatGroupBox;
		private System.Windows.Forms.ComboBox cardsFormatCombo;
		private System.Windows.Forms.Label cardsFormatLabel;
		private System.Windows.Forms.ColorizedGroupBox limitsGroupBox;
		private System.Windows.Forms.Label limitsMaxLabel;
		private System.Windows.Forms.ComboBox limitsMaxCombo;
		private System.Windows.Forms.Label limitsMinLabel;
		private System.Windows.Forms.ComboBox limitsMinCombo;
		private FieldOptionControl facilityOption;
		private FieldOptionControl codeOption;
		private System.Windows.Forms.TableLayoutPanel mainLayout;

		/// <summary>
		/// Designer layout: the three-column table centres a 340-pixel column holding the limits
		/// box above the format box, and the percent rows and columns take up any extra space.
		/// </summary>
		private void InitializeComponent()
		{
			this.formatGroupBox = new System.Windows.Forms.ColorizedGroupBox();
			this.cardsFormatCombo = new System.Windows.Forms.ComboBox();
			this.cardsFormatLabel = new System.Windows.Forms.Label();
			this.limitsGroupBox = new System.Windows.Forms.ColorizedGroupBox();
			this.limitsMaxLabel = new System.Windows.Forms.Label();
			this.limitsMaxCombo = new System.Windows.Forms.ComboBox();
			this.limitsMinLabel = new System.Windows.Forms.Label();
			this.limitsMinCombo = new System.Windows.Forms.ComboBox();
			this.facilityOption = new FieldOptionControl();
			this.codeOption = new FieldOptionControl();
			this.mainLayout = new System.Windows.Forms.TableLayoutPanel();
			this.formatGroupBox.SuspendLayout();
			this.limitsGroupBox.SuspendLayout();
			this.mainLayout.SuspendLayout();
			this.SuspendLayout();
			// 
			// formatGroupBox
			// 
			this.formatGroupBox.Controls.Add(this.cardsFormatCombo);
			this.formatGroupBox.Controls.Add(this.cardsFormatLabel);
			this.formatGroupBox.Controls.Add(this.facilityOption);
			this.formatGroupBox.Controls.Add(this.codeOption);
			this.formatGroupBox.Location = new System.Drawing.Point(65, 129);
			this.formatGroupBox.Name = "formatGroupBox";
			this.formatGroupBox.Size = new System.Drawing.Size(334, 241);
			this.formatGroupBox.TabIndex = 0;
			this.formatGroupBox.TabStop = false;
			this.formatGroupBox.Text = Properties.Resources.CardUIFormatting;
			// 
			// cardsFormatCombo
			// 
			this.cardsFormatCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cardsFormatCombo.FormattingEnabled = true;
			this.cardsFormatCombo.Location = new System.Drawing.Point(128, 16);
			this.cardsFormatCombo.Name = "cardsFormatCombo";
			this.cardsFormatCombo.Size = new System.Drawing.Size(192, 21);
			this.cardsFormatCombo.TabIndex = 4;
			this.cardsFormatCombo.SelectedIndexChanged += new System.EventHandler(this.onCardsFormatChanged);
			// 
			// cardsFormatLabel
			// 
			this.cardsFormatLabel.Location = new System.Drawing.Point(6, 16);
			this.cardsFormatLabel.Name = "cardsFormatLabel";
			this.cardsFormatLabel.Size = new System.Drawing.Size(122, 21);
			this.cardsFormatLabel.TabIndex = 3;
			this.cardsFormatLabel.Text = Properties.Resources.CardUICommonFormat;
			this.cardsFormatLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// facilityOption
			// 
			this.facilityOption.Location = new System.Drawing.Point(2, 40);
			this.facilityOption.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.facilityOption.Name = "facilityOption";
			this.facilityOption.Size = new System.Drawing.Size(330, 96);
			this.facilityOption.TabIndex = 5;
			// 
			// codeOption
			// 
			this.codeOption.Location = new System.Drawing.Point(2, 141);
			this.codeOption.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.codeOption.Name = "codeOption";
			this.codeOption.Size = new System.Drawing.Size(330, 96);
			this.codeOption.TabIndex = 6;
			// 
			// limitsGroupBox
			// 
			this.limitsGroupBox.Controls.Add(this.limitsMaxLabel);
			this.limitsGroupBox.Controls.Add(this.limitsMaxCombo);
			this.limitsGroupBox.Controls.Add(this.limitsMinLabel);
			this.limitsGroupBox.Controls.Add(this.limitsMinCombo);
			this.limitsGroupBox.Location = new System.Drawing.Point(65, 52);
			this.limitsGroupBox.Name = "limitsGroupBox";
			this.limitsGroupBox.Size = new System.Drawing.Size(334, 71);
			this.limitsGroupBox.TabIndex = 1;
			this.limitsGroupBox.TabStop = false;
			this.limitsGroupBox.Text = Properties.Resources.CardUILimit;
			// 
			// limitsMaxLabel
			// 
			this.limitsMaxLabel.Location = new System.Drawing.Point(6, 41);
			this.limitsMaxLabel.Name = "limitsMaxLabel";
			this.limitsMaxLabel.Size = new System.Drawing.Size(122, 21);
			this.limitsMaxLabel.TabIndex = 5;
			this.limitsMaxLabel.Text = Properties.Resources.CardUILimitMax;
			this.limitsMaxLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// limitsMaxCombo
			// 
			this.limitsMaxCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.limitsMaxCombo.FormattingEnabled = true;
			this.limitsMaxCombo.Location = new System.Drawing.Point(128, 41);
			this.limitsMaxCombo.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.limitsMaxCombo.Name = "limitsMaxCombo";
			this.limitsMaxCombo.Size = new System.Drawing.Size(192, 21);
			this.limitsMaxCombo.TabIndex = 6;
			this.limitsMaxCombo.SelectedIndexChanged += new System.EventHandler(this.onLimitsMaxComboChanged);
			// 
			// limitsMinLabel
			// 
			this.limitsMinLabel.Location = new System.Drawing.Point(6, 16);
			this.limitsMinLabel.Name = "limitsMinLabel";
			this.limitsMinLabel.Size = new System.Drawing.Size(122, 21);
			this.limitsMinLabel.TabIndex = 3;
			this.limitsMinLabel.Text = Properties.Resources.CardUILimitMin;
			this.limitsMinLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// limitsMinCombo
			// 
			this.limitsMinCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.limitsMinCombo.FormattingEnabled = true;
			this.limitsMinCombo.Location = new System.Drawing.Point(128, 16);
			this.limitsMinCombo.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.limitsMinCombo.Name = "limitsMinCombo";
			this.limitsMinCombo.Size = new System.Drawing.Size(192, 21);
			this.limitsMinCombo.TabIndex = 4;
			this.limitsMinCombo.SelectedIndexChanged += new System.EventHandler(this.onLimitsMinComboChanged);
			// 
			// mainLayout
			// 
			this.mainLayout.ColumnCount = 3;
			this.mainLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.mainLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 340F));
			this.mainLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.mainLayout.Controls.Add(this.limitsGroupBox, 1, 1);
			this.mainLayout.Controls.Add(this.formatGroupBox, 1, 2);
			this.mainLayout.Dock = System.Windows.Forms.DockStyle.Fill;
			this.mainLayout.Location = new System.Drawing.Point(0, 0);
			this.mainLayout.Name = "mainLayout";
			this.mainLayout.RowCount = 4;
			this.mainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.mainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 77F));
			this.mainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 247F));
			this.mainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.mainLayout.Size = new System.Drawing.Size(465, 423);
			this.mainLayout.TabIndex = 2;
			// 
			// CardsSettingsControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.Controls.Add(this.mainLayout);
			this.DoubleBuffered = true;
			this.Name = "CardsSettingsControl";
			this.Size = new System.Drawing.Size(465, 423);
			this.formatGroupBox.ResumeLayout(false);
			this.limitsGroupBox.ResumeLayout(false);
			this.mainLayout.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion

	}
}

/*
 * A WinForms user control that edits verification settings carried in a `Msg`. `SetData` copies
 * message parameters into combo boxes, spinners, check boxes and a time picker.
 * `GetDataBSTRString` reads those controls back into a new `Msg` and returns its text as a BSTR
 * pointer. The constructor builds the controls, then `postInitialization` fills the lists,
 * tooltips and mask-check tags and subscribes six combos to one handler. `_preventUIEvents` mutes
 * that handler while values are loaded. `someChanged` then picks tooltips and shows or hides
 * layout rows from the selected indices.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Linq;
using System.Globalization;
using ITV.Misc;
using PropWrapper.vas_prop_wrapper.Properties;

namespace PropWrapper
{
	/// <summary>Verificator extension</summary>
	class VerificatorControl: SharpUtils.MsgWrapperExtensionControl
	{
		
		/* ---------------------------------------------------------------------------------------------*/
		#region -- Types --
		
		[Flags]
		private enum MaskOptions
		{
			/// <summary>
			/// Each member is a single distinct bit, so the checked boxes' tags can be combined by
			/// summing and tested with `HasFlag`.
			/// </summary>
			UNKNOWN_EVASION = 1,
			NORMAL = 2,
			MASK = 4,
			BLACK_GLASSES = 8,
			OCCLUSION = 16,
			FULL_FACE_MASK = 32,
			OTHER_MASK = 64,
			MASK_NOT_IN_PLACE = 128
		}
		
		#endregion
		
		/* ---------------------------------------------------------------------------------------------*/
		#region -- UI Event Handlers --
		
		/// <summary>Начальная настройка компонент</summary>
		private void postInitialization()
		{
			// Colours come from the shared colour scheme rather than the designer defaults.
			BackColor = SharpUtils.ColorScheme.Get().MainBackColor;
			ForeColor = SharpUtils.ColorScheme.Get().MainForeColor;
			
			_toolTip = new ToolTip();
			// Setting `AutomaticDelay` to 3000 also resets the other delays: initial 3000 ms,
			// reshow 600 ms and auto-pop 30000 ms. The order of these two lines therefore decides
			// the final auto-pop time.
			_toolTip.AutoPopDelay = 10000;
			_toolTip.AutomaticDelay = 3000;
			
			_toolTip.SetToolTip(controlModeLabel, Resources.VERIFY_TOOLTIP);
			_toolTip.SetToolTip(workModeLabel, Resources.WORK_TOOLTIP);
			_toolTip.SetToolTip(timeOutLabel, Resources.VF_TIMEOUT_TOOLTIP);
			_toolTip.SetToolTip(timeOutSpin, Resources.VF_TIMEOUT_TOOLTIP);
			_toolTip.SetToolTip(beginModeLabel, Resources.TIME_BEGIN_TOOLTIP);
			_toolTip.SetToolTip(expireModeLabel, Resources.TIME_EXPIRE_TOOLTIP);
			_toolTip.SetToolTip(livenessCheck, Resources.GUI_CHECK_LIVENESS_TOOLTIP);
			_toolTip.SetToolTip(apbTimeoutPicker, Resources.APB_TIMEOUT_TOOLTIP);
			
			// Заполняем варианты
			controlModeCombo.Items.Add(Resources.VFTYPE_0);
			// Item order is the stored code, because `SelectedIndex` is written straight into the
			// message and read back from it. Inserting or reordering items changes what saved
			// values mean.
			controlModeCombo.Items.Add(Resources.VFTYPE_1);
			controlModeCombo.Items.Add(Resources.VFTYPE_2);
			controlModeCombo.Items.Add(Resources.VFTYPE_3);
			
			workModeCombo.Items.Add(Resources.RTYPE_0);
			workModeCombo.Items.Add(Resources.RTYPE_1);
			
			beginModeCombo.Items.Add(Resources.DT_CHECK_0);
			beginModeCombo.Items.Add(Resources.DT_CHECK_1);
			beginModeCombo.Items.Add(Resources.DT_CHECK_2);
			
			// Begin and expire checks share the same three choices, so their indices use one
			// encoding.
			expireModeCombo.Items.Add(Resources.DT_CHECK_0);
			expireModeCombo.Items.Add(Resources.DT_CHECK_1);
			expireModeCombo.Items.Add(Resources.DT_CHECK_2);
			
			tempModeCombo.Items.Add(Resources.TEMP_CHECK_0);
			tempModeCombo.Items.Add(Resources.TEMP_CHECK_1);
			tempModeCombo.Items.Add(Resources.TEMP_CHECK_2);
			
			apbModeCombo.Items.Add(Resources.APB_TYPE0);
			apbModeCombo.Items.Add(Resources.APB_TYPE1);
			apbModeCombo.Items.Add(Resources.APB_TYPE2);
			apbModeCombo.Items.Add(Resources.APB_TYPE3);
			
			// Image order must match the tab pages' `ImageIndex` values 0, 1 and 2 set in
			// `InitializeComponent`.
			tabImageList.Images.Add(Resources.rights);
			tabImageList.Images.Add(Resources.mask);
			tabImageList.Images.Add(Resources.temperature);
			
			// These tags carry the flag bit for each box; `SetData` and `GetDataBSTRString` read
			// them through `maskChecks`.
			evasionUnknownCheck.Tag =	MaskOptions.UNKNOWN_EVASION;
			evasionNormalCheck.Tag =	MaskOptions.NORMAL;
			evasionMaskCheck.Tag =		MaskOptions.MASK;
			evasionBlackGlassesCheck.Tag = MaskOptions.BLACK_GLASSES;
			evasionFullMaskCheck.Tag = MaskOptions.FULL_FACE_MASK;
			evasionOtherMaskCheck.Tag = MaskOptions.OTHER_MASK;
			evasionNotInPlaceCheck.Tag = MaskOptions.MASK_NOT_IN_PLACE;
			
			// Subscribing only after the items are added means filling the lists raises no handler
			// calls.
			_subscribeCombos.ForEach(c => c.SelectedIndexChanged += onSomeControlChanged);
		}
		
		/// <summary>Обработчик изменения значения в комбобоксах</summary>
		private void onSomeControlChanged(object sender, EventArgs e)
		{
			// While the flag is set, selection changes made by code do not rebuild tooltips and
			// rows one by one.
			if (!_preventUIEvents)
				someChanged();
		}
		
		#endregion
		
		/* ---------------------------------------------------------------------------------------------*/
		#region -- Public --
		
		/// <summary>Заполняет нужные элементы управления, исходя из данных сообщения</summary>
		internal override void SetData(Msg message)
		{
			// Muting the handler here means the many `SelectedIndex` assignments below trigger a
			// single `someChanged` call at the end instead of one per combo.
			_preventUIEvents = true;
			// `SelectedIndex` throws `ArgumentOutOfRangeException` for values below -1 or at or
			// above the item count, so the message must hold valid indices.
			controlModeCombo.SelectedIndex = message.GetParamAsInt32(Params.RTYPE);
			apbModeCombo.SelectedIndex = message.GetParamAsInt32(Params.CHECK_APB);
			beginModeCombo.SelectedIndex = message.GetParamAsInt32(Params.CHECK_BEGIN);
			expireModeCombo.SelectedIndex = message.GetParamAsInt32(Params.CHECK_EXPIRE);
			workModeCombo.SelectedIndex = message.GetParamAsInt32(Params.VTYPE);
			// The timeout is clamped into the spinner range of 2 to 240. For example, 300 becomes
			// 240 and 0 becomes 2.
			timeOutSpin.Value = Math.Max(timeOutSpin.Minimum, Math.Min(message.GetParamAsInt32(Params.R_TIMEOUT), timeOutSpin.Maximum));
			tempModeCombo.SelectedIndex = message.GetParamAsInt32(Params.CHECK_TEMP);
			// Temperatures are not clamped, and `NumericUpDown.Value` throws outside its Minimum
			// to Maximum range of 0 to 45.0.
			tempMinSpin.Value = (decimal)message.GetParamAsDouble(Params.CHECK_TEMP_MIN);
			tempMaxSpin.Value = (decimal)message.GetParamAsDouble(Params.CHECK_TEMP_MAX);
			// Only an exact value of 1 checks the box; any other number leaves it clear.
			livenessCheck.Checked = message.GetParamAsInt32(Params.CHECK_LIVENESS) == 1;
			// The APB timeout in seconds becomes a time of day on today's date, clamped like the
			// picker's limits. For example, 90 shows as 00:01:30.
			apbTimeoutPicker.Value = DateTime.Now.Date.AddSeconds(Math.Max(PropUtils.MIN_APB_TIMEOUT, Math.Min(message.GetParamAsInt32(Params.APB_TIMEOUT), PropUtils.MAX_APB_TIMEOUT)));
			
			// Each box is checked when its tag bit is present. For example, a value of 6 checks
			// NORMAL and MASK and clears the rest.
			var maskOptions = (MaskOptions)message.GetParamAsInt32(Params.CHECK_MASK);
			// `ToList` is needed because `ForEach` exists on `List`, not on `IEnumerable`.
			maskChecks.ToList().ForEach(cb => cb.Checked = maskOptions.HasFlag((MaskOptions)cb.Tag));
			
			// Called explicitly because the handler is still muted at this point.
			someChanged();
			_preventUIEvents = false;
		}
		
		/// <summary>Возвращает данные, хранящиеся в контроле, для записи обратно в Extension</summary>
		internal override int GetDataBSTRString()
		{
			// A fresh message receives only the parameters written below.
			var aMsg = new Msg("", "", "");
			
			aMsg.SetParamInt(Params.RTYPE, controlModeCombo.SelectedIndex);
			aMsg.SetParamInt(Params.CHECK_APB, apbModeCombo.SelectedIndex);
			aMsg.SetParamInt(Params.CHECK_BEGIN, beginModeCombo.SelectedIndex);
			aMsg.SetParamInt(Params.CHECK_EXPIRE, expireModeCombo.SelectedIndex);
			aMsg.SetParamInt(Params.VTYPE, workModeCombo.SelectedIndex);
			aMsg.SetParamInt(Params.R_TIMEOUT, (Int32)timeOutSpin.Value);
			aMsg.SetParamInt(Params.CHECK_TEMP, tempModeCombo.SelectedIndex);
			// Invariant culture keeps a '.' decimal separator whatever the UI locale, e.g. "36.6".
			aMsg.SetParam(Params.CHECK_TEMP_MIN, tempMinSpin.Value.ToString("G", CultureInfo.InvariantCulture));
			aMsg.SetParam(Params.CHECK_TEMP_MAX, tempMaxSpin.Value.ToString("G", CultureInfo.InvariantCulture));
			// Because every tag is a distinct single bit, the sum equals a bitwise OR. For
			// example, MASK plus BLACK_GLASSES gives 12.
			aMsg.SetParamInt(Params.CHECK_MASK, maskChecks.Where(cb => cb.Checked).Select(cb => (int)cb.Tag).Sum());
			aMsg.SetParamInt(Params.CHECK_LIVENESS, livenessCheck.Checked ? 1 : 0);
			// Only the time of day is kept, so 00:01:30 is stored as 90 and the picker's date part
			// is ignored.
			aMsg.SetParamInt(Params.APB_TIMEOUT, (Int32)apbTimeoutPicker.Value.TimeOfDay.TotalSeconds);
			
			controlModeCombo.Focus();
			
			// `StringToBSTR` allocates unmanaged memory, and the caller receives that buffer and
			// is responsible for freeing it with `FreeBSTR`.
			return (int)Marshal.StringToBSTR(aMsg.ToString());
		}
		
		#endregion
		
		/* ---------------------------------------------------------------------------------------------*/
		#region -- Private --
		
		/// <summary>Обновляет UI</summary>
		private void someChanged()
		{
			var rightsMode = false;
			var tempRangeMode = false;
			// In the first three switches, an unexpected index such as -1 returns early. Those
			// later tooltips and the row-visibility update are then skipped.
			switch (workModeCombo.SelectedIndex)
			{
				case 0:
				{
					_toolTip.SetToolTip(workModeCombo, Resources.WORK_RECOG_ONLY_TOOLTIP);
					break;
				}
				case 1:
				{
					_toolTip.SetToolTip(workModeCombo, Resources.WORK_RGIHTS_TOOLTIP);
					rightsMode = true;
					
					// Date-combo tooltips are refreshed only in work mode 1, where those rows are
					// visible.
					PropUtils.SetupTooltipsForDatesCombo(_toolTip, beginModeCombo);
					PropUtils.SetupTooltipsForDatesCombo(_toolTip, expireModeCombo);
					break;
				}
				default:
				{
					return;
				}
			}
			switch (tempModeCombo.SelectedIndex)
			{
				case 0:	_toolTip.SetToolTip(tempModeCombo, Resources.TEMP_CHECK_SKIP_TOOLTIP); break;
				case 1:	_toolTip.SetToolTip(tempModeCombo, Resources.TEMP_CHECK_TRSH_TOOLTIP); break;
				case 2:
				{
					_toolTip.SetToolTip(tempModeCombo, Resources.TEMP_CHECK_RANGE_TOOLTIP);
					tempRangeMode = true;
					break;
				}
				default:
				{
					return;
				}
			}
			switch (controlModeCombo.SelectedIndex)
			{
				case 0:
				{
					_toolTip.SetToolTip(controlModeCombo, Resources.VF_SERVER_TOOLTIP);
					break;
				}
				case 1:
				{
					_toolTip.SetToolTip(controlModeCombo, Resources.VF_REDIRECT_ALWAYS_TOOLTIP);
					break;
				}
				case 2:
				{
					_toolTip.SetToolTip(controlModeCombo, Resources.VF_REDIRECT_DECLINE_TOOLTIP);
					break;
				}
				case 3:
				{
					_toolTip.SetToolTip(controlModeCombo, Resources.VF_REDIRECT_SUCCESS_TOOLTIP);
					break;
				}
				default:
				{
					return;
				}
			}

			// Unlike the switches above, any index other than 1 to 3, including -1, falls back to
			// the type 0 tooltip without returning.
			switch (apbModeCombo.SelectedIndex)
			{
				case 1:		_toolTip.SetToolTip(apbModeCombo, Resources.APB_TYPE1_TOOLTIP); break;
				case 2:		_toolTip.SetToolTip(apbModeCombo, Resources.APB_TYPE2_TOOLTIP); break;
				case 3:		_toolTip.SetToolTip(apbModeCombo, Resources.APB_TYPE3_TOOLTIP); break;
				default:	_toolTip.SetToolTip(apbModeCombo, Resources.APB_TYPE0_TOOLTIP); break;
			}

			// Suspending both layouts applies all row changes in one layout pass.
			rightsLayout.SuspendLayout();
			temperatureLayout.SuspendLayout();
			rightsLayout.SetRowVisibilityByControl(apbModeCombo, rightsMode);
			rightsLayout.SetRowVisibilityByControl(beginModeCombo, rightsMode);
			rightsLayout.SetRowVisibilityByControl(expireModeCombo, rightsMode);
			rightsLayout.SetRowVisibilityByControl(livenessCheck, rightsMode);
			// The APB timeout row appears only in rights mode with APB choice 2.
			rightsLayout.SetRowVisibilityByControl(apbTimeoutPicker, rightsMode && apbModeCombo.SelectedIndex == 2);
			temperatureLayout.SetRowVisibilityByControl(tempMinSpin, tempRangeMode);
			temperatureLayout.SetRowVisibilityByControl(tempMaxSpin, tempRangeMode);
			temperatureLayout.ResumeLayout();
			rightsLayout.ResumeLayout();
		}
		
		#endregion
		
		/* ---------------------------------------------------------------------------------------------*/
		#region -- Fields --
		
		private bool _preventUIEvents;
		private ToolTip _toolTip;
		/// <summary>
		/// Lists the combos whose selection changes call `onSomeControlChanged`.
		/// </summary>
		private readonly List<ComboBox> _subscribeCombos;
		
		private ComboBox controlModeCombo;
		private Label controlModeLabel;
		private NumericUpDown timeOutSpin;
		private Label timeOutLabel;
		private Label workModeLabel;
		private ComboBox workModeCombo;
		private Label beginModeLabel;
		private ComboBox beginModeCombo;
		private Label expireModeLabel;
		private ComboBox expireModeCombo;
		private TableLayoutPanel mainLayout;
		private CheckBox evasionUnknownCheck;
		private CheckBox evasionNormalCheck;
		private CheckBox evasionMaskCheck;
		private CheckBox evasionBlackGlassesCheck;
		private CheckBox evasionFullMaskCheck;
		private CheckBox evasionOtherMaskCheck;
		private CheckBox evasionNotInPlaceCheck;
		private TabControl ruleTab;
		private ColorizedGroupBox maskGroup;
		private TableLayoutPanel maskLayout;
		private TableLayoutPanel rightsLayout;
		private ImageList tabImageList;
		private TableLayoutPanel temperatureLayout;
		private Label tempMaxLabel;
		private Label tempModeLabel;
		private Label tempMinLabel;
		private ComboBox tempModeCombo;
		private NumericUpDown tempMinSpin;
		private NumericUpDown tempMaxSpin;
		private CheckBox livenessCheck;
		private ColorizedTabPage rightsPage;
		private ColorizedTabPage maskPage;
		private ColorizedTabPage temperaturePage;
		private DateTimePicker apbTimeoutPicker;
		private Label apbModeLabel;
		private ComboBox apbModeCombo;
		private Label apbTimeoutLabel;
		private IContainer components = null;
		
		#endregion
		
		/* ---------------------------------------------------------------------------------------------*/
		#region -- Construction --
		
		/// <summary>Конструктор</summary>
		public VerificatorControl()
		{
			// The flag stays set until the end of the first `SetData`, so selection changes before
			// then are ignored.
			_preventUIEvents = true;
			
			// The InitializeComponent() call is required for Windows Forms designer support.
			InitializeComponent();
			
			// Built after `InitializeComponent`, because the combo fields are null until it runs.
			_subscribeCombos = new List<ComboBox>{ workModeCombo, controlModeCombo, beginModeCombo, expireModeCombo, apbModeCombo, tempModeCombo };
			
			postInitialization();
		}
		
		#endregion

		/// <summary>
		/// Yields the seven mask boxes in flag order; the sequence is rebuilt on each enumeration.
		/// </summary>
		private IEnumerable<CheckBox> maskChecks
		{
			get
			{
				yield return evasionUnknownCheck;
				yield return evasionNormalCheck;
				yield return evasionMaskCheck;
				yield return evasionBlackGlassesCheck;
				yield return evasionFullMaskCheck;
				yield return evasionOtherMaskCheck;
				yield return evasionNotInPlaceCheck;
			}
		}
		
		/* ---------------------------------------------------------------------------------------------*/
		#region -- Designer --
		
		protected override void Dispose(bool disposing)
		{
			// `components` owns the tab image list, so disposing it releases those images.
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}
		
		/// <summary>
		/// Creates and lays out every child control. The APB picker's MinDate and MaxDate are
		/// today's date plus the same minimum and maximum seconds `SetData` clamps to. The
		/// temperature spinners run from 0 to 45.0 in steps of 0.1.
		/// </summary>
		private void InitializeComponent()
		{
			components = new Container();
			controlModeLabel = new Label();
			controlModeCombo = new ComboBox();
			timeOutSpin = new NumericUpDown();
			timeOutLabel = new Label();
			workModeLabel = new Label();
			workModeCombo = new ComboBox();
			livenessCheck = new CheckBox();
			beginModeLabel = new Label();
			beginModeCombo = new ComboBox();
			expireModeLabel = new Label();
			expireModeCombo = new ComboBox();
			mainLayout = new TableLayoutPanel();
			ruleTab = new TabControl();
			rightsPage = new ColorizedTabPage();
			rightsLayout = new TableLayoutPanel();
			maskPage = new ColorizedTabPage();
			maskGroup = new ColorizedGroupBox();
			maskLayout = new TableLayoutPanel();
			evasionUnknownCheck = new CheckBox();
			evasionNormalCheck = new CheckBox();
			evasionMaskCheck = new CheckBox();
			evasionNotInPlaceCheck = new CheckBox();
			evasionBlackGlassesCheck = new CheckBox();
			evasionOtherMaskCheck = new CheckBox();
			evasionFullMaskCheck = new CheckBox();
			temperaturePage = new ColorizedTabPage();
			temperatureLayout = new TableLayoutPanel();
			tempMaxLabel = new Label();
			tempModeLabel = new Label();
			tempMinLabel = new Label();
			tempModeCombo = new ComboBox();
			tempMinSpin = new NumericUpDown();
			tempMaxSpin = new NumericUpDown();
			tabImageList = new ImageList(components);
			apbTimeoutLabel = new Label();
			apbModeCombo = new ComboBox();
			apbModeLabel = new Label();
			apbTimeoutPicker = new DateTimePicker();
			((ISupportInitialize)timeOutSpin).BeginInit();
			mainLayout.SuspendLayout();
			ruleTab.SuspendLayout();
			rightsPage.SuspendLayout();
			rightsLayout.SuspendLayout();
			maskPage.SuspendLayout();
			maskGroup.SuspendLayout();
			maskLayout.SuspendLayout();
			temperaturePage.SuspendLayout();
			temperatureLayout.SuspendLayout();
			((ISupportInitialize)tempMinSpin).BeginInit();
			((ISupportInitialize)tempMaxSpin).BeginInit();
			SuspendLayout();
			// 
			// controlModeLabel
			// 
			controlModeLabel.Dock = DockStyle.Fill;
			controlModeLabel.Location = new Point(1, 1);
			controlModeLabel.Margin = new Padding(1);
			controlModeLabel.Name = "controlModeLabel";
			controlModeLabel.Size = new Size(146, 21);
			controlModeLabel.TabIndex = 8;
			controlModeLabel.Text = Resources.GUI_VTYPE;
			controlModeLabel.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// controlModeCombo
			// 
			controlModeCombo.Dock = DockStyle.Fill;
			controlModeCombo.DropDownStyle = ComboBoxStyle.DropDownList;
			controlModeCombo.FormattingEnabled = true;
			controlModeCombo.Location = new Point(149, 1);
			controlModeCombo.Margin = new Padding(1);
			controlModeCombo.Name = "controlModeCombo";
			controlModeCombo.Size = new Size(146, 21);
			controlModeCombo.TabIndex = 7;
			// 
			// timeOutSpin
			// 
			timeOutSpin.Dock = DockStyle.Fill;
			timeOutSpin.Location = new Point(149, 24);
			timeOutSpin.Margin = new Padding(1);
			timeOutSpin.Maximum = new decimal(new int[] { 240, 0, 0, 0 });
			timeOutSpin.Minimum = new decimal(new int[] { 2, 0, 0, 0 });
			timeOutSpin.Name = "timeOutSpin";
			timeOutSpin.Size = new Size(146, 20);
			timeOutSpin.TabIndex = 9;
			timeOutSpin.TextAlign = HorizontalAlignment.Center;
			timeOutSpin.Value = new decimal(new int[] { 10, 0, 0, 0 });
			// 
			// timeOutLabel
			// 
			timeOutLabel.Dock = DockStyle.Fill;
			timeOutLabel.Location = new Point(1, 24);
			timeOutLabel.Margin = new Padding(1);
			timeOutLabel.Name = "timeOutLabel";
			timeOutLabel.Size = new Size(146, 21);
			timeOutLabel.TabIndex = 10;
			timeOutLabel.Text = Resources.GUI_OP_TIMEOUT;
			timeOutLabel.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// workModeLabel
			// 
			workModeLabel.Dock = DockStyle.Fill;
			workModeLabel.Location = new Point(1, 1);
			workModeLabel.Margin = new Padding(1);
			workModeLabel.Name = "workModeLabel";
			workModeLabel.Size = new Size(141, 21);
			workModeLabel.TabIndex = 13;
			workModeLabel.Text = Resources.GUI_RTYPE;
			workModeLabel.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// workModeCombo
			// 
			workModeCombo.Dock = DockStyle.Fill;
			workModeCombo.DropDownStyle = ComboBoxStyle.DropDownList;
			workModeCombo.FormattingEnabled = true;
			workModeCombo.Location = new Point(144, 1);
			workModeCombo.Margin = new Padding(1);
			workModeCombo.Name = "workModeCombo";
			workModeCombo.Size = new Size(141, 21);
			workModeCombo.TabIndex = 12;
			// 
			// beginModeLabel
			// 
			beginModeLabel.Dock = DockStyle.Fill;
			beginModeLabel.Location = new Point(1, 24);
			beginModeLabel.Margin = new Padding(1);
			beginModeLabel.Name = "beginModeLabel";
			beginModeLabel.Size = new Size(141, 21);
			beginModeLabel.TabIndex = 17;
			beginModeLabel.Text = Resources.GUI_CHECK_BEGIN;
			beginModeLabel.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// beginModeCombo
			// 
			beginModeCombo.Dock = DockStyle.Fill;
			beginModeCombo.DropDownStyle = ComboBoxStyle.DropDownList;
			beginModeCombo.FormattingEnabled = true;
			beginModeCombo.Location = new Point(144, 24);
			beginModeCombo.Margin = new Padding(1);
			beginModeCombo.Name = "beginModeCombo";
			beginModeCombo.Size = new Size(141, 21);
			beginModeCombo.TabIndex = 16;
			// 
			// expireModeLabel
			// 
			expireModeLabel.Dock = DockStyle.Fill;
			expireModeLabel.Location = new Point(1, 47);
			expireModeLabel.Margin = new Padding(1);
			expireModeLabel.Name = "expireModeLabel";
			expireModeLabel.Size = new Size(141, 21);
			expireModeLabel.TabIndex = 19;
			expireModeLabel.Text = Resources.GUI_CHECK_EXPIRE;
			expireModeLabel.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// expireModeCombo
			// 
			expireModeCombo.Dock = DockStyle.Fill;
			expireModeCombo.DropDownStyle = ComboBoxStyle.DropDownList;
			expireModeCombo.FormattingEnabled = true;
			expireModeCombo.Location = new Point(144, 47);
			expireModeCombo.Margin = new Padding(1);
			expireModeCombo.Name = "expireModeCombo";
			expireModeCombo.Size = new Size(141, 21);
			expireModeCombo.TabIndex = 18;
			// 
			// mainLayout
			// 
			mainLayout.ColumnCount = 2;
			mainLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
			mainLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
			mainLayout.Controls.Add(ruleTab, 0, 2);
			mainLayout.Controls.Add(controlModeLabel, 0, 0);
			mainLayout.Controls.Add(controlModeCombo, 1, 0);
			mainLayout.Controls.Add(timeOutLabel, 0, 1);
			mainLayout.Controls.Add(timeOutSpin, 1, 1);
			mainLayout.Dock = DockStyle.Fill;
			mainLayout.Location = new Point(0, 0);
			mainLayout.Name = "mainLayout";
			mainLayout.RowCount = 3;
			mainLayout.RowStyles.Add(new RowStyle(SizeType.Absolute, 23F));
			mainLayout.RowStyles.Add(new RowStyle(SizeType.Absolute, 23F));
			mainLayout.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
			mainLayout.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
			mainLayout.Size = new Size(296, 266);
			mainLayout.TabIndex = 20;
			// 
			// ruleTab
			// 
			mainLayout.SetColumnSpan(ruleTab, 2);
			ruleTab.Controls.Add(rightsPage);
			ruleTab.Controls.Add(maskPage);
			ruleTab.Controls.Add(temperaturePage);
			ruleTab.Dock = DockStyle.Fill;
			ruleTab.ImageList = tabImageList;
			ruleTab.Location = new Point(1, 47);
			ruleTab.Margin = new Padding(1);
			ruleTab.Name = "ruleTab";
			ruleTab.SelectedIndex = 0;
			ruleTab.Size = new Size(294, 218);
			ruleTab.TabIndex = 28;
			// 
			// rightsPage
			// 
			rightsPage.Controls.Add(rightsLayout);
			rightsPage.ImageIndex = 0;
			rightsPage.Location = new Point(4, 25);
			rightsPage.Margin = new Padding(1);
			rightsPage.Name = "rightsPage";
			rightsPage.Size = new Size(286, 189);
			rightsPage.TabIndex = 0;
			rightsPage.Text = Resources.GUI_PAGE_RIGHTS;
			// 
			// rightsLayout
			// 
			rightsLayout.ColumnCount = 2;
			rightsLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
			rightsLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
			rightsLayout.Controls.Add(workModeLabel, 0, 0);
			rightsLayout.Controls.Add(workModeCombo, 1, 0);
			rightsLayout.Controls.Add(beginModeLabel, 0, 1);
			rightsLayout.Controls.Add(beginModeCombo, 1, 1);
			rightsLayout.Controls.Add(expireModeLabel, 0, 2);
			rightsLayout.Controls.Add(expireModeCombo, 1, 2);
			rightsLayout.Controls.Add(apbModeLabel, 0, 3);
			rightsLayout.Controls.Add(apbModeCombo, 1, 3);
			rightsLayout.Controls.Add(apbTimeoutLabel, 0, 4);
			rightsLayout.Controls.Add(apbTimeoutPicker, 1, 4);
			rightsLayout.Controls.Add(livenessCheck, 0, 5);
			rightsLayout.Dock = DockStyle.Fill;
			rightsLayout.Location = new Point(0, 0);
			rightsLayout.Margin = new Padding(1);
			rightsLayout.Name = "rightsLayout";
			rightsLayout.RowCount = 7;
			rightsLayout.RowStyles.Add(new RowStyle(SizeType.Absolute, 23F));
			rightsLayout.RowStyles.Add(new RowStyle(SizeType.Absolute, 23F));
			rightsLayout.RowStyles.Add(new RowStyle(SizeType.Absolute, 23F));
			rightsLayout.RowStyles.Add(new RowStyle(SizeType.Absolute, 23F));
			rightsLayout.RowStyles.Add(new RowStyle(SizeType.Absolute, 23F));
			rightsLayout.RowStyles.Add(new RowStyle(SizeType.Absolute, 23F));
			rightsLayout.RowStyles.Add(new RowStyle(SizeType.Absolute, 23F));
			rightsLayout.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
			rightsLayout.Size = new Size(286, 189);
			rightsLayout.TabIndex = 29;
			// 
			// livenessCheck
			// 
			livenessCheck.CheckAlign = ContentAlignment.MiddleRight;
			rightsLayout.SetColumnSpan(livenessCheck, 2);
			livenessCheck.Dock = DockStyle.Fill;
			livenessCheck.Location = new Point(1, 139);
			livenessCheck.Margin = new Padding(1);
			livenessCheck.Name = "livenessCheck";
			livenessCheck.Padding = new Padding(0, 3, 0, 0);
			livenessCheck.Size = new Size(284, 21);
			livenessCheck.TabIndex = 20;
			livenessCheck.Text = Resources.GUI_CHECK_LIVENESS;
			livenessCheck.UseVisualStyleBackColor = true;
			// 
			// maskPage
			// 
			maskPage.Controls.Add(maskGroup);
			maskPage.ImageIndex = 1;
			maskPage.Location = new Point(4, 25);
			maskPage.Name = "maskPage";
			maskPage.Padding = new Padding(3);
			maskPage.Size = new Size(286, 189);
			maskPage.TabIndex = 1;
			maskPage.Text = Resources.GUI_PAGE_MASK;
			// 
			// maskGroup
			// 
			maskGroup.Controls.Add(maskLayout);
			maskGroup.Dock = DockStyle.Fill;
			maskGroup.Location = new Point(3, 3);
			maskGroup.Margin = new Padding(1);
			maskGroup.Name = "maskGroup";
			maskGroup.Padding = new Padding(1);
			maskGroup.RightToLeft = RightToLeft.Yes;
			maskGroup.Size = new Size(280, 183);
			maskGroup.TabIndex = 30;
			maskGroup.TabStop = false;
			maskGroup.Text = Resources.GUI_RIGHTS_RESTRICT_GROUP;
			// 
			// maskLayout
			// 
			maskLayout.ColumnCount = 1;
			maskLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
			maskLayout.Controls.Add(evasionUnknownCheck, 0, 0);
			maskLayout.Controls.Add(evasionNormalCheck, 0, 1);
			maskLayout.Controls.Add(evasionMaskCheck, 0, 2);
			maskLayout.Controls.Add(evasionNotInPlaceCheck, 0, 6);
			maskLayout.Controls.Add(evasionBlackGlassesCheck, 0, 3);
			maskLayout.Controls.Add(evasionOtherMaskCheck, 0, 5);
			maskLayout.Controls.Add(evasionFullMaskCheck, 0, 4);
			maskLayout.Dock = DockStyle.Fill;
			maskLayout.Location = new Point(1, 14);
			maskLayout.Name = "maskLayout";
			maskLayout.RowCount = 8;
			maskLayout.RowStyles.Add(new RowStyle(SizeType.Absolute, 19F));
			maskLayout.RowStyles.Add(new RowStyle(SizeType.Absolute, 19F));
			maskLayout.RowStyles.Add(new RowStyle(SizeType.Absolute, 19F));
			maskLayout.RowStyles.Add(new RowStyle(SizeType.Absolute, 19F));
			maskLayout.RowStyles.Add(new RowStyle(SizeType.Absolute, 19F));
			maskLayout.RowStyles.Add(new RowStyle(SizeType.Absolute, 19F));
			maskLayout.RowStyles.Add(new RowStyle(SizeType.Absolute, 19F));
			maskLayout.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
			maskLayout.Size = new Size(278, 168);
			maskLayout.TabIndex = 29;
			// 
			// evasionUnknownCheck
			// 
			evasionUnknownCheck.CheckAlign = ContentAlignment.MiddleRight;
			evasionUnknownCheck.Dock = DockStyle.Fill;
			evasionUnknownCheck.Location = new Point(1, 1);
			evasionUnknownCheck.Margin = new Padding(1);
			evasionUnknownCheck.Name = "evasionUnknownCheck";
			evasionUnknownCheck.RightToLeft = RightToLeft.No;
			evasionUnknownCheck.Size = new Size(276, 17);
			evasionUnknownCheck.TabIndex = 21;
			evasionUnknownCheck.Text = Resources.GUI_MASK_CHECK_1;
			evasionUnknownCheck.UseVisualStyleBackColor = true;
			// 
			// evasionNormalCheck
			// 
			evasionNormalCheck.CheckAlign = ContentAlignment.MiddleRight;
			evasionNormalCheck.Dock = DockStyle.Fill;
			evasionNormalCheck.Location = new Point(1, 20);
			evasionNormalCheck.Margin = new Padding(1);
			evasionNormalCheck.Name = "evasionNormalCheck";
			evasionNormalCheck.RightToLeft = RightToLeft.No;
			evasionNormalCheck.Size = new Size(276, 17);
			evasionNormalCheck.TabIndex = 22;
			evasionNormalCheck.Text = Resources.GUI_MASK_CHECK_2;
			evasionNormalCheck.UseVisualStyleBackColor = true;
			// 
			// evasionMaskCheck
			// 
			evasionMaskCheck.CheckAlign = ContentAlignment.MiddleRight;
			evasionMaskCheck.Dock = DockStyle.Fill;
			evasionMaskCheck.Location = new Point(1, 39);
			evasionMaskCheck.Margin = new Padding(1);
			evasionMaskCheck.Name = "evasionMaskCheck";
			evasionMaskCheck.RightToLeft = RightToLeft.No;
			evasionMaskCheck.Size = new Size(276, 17);
			evasionMaskCheck.TabIndex = 23;
			evasionMaskCheck.Text = Resources.GUI_MASK_CHECK_3;
			evasionMaskCheck.UseVisualStyleBackColor = true;
			// 
			// evasionNotInPlaceCheck
			// 
			evasionNotInPlaceCheck.CheckAlign = ContentAlignment.MiddleRight;
			evasionNotInPlaceCheck.Dock = DockStyle.Fill;
			evasionNotInPlaceCheck.Location = new Point(1, 115);
			evasionNotInPlaceCheck.Margin = new Padding(1);
			evasionNotInPlaceCheck.Name = "evasionNotInPlaceCheck";
			evasionNotInPlaceCheck.RightToLeft = RightToLeft.No;
			evasionNotInPlaceCheck.Size = new Size(276, 17);
			evasionNotInPlaceCheck.TabIndex = 27;
			evasionNotInPlaceCheck.Text = Resources.GUI_MASK_CHECK_8;
			evasionNotInPlaceCheck.UseVisualStyleBackColor = true;
			// 
			// evasionBlackGlassesCheck
			// 
			evasionBlackGlassesCheck.CheckAlign = ContentAlignment.MiddleRight;
			evasionBlackGlassesCheck.Dock = DockStyle.Fill;
			evasionBlackGlassesCheck.Location = new Point(1, 58);
			evasionBlackGlassesCheck.Margin = new Padding(1);
			evasionBlackGlassesCheck.Name = "evasionBlackGlassesCheck";
			evasionBlackGlassesCheck.RightToLeft = RightToLeft.No;
			evasionBlackGlassesCheck.Size = new Size(276, 17);
			evasionBlackGlassesCheck.TabIndex = 24;
			evasionBlackGlassesCheck.Text = Resources.GUI_MASK_CHECK_4;
			evasionBlackGlassesCheck.UseVisualStyleBackColor = true;
			// 
			// evasionOtherMaskCheck
			// 
			evasionOtherMaskCheck.CheckAlign = ContentAlignment.MiddleRight;
			evasionOtherMaskCheck.Dock = DockStyle.Fill;
			evasionOtherMaskCheck.Location = new Point(1, 96);
			evasionOtherMaskCheck.Margin = new Padding(1);
			evasionOtherMaskCheck.Name = "evasionOtherMaskCheck";
			evasionOtherMaskCheck.RightToLeft = RightToLeft.No;
			evasionOtherMaskCheck.Size = new Size(276, 17);
			evasionOtherMaskCheck.TabIndex = 26;
			evasionOtherMaskCheck.Text = Resources.GUI_MASK_CHECK_7;
			evasionOtherMaskCheck.UseVisualStyleBackColor = true;
			// 
			// evasionFullMaskCheck
			// 
			evasionFullMaskCheck.CheckAlign = ContentAlignment.MiddleRight;
			evasionFullMaskCheck.Dock = DockStyle.Fill;
			evasionFullMaskCheck.Location = new Point(1, 77);
			evasionFullMaskCheck.Margin = new Padding(1);
			evasionFullMaskCheck.Name = "evasionFullMaskCheck";
			evasionFullMaskCheck.RightToLeft = RightToLeft.No;
			evasionFullMaskCheck.Size = new Size(276, 17);
			evasionFullMaskCheck.TabIndex = 25;
			evasionFullMaskCheck.Text = Resources.GUI_MASK_CHECK_6;
			evasionFullMaskCheck.UseVisualStyleBackColor = true;
			// 
			// temperaturePage
			// 
			temperaturePage.Controls.Add(temperatureLayout);
			temperaturePage.ImageIndex = 2;
			temperaturePage.Location = new Point(4, 25);
			temperaturePage.Margin = new Padding(1);
			temperaturePage.Name = "temperaturePage";
			temperaturePage.Size = new Size(286, 189);
			temperaturePage.TabIndex = 2;
			temperaturePage.Text = Resources.GUI_PAGE_TEMPERATURE;
			// 
			// temperatureLayout
			// 
			temperatureLayout.ColumnCount = 2;
			temperatureLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
			temperatureLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
			temperatureLayout.Controls.Add(tempMaxLabel, 0, 2);
			temperatureLayout.Controls.Add(tempModeLabel, 0, 0);
			temperatureLayout.Controls.Add(tempMinLabel, 0, 1);
			temperatureLayout.Controls.Add(tempModeCombo, 1, 0);
			temperatureLayout.Controls.Add(tempMinSpin, 1, 1);
			temperatureLayout.Controls.Add(tempMaxSpin, 1, 2);
			temperatureLayout.Dock = DockStyle.Fill;
			temperatureLayout.Location = new Point(0, 0);
			temperatureLayout.Name = "temperatureLayout";
			temperatureLayout.RowCount = 4;
			temperatureLayout.RowStyles.Add(new RowStyle(SizeType.Absolute, 23F));
			temperatureLayout.RowStyles.Add(new RowStyle(SizeType.Absolute, 23F));
			temperatureLayout.RowStyles.Add(new RowStyle(SizeType.Absolute, 23F));
			temperatureLayout.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
			temperatureLayout.Size = new Size(286, 189);
			temperatureLayout.TabIndex = 0;
			// 
			// tempMaxLabel
			// 
			tempMaxLabel.Dock = DockStyle.Fill;
			tempMaxLabel.Location = new Point(1, 47);
			tempMaxLabel.Margin = new Padding(1);
			tempMaxLabel.Name = "tempMaxLabel";
			tempMaxLabel.Size = new Size(141, 21);
			tempMaxLabel.TabIndex = 22;
			tempMaxLabel.Text = Resources.GUI_TEMP_MAX_TRSH;
			tempMaxLabel.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// tempModeLabel
			// 
			tempModeLabel.Dock = DockStyle.Fill;
			tempModeLabel.Location = new Point(1, 1);
			tempModeLabel.Margin = new Padding(1);
			tempModeLabel.Name = "tempModeLabel";
			tempModeLabel.Size = new Size(141, 21);
			tempModeLabel.TabIndex = 21;
			tempModeLabel.Text = Resources.GUI_TEMP_MODE;
			tempModeLabel.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// tempMinLabel
			// 
			tempMinLabel.Dock = DockStyle.Fill;
			tempMinLabel.Location = new Point(1, 24);
			tempMinLabel.Margin = new Padding(1);
			tempMinLabel.Name = "tempMinLabel";
			tempMinLabel.Size = new Size(141, 21);
			tempMinLabel.TabIndex = 23;
			tempMinLabel.Text = Resources.GUI_TEMP_MIN_TRSH;
			tempMinLabel.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// tempModeCombo
			// 
			tempModeCombo.Dock = DockStyle.Fill;
			tempModeCombo.DropDownStyle = ComboBoxStyle.DropDownList;
			tempModeCombo.FormattingEnabled = true;
			tempModeCombo.Location = new Point(144, 1);
			tempModeCombo.Margin = new Padding(1);
			tempModeCombo.Name = "tempModeCombo";
			tempModeCombo.Size = new Size(141, 21);
			tempModeCombo.TabIndex = 20;
			// 
			// tempMinSpin
			// 
			tempMinSpin.DecimalPlaces = 1;
			tempMinSpin.Dock = DockStyle.Fill;
			tempMinSpin.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
			tempMinSpin.Location = new Point(144, 25);
			tempMinSpin.Margin = new Padding(1, 2, 1, 1);
			tempMinSpin.Maximum = new decimal(new int[] { 450, 0, 0, 65536 });
			tempMinSpin.Name = "tempMinSpin";
			tempMinSpin.Size = new Size(141, 20);
			tempMinSpin.TabIndex = 24;
			tempMinSpin.TextAlign = HorizontalAlignment.Center;
			tempMinSpin.Value = new decimal(new int[] { 350, 0, 0, 65536 });
			// 
			// tempMaxSpin
			// 
			tempMaxSpin.DecimalPlaces = 1;
			tempMaxSpin.Dock = DockStyle.Fill;
			tempMaxSpin.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
			tempMaxSpin.Location = new Point(144, 48);
			tempMaxSpin.Margin = new Padding(1, 2, 1, 1);
			tempMaxSpin.Maximum = new decimal(new int[] { 450, 0, 0, 65536 });
			tempMaxSpin.Name = "tempMaxSpin";
			tempMaxSpin.Size = new Size(141, 20);
			tempMaxSpin.TabIndex = 25;
			tempMaxSpin.TextAlign = HorizontalAlignment.Center;
			tempMaxSpin.Value = new decimal(new int[] { 450, 0, 0, 65536 });
			// 
			// tabImageList
			// 
			tabImageList.ColorDepth = ColorDepth.Depth32Bit;
			tabImageList.ImageSize = new Size(18, 18);
			tabImageList.TransparentColor = Color.Transparent;
			// 
			// apbTimeoutLabel
			// 
			apbTimeoutLabel.Dock = DockStyle.Fill;
			apbTimeoutLabel.Location = new Point(1, 116);
			apbTimeoutLabel.Margin = new Padding(1);
			apbTimeoutLabel.Name = "apbTimeoutLabel";
			apbTimeoutLabel.Size = new Size(141, 21);
			apbTimeoutLabel.TabIndex = 21;
			apbTimeoutLabel.Text = Resources.GUI_APB_TIMEOUT;
			apbTimeoutLabel.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// apbModeCombo
			// 
			apbModeCombo.Dock = DockStyle.Fill;
			apbModeCombo.DropDownStyle = ComboBoxStyle.DropDownList;
			apbModeCombo.FormattingEnabled = true;
			apbModeCombo.Location = new Point(144, 93);
			apbModeCombo.Margin = new Padding(1);
			apbModeCombo.Name = "apbModeCombo";
			apbModeCombo.Size = new Size(141, 21);
			apbModeCombo.TabIndex = 22;
			// 
			// apbModeLabel
			// 
			apbModeLabel.Dock = DockStyle.Fill;
			apbModeLabel.Location = new Point(1, 93);
			apbModeLabel.Margin = new Padding(1);
			apbModeLabel.Name = "apbModeLabel";
			apbModeLabel.Size = new Size(141, 21);
			apbModeLabel.TabIndex = 23;
			apbModeLabel.Text = Resources.GUI_CHECK_APB;
			apbModeLabel.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// apbTimeoutPicker
			// 
			apbTimeoutPicker.CustomFormat = "HH:mm:ss";
			apbTimeoutPicker.Dock = DockStyle.Fill;
			apbTimeoutPicker.Format = DateTimePickerFormat.Custom;
			apbTimeoutPicker.Location = new Point(149, 219);
			apbTimeoutPicker.Margin = new Padding(1, 3, 1, 1);
			apbTimeoutPicker.MaxDate = DateTime.Now.Date.AddSeconds(PropUtils.MAX_APB_TIMEOUT);
			apbTimeoutPicker.MinDate = DateTime.Now.Date.AddSeconds(PropUtils.MIN_APB_TIMEOUT);
			apbTimeoutPicker.Name = "apbTimeoutPicker";
			apbTimeoutPicker.ShowUpDown = true;
			apbTimeoutPicker.Size = new Size(146, 20);
			apbTimeoutPicker.TabIndex = 23;
			// 
			// VerificatorControl
			// 
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			Controls.Add(mainLayout);
			DoubleBuffered = true;
			Name = "VerificatorControl";
			Size = new Size(296, 266);
			((ISupportInitialize)timeOutSpin).EndInit();
			mainLayout.ResumeLayout(false);
			ruleTab.ResumeLayout(false);
			rightsPage.ResumeLayout(false);
			rightsLayout.ResumeLayout(false);
			maskPage.ResumeLayout(false);
			maskGroup.ResumeLayout(false);
			maskLayout.ResumeLayout(false);
			temperaturePage.ResumeLayout(false);
			temperatureLayout.ResumeLayout(false);
			((ISupportInitialize)tempMinSpin).EndInit();
			((ISupportInitialize)tempMaxSpin).EndInit();
			ResumeLayout(false);
		}
		
		#endregion
	}
}

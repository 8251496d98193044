/*
 * Edits one access point's settings as a Windows Forms control. SetData copies a Msg's integer
 * parameters into the combos, the spin, the time picker and two check boxes, and GetDataBSTRString
 * packs the current values back into a new Msg returned as a BSTR pointer. Each combo's item index
 * is the stored parameter value. someChanged works out which layout rows are shown and which
 * tooltips apply from the current combo selections; it runs at the end of SetData and whenever a
 * subscribed combo changes. SetData should run before GetDataBSTRString, because the face-source
 * flag it sets decides whether the two check box parameters are written.
 */
using ITV.Misc;
using SharpUtils;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using PropWrapper.vas_prop_wrapper.Properties;

namespace PropWrapper
{
  partial class AccessPointControl : MsgWrapperExtensionControl
  {
    /// <summary>
    /// Combos whose SelectedIndexChanged triggers someChanged; the spin, picker and check boxes are
    /// not listed, so editing them never changes row visibility.
    /// </summary>
    readonly List<ComboBox> _subscribeCombos;
    ToolTip _toolTip;
    /// <summary>
    /// Set in SetData and read by someChanged and GetDataBSTRString; false until SetData has run.
    /// </summary>
    bool _temperaturePossible;

    private ComboBox controlModeCombo;
    private ColorizedTreeView objectsTreeView;
    private Label controlModeLabel;
    private NumericUpDown timeOutSpin;
    private Label timeOutLabel;
    private Label workModeLabel;
    private ComboBox workModeCombo;
    private Label beginModeLabel;
    private ComboBox beginModeCombo;
    private Label expireModeLabel;
    private ComboBox expireModeCombo;
    private CheckBox lockUserCheck;
    private CheckBox livenessCheck;
    private TableLayoutPanel mainLayout;
    private DateTimePicker apbTimeoutPicker;
    private Label apbTimeoutLabel;
    private ComboBox apbModeCombo;
    private Label apbModeLabel;

    public AccessPointControl()
    {
      InitializeComponent();

      BackColor = ColorScheme.Get().MainBackColor;
      ForeColor = ColorScheme.Get().MainForeColor;

      _toolTip = new ToolTip();
      _toolTip.Active = true;
      _toolTip.AutoPopDelay = 10 * 1000;
      _toolTip.AutomaticDelay = 3 * 1000;
      _toolTip.SetToolTip(controlModeLabel, Resources.VERIFY_TOOLTIP);
      _toolTip.SetToolTip(workModeLabel, Resources.WORK_TOOLTIP);
      _toolTip.SetToolTip(lockUserCheck, Resources.TEMP_LOCK_TOOLTIP);
      _toolTip.SetToolTip(timeOutLabel, Resources.TIMEOUT_TOOLTIP);
      _toolTip.SetToolTip(timeOutSpin, Resources.TIMEOUT_TOOLTIP);
      _toolTip.SetToolTip(beginModeLabel, Resources.TIME_BEGIN_TOOLTIP);
      _toolTip.SetToolTip(expireModeLabel, Resources.TIME_EXPIRE_TOOLTIP);
      _toolTip.SetToolTip(livenessCheck, Resources.GUI_CHECK_LIVENESS_TOOLTIP);
      _toolTip.SetToolTip(apbTimeoutPicker, Resources.APB_TIMEOUT_TOOLTIP);
      

      // Items are added in parameter order, because SetData and GetDataBSTRString map a stored
      // value straight to SelectedIndex, e.g. CHECK_APB 2 selects APB_TYPE2.
      controlModeCombo.Items.Add(Resources.VTYPE_0);
      controlModeCombo.Items.Add(Resources.VTYPE_1);

      workModeCombo.Items.Add(Resources.RTYPE_0);
      workModeCombo.Items.Add(Resources.RTYPE_1);

      beginModeCombo.Items.Add(Resources.DT_CHECK_0);
      beginModeCombo.Items.Add(Resources.DT_CHECK_1);
      beginModeCombo.Items.Add(Resources.DT_CHECK_2);

      apbModeCombo.Items.Add(Resources.APB_TYPE0);
      apbModeCombo.Items.Add(Resources.APB_TYPE1);
      apbModeCombo.Items.Add(Resources.APB_TYPE2);
      apbModeCombo.Items.Add(Resources.APB_TYPE3);

      expireModeCombo.Items.Add(Resources.DT_CHECK_0);
      expireModeCombo.Items.Add(Resources.DT_CHECK_1);
      expireModeCombo.Items.Add(Resources.DT_CHECK_2);

      _subscribeCombos = new List<ComboBox>()
      {
        workModeCombo, controlModeCombo, beginModeCombo, expireModeCombo, apbModeCombo
      };
    }

    internal override void SetData(Msg message)
    {
      // Setting SelectedIndex below raises SelectedIndexChanged; detaching first keeps someChanged
      // from running on half-loaded state, and the matching += at the end leaves exactly one
      // subscription however often SetData is called.
      _subscribeCombos.ForEach(c => c.SelectedIndexChanged -= onSomeComboChanged);

      _temperaturePossible = message.SourceType == Devices.FACE_AP;

      // Removing before the optional re-add keeps repeated SetData calls from duplicating the two
      // extra work modes, and drops them when the source is not a face access point.
      workModeCombo.Items.Remove(Resources.RTYPE_2);
      workModeCombo.Items.Remove(Resources.RTYPE_3);

      if (_temperaturePossible)
      {
        workModeCombo.Items.Add(Resources.RTYPE_2);
        workModeCombo.Items.Add(Resources.RTYPE_3);

        lockUserCheck.Checked = message.GetParamAsInt32(Params.LOCK_BY_TEMP) == 1;
        livenessCheck.Checked = message.GetParamAsInt32(Params.CHECK_LIVENESS) == 1;
      }

      controlModeCombo.SelectedIndex = message.GetParamAsInt32(Params.RTYPE);
      apbModeCombo.SelectedIndex = message.GetParamAsInt32(Params.CHECK_APB);
      beginModeCombo.SelectedIndex = message.GetParamAsInt32(Params.CHECK_BEGIN);
      expireModeCombo.SelectedIndex = message.GetParamAsInt32(Params.CHECK_EXPIRE);
      workModeCombo.SelectedIndex = message.GetParamAsInt32(Params.VTYPE);
      // The spin accepts only 2 to 240, so the stored value is clamped to its range.
      timeOutSpin.Value = Math.Max(timeOutSpin.Minimum,
        Math.Min(message.GetParamAsInt32(Params.R_TIMEOUT), timeOutSpin.Maximum));
      // The picker holds a duration as today's date plus seconds, clamped to the same bounds as
      // its MinDate and MaxDate; e.g. 90 shows 00:01:30.
      apbTimeoutPicker.Value = DateTime.Now.Date.AddSeconds(
        Math.Max(PropUtils.MIN_APB_TIMEOUT,
        Math.Min(message.GetParamAsInt32(Params.APB_TIMEOUT), PropUtils.MAX_APB_TIMEOUT)));

      // A stored -1 leaves no selection, so it falls back to the first work mode.
      if (workModeCombo.SelectedIndex <= 0)
      {
        workModeCombo.SelectedIndex = 0;
      }

      // Runs once after all values are loaded, so rows and tooltips match the loaded state.
      someChanged();

      _subscribeCombos.ForEach(c => c.SelectedIndexChanged += onSomeComboChanged);
    }

    internal override int GetDataBSTRString()
    {
      var message = new Msg("", "", "");
      message.SetParamInt(Params.RTYPE, controlModeCombo.SelectedIndex);
      message.SetParamInt(Params.CHECK_APB, apbModeCombo.SelectedIndex);
      message.SetParamInt(Params.CHECK_BEGIN, beginModeCombo.SelectedIndex);
      message.SetParamInt(Params.CHECK_EXPIRE, expireModeCombo.SelectedIndex);
      message.SetParamInt(Params.VTYPE, workModeCombo.SelectedIndex);
      message.SetParamInt(Params.R_TIMEOUT, (int)timeOutSpin.Value);
      // Reverses the SetData encoding: 00:01:30 gives TimeOfDay.TotalSeconds 90.
      message.SetParamInt(Params.APB_TIMEOUT, (int)apbTimeoutPicker.Value.TimeOfDay.TotalSeconds);
      // The two check boxes are written only for face sources, matching SetData, which reads them
      // only in that case.
      if (_temperaturePossible)
      {
        message.SetParamInt(Params.LOCK_BY_TEMP, lockUserCheck.Checked ? 1 : 0);
        message.SetParamInt(Params.CHECK_LIVENESS, livenessCheck.Checked ? 1 : 0);
      }

      // StringToBSTR allocates unmanaged memory that is not freed here, so whoever receives the
      // pointer owns the string.
      return Marshal.StringToBSTR(message.ToString()).ToInt32();
    }

    /// <summary>
    /// Maps the control mode and work mode selections to row visibility flags; a selection outside
    /// the handled cases (including -1) returns early and leaves layout and tooltips unchanged.
    /// </summary>
    private void someChanged()
    {
      bool timeOutMode;
      bool controlMode;
      bool dateMode;
      bool temperatureMode;
      bool apbMode;

      switch (controlModeCombo.SelectedIndex)
      {
        case 0:
          _toolTip.SetToolTip(controlModeCombo, Resources.VERIFY_SERVER_TOOLTIP);
          timeOutMode = false;
          controlMode = true;
          apbMode = false;

          // Work mode rows matter only under control mode 0; mode 1 shows just the timeout row.
          switch (workModeCombo.SelectedIndex)
          {
            case 0:
              _toolTip.SetToolTip(workModeCombo, Resources.WORK_RECOG_ONLY_TOOLTIP);
              dateMode = false;
              temperatureMode = false;
              break;

            case 1:
              _toolTip.SetToolTip(workModeCombo, Resources.WORK_RGIHTS_TOOLTIP);
              dateMode = false;
              temperatureMode = true;
              PropUtils.SetupTooltipsForDatesCombo(_toolTip, beginModeCombo);
              PropUtils.SetupTooltipsForDatesCombo(_toolTip, expireModeCombo);
              // The APB timeout row appears only for APB mode 2, and only in this work mode, since
              // every other path leaves apbMode false.
              apbMode = apbModeCombo.SelectedIndex == 2;
              break;

            case 2:
              _toolTip.SetToolTip(workModeCombo, Resources.WORK_TEMP_MON_TOOLTIP);
              dateMode = false;
              temperatureMode = false;
              break;

            case 3:
              _toolTip.SetToolTip(workModeCombo, Resources.WORK_TEMP_CONTROL_TOOLTIP);
              dateMode = true;
              temperatureMode = false;
              break;

            default:
              return;
          }

          break;

        case 1:
          _toolTip.SetToolTip(controlModeCombo, Resources.VERIFY_OPERATOR_TOOLTIP);

          timeOutMode = true;
          dateMode = false;
          controlMode = false;
          temperatureMode = false;
          apbMode = false;
          break;

        default:
          return;
      }

      // Unlike the mode switches above, this has a default, so index 0 and no selection both get
      // the APB_TYPE0 tooltip.
      switch (apbModeCombo.SelectedIndex)
      {
        case 1:
          _toolTip.SetToolTip(apbModeCombo, Resources.APB_TYPE1_TOOLTIP);
          break;

        case 2:
          _toolTip.SetToolTip(apbModeCombo, Resources.APB_TYPE2_TOOLTIP);
          break;

        case 3:
          _toolTip.SetToolTip(apbModeCombo, Resources.APB_TYPE3_TOOLTIP);
          break;

        default:
          _toolTip.SetToolTip(apbModeCombo, Resources.APB_TYPE0_TOOLTIP);
          break;
      }

      // Suspending layout lets all row visibility changes below take effect in a single layout
      // pass when ResumeLayout runs.
      mainLayout.SuspendLayout();
      mainLayout.SetRowVisibilityByControl(timeOutSpin, timeOutMode);
      mainLayout.SetRowVisibilityByControl(workModeCombo, controlMode);
      
      mainLayout.SetRowVisibilityByControl(apbModeCombo, temperatureMode);
      mainLayout.SetRowVisibilityByControl(apbTimeoutPicker, apbMode);
      mainLayout.SetRowVisibilityByControl(beginModeCombo, temperatureMode);
      mainLayout.SetRowVisibilityByControl(expireModeCombo, temperatureMode);

      // The lock check box row needs both a face source and work mode 3; under control mode 1
      // dateMode is false, so it stays hidden.
      mainLayout.SetRowVisibilityByControl(lockUserCheck, (_temperaturePossible && dateMode));
      mainLayout.SetRowVisibilityByControl(livenessCheck, (temperatureMode && _temperaturePossible));
      mainLayout.ResumeLayout();
    }

    /// <summary>
    /// Shared SelectedIndexChanged handler for every combo in _subscribeCombos.
    /// </summary>
    private void onSomeComboChanged(object sender, EventArgs e)
    {
      someChanged();
    }
  }
}

/*
 * Base editor for one Modbus register wrapper that turns a Msg into UI state and back. SetData
 * checks the source type with isRegTypeSuitable, maps it to a register type, and loads the
 * address, rule list and skip flags before handing the message to setupSpecialData.
 * GetDataBSTRString does the reverse: it calls saveSpecialData and returns the text as a BSTR.
 * _preventUIEvents is set while SetData writes to controls, so the change handlers do nothing
 * until a load completes. Derived classes supply the concrete controls and the type-specific
 * settings.
 */
using ITV.Misc;
using ITV.Serialization;
using PropWrapper.Properties;
using SharpUtils;
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using static PropWrapper.WrapperUtils;

namespace PropWrapper
{
	abstract class CommonWrapperControl : MsgWrapperExtensionControl
	{
		#region Fields

		/// <summary>
		/// Register type decoded from the last message; Invalid makes GetDataBSTRString emit an
		/// empty message. Its numeric value is also the base offset used by updateNumberText.
		/// </summary>
		protected RegisterTypes _regType { get; private set; }

		/// <summary>
		/// Set from construction and during SetData so that changes made by code don't run the
		/// handlers; after an early return from SetData it stays set.
		/// </summary>
		protected bool _preventUIEvents;

		#endregion

		#region Properties

		protected abstract NumericUpDown addressSpin { get; }
		protected abstract TableLayoutPanel mainLayout { get; }
		protected abstract CheckBox enableUpCheck { get; }
		protected abstract TextBox numberText { get; }
		protected abstract ComboBox ruleCombo { get; }
		protected abstract CheckBox skipAPCheck { get; }
		protected abstract CheckBox skipVCCheck { get; }
		protected abstract CheckBox skipCECheck { get; }

		#endregion

		/// <summary> Constructor. </summary>
		protected CommonWrapperControl() : base()
		{
			_preventUIEvents = true;
			BackColor = ColorScheme.Get().MainBackColor;
			ForeColor = ColorScheme.Get().MainForeColor;
		}

		#region Event handlers

		/// <summary> Update the number text when the address spinbox changes. </summary>
		protected void onAddressSpinChanged(object sender, EventArgs e)
		{
			if (_preventUIEvents)
				return;
			updateNumberText();
		}

		/// <summary> Enable or disable options depending on plugins checkbox state. </summary>
		protected void onEnableUpCheckChanged(object sender, EventArgs e)
		{
			if (_preventUIEvents)
				return;
			// Layout is suspended so that the enabled-state changes here and in
			// changeSettingsState are laid out once.
			mainLayout.SuspendLayout();
			ruleCombo.Enabled = enableUpCheck.Checked;
			skipAPCheck.Enabled = enableUpCheck.Checked;
			skipVCCheck.Enabled = enableUpCheck.Checked;
			skipCECheck.Enabled = enableUpCheck.Checked;
			changeSettingsState(enableUpCheck.Checked);
			mainLayout.ResumeLayout();
		}

		#endregion

		/// <summary> Update text line representing current reg type & modicon address. </summary>
		protected void updateNumberText()
		{
			// The register type's value S is the base: a spin value from S to S+9998 is shown as a
			// 1-based number, so S gives 1 and S+9998 gives 9999, with the type name in
			// parentheses; any other value shows the out-of-range text.
			ushort shift = (ushort)_regType;
			ushort last = (ushort)((ushort)_regType + 9998);
			numberText.Text = ((addressSpin.Value < shift) || (addressSpin.Value > last)) ?
				Resources.CWC_MODICON_OUT :
				String.Format("{0:D} ({1})", (uint)(addressSpin.Value - shift + 1u), _regType);
		}

		#region Interface implementation

		/// <summary> Check out message type and translate it. </summary>
		internal override void SetData(Msg message)
		{
			_preventUIEvents = true;
			if( !isRegTypeSuitable(message.SourceType) )
			{
				_regType = RegisterTypes.Invalid;
				numberText.Text = Resources.BAD_REG_TYPE;
				mainLayout.Enabled = false;
				return;
			}
			switch( message.SourceType )
			{
			case "MODBUS_WRAPPER_INPUT":
				_regType = RegisterTypes.Input;
				break;
			case "MODBUS_WRAPPER_HOLDING":
				_regType = RegisterTypes.Holding;
				break;
			case "MODBUS_WRAPPER_DESCRETE":
				_regType = RegisterTypes.Discrete;
				break;
			case "MODBUS_WRAPPER_COIL":
				_regType = RegisterTypes.Coil;
				break;
			// A type accepted by isRegTypeSuitable but not listed here returns with the previous
			// register type and with handlers still suppressed.
			default:
				return;
			}
			// register address
			int address = message.GetParamAsInt32("register_address");
			// Addresses outside 0..65535 disable the whole layout, the same as an unsuitable type.
			if (address < 0 || address > 65535)
			{
				_regType = RegisterTypes.Invalid;
				numberText.Text = Resources.BAD_REG_TYPE;
				mainLayout.Enabled = false;
				return;
			}
			mainLayout.Enabled = true;
			addressSpin.Value = address;
			updateNumberText();

			// rules
			var rules = new RulesList() { Objects = new System.Collections.Generic.List<RuleObject>() };
			var param = message.GetParam("rules_data");
			if (!String.IsNullOrEmpty(param))
			{
				// rules_data holds Base64 text of XML bytes decoded with Encoding.Default; a null
				// deserialization result falls back to an empty list.
				var serializer = new XmlStringSerializer<RulesList>(Encoding.Default.GetString(Convert.FromBase64String(param)));
				var extList = serializer.Deserialize();
				if (extList == null)
				{
					extList = new RulesList();
					extList.Objects = new System.Collections.Generic.List<RuleObject>();
				}
				rules = extList;
			}
			var selectedId = message.GetParam("rule_id");
			ruleCombo.BeginUpdate();
			ruleCombo.Items.Clear();
			// The empty string at index 0 means no rule and is the default selection;
			// GetDataBSTRString turns it into an empty rule_id.
			ruleCombo.Items.Add(String.Empty);
			ruleCombo.SelectedIndex = 0;
			foreach (var e in rules.Objects.OrderBy(r => r.CoreName))
			{
				int index = ruleCombo.Items.Add(e);
				// Rules are added sorted by CoreName; the SelectedIndex check keeps the first rule
				// whose CoreId matches, so later duplicates are not selected.
				if (!String.IsNullOrEmpty(selectedId) && (e.CoreId == selectedId) && (ruleCombo.SelectedIndex == 0))
					ruleCombo.SelectedIndex = index;
			}
			ruleCombo.EndUpdate();

			skipAPCheck.Checked = message.GetParam("skip_ap") == "1";
			skipVCCheck.Checked = message.GetParam("skip_vc") == "1";
			skipCECheck.Checked = message.GetParam("skip_ce") == "1";
			enableUpCheck.Checked = (message.GetParam("enable_up") == "1");

			// Derived settings are loaded while handlers are still suppressed.
			setupSpecialData(message);

			_preventUIEvents = false;
			// Called directly once the flag is cleared, because setting Checked above ran no
			// handler; this brings the option controls' enabled state in line with the loaded
			// checkbox.
			onEnableUpCheckChanged(this, new EventArgs());
		}

		/// <summary> Collect UI data to a new message and serialize it to BSTR. </summary>
		internal override Int32 GetDataBSTRString()
		{
			var message = new Msg(String.Empty, String.Empty, String.Empty);
			// With an invalid register type only the empty message is serialized.
			if (_regType != RegisterTypes.Invalid)
			{
				message.SetParam("rule_id", (ruleCombo.SelectedItem is String) ?
					String.Empty : (ruleCombo.SelectedItem as RuleObject).CoreId);
				message.SetParam("skip_ap", skipAPCheck.Checked ? 1 : 0);
				message.SetParam("skip_vc", skipVCCheck.Checked ? 1 : 0);
				message.SetParam("skip_ce", skipCECheck.Checked ? 1 : 0);
				message.SetParamInt("register_address", (int)addressSpin.Value);
				message.SetParam("enable_up", enableUpCheck.Checked ? 1 : 0);

				saveSpecialData(message);
			}
			// The BSTR is allocated by StringToBSTR and returned as a pointer cast to Int32; it is
			// not freed here.
			return (int)Marshal.StringToBSTR(message.ToString());
		}

		#endregion

		#region Abstract methods

		/// <summary>
		/// Called first in SetData to reject the message's source type before any control is
		/// touched.
		/// </summary>
		protected abstract bool isRegTypeSuitable(string coreType);
		protected abstract void setupSpecialData(Msg message);
		protected abstract void saveSpecialData(Msg message);
		protected abstract void changeSettingsState(bool isEnabled);

		#endregion
	}
}

/*
 * Edits the extra settings carried in a Msg: which fields count as duplicates, encrypted database
 * credentials, server choices and port, and field colours. SetData fills the controls from an
 * incoming message and keeps the two GUIDs it reads as keys for the credential decryption.
 * GetDataBSTRString reads the controls back into a new Msg and re-encrypts with those same GUIDs,
 * so SetData must run first. Colour settings leave as Base64 of UTF-8 JSON, and the result is
 * returned as a BSTR.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using ITV.Misc;
using Newtonsoft.Json;
using QuadeDor;
using QuadeDor.StorageObjects;
using System.Runtime.InteropServices;

namespace PropWrapper
{
	internal partial class ExtraSettingsControl : SharpUtils.MsgWrapperExtensionControl
	{
		const int WM_PAINT = 0x000F;
		
		/// <summary>
		/// Set in SetData and reused by GetDataBSTRString as the encryption key pair; stays
		/// Guid.Empty until SetData runs.
		/// </summary>
		Guid _amGuid;
		Guid _dsGuid;
		
		public ExtraSettingsControl()
		{
			InitializeComponent();
			// Runs after InitializeComponent so the scheme colours replace the designer defaults.
			BackColor = SharpUtils.ColorScheme.Get().MainBackColor;
			ForeColor = SharpUtils.ColorScheme.Get().MainForeColor;
		}
		
		internal override void SetData(Msg message)
		{
			_amGuid = message.GetParamAsGuid("guid");
			_dsGuid = message.GetParamAsGuid("ds_guid");
			
			string dblogin = message.GetParam("db_login");
			string dbpass = message.GetParam("db_pass");
			string dbLoginDec = string.Empty;
			string dbPassDec = string.Empty;
			
			// Credentials are decrypted only when both are non-blank; if either is missing, both
			// text boxes end up empty.
			if (!string.IsNullOrWhiteSpace(dblogin) && !string.IsNullOrWhiteSpace(dbpass))
			{
				DBUtils.TryDecryptString(_dsGuid, _amGuid, dblogin, out dbLoginDec);
				DBUtils.TryDecryptString(_dsGuid, _amGuid, dbpass, out dbPassDec);
			}
			dbLoginEdit.Text = dbLoginDec;
			dbPassEdit.Text = dbPassDec;
			
			duplFIOCombo.Items.Add(new EnumComboItem<DuplicationSettings.FIOCriterions>(DuplicationSettings.FIOCriterions.NotUnique, Properties.Resources.ExtraUIFIODupl0));
			duplFIOCombo.Items.Add(new EnumComboItem<DuplicationSettings.FIOCriterions>(DuplicationSettings.FIOCriterions.NameSurname, Properties.Resources.ExtraUIFIODupl1));
			duplFIOCombo.Items.Add(new EnumComboItem<DuplicationSettings.FIOCriterions>(DuplicationSettings.FIOCriterions.NameSurnamePatronymic, Properties.Resources.ExtraUIFIODupl2));
			// The stored integer is cast to the enum and the matching combo item is selected
			// through PropUtils.
			PropUtils.SetItemInEnumCombo(duplFIOCombo, (DuplicationSettings.FIOCriterions)message.GetParamAsInt32("users_duplicate_crit"));
			
			// A flag counts as set only when the parameter is exactly "1"; any other value leaves
			// the box unchecked.
			duplExternalIdCheck.Checked = message.GetParam("external_id_dupl") == "1";
			duplPINCodeCheck.Checked = message.GetParam("pin_dupl") == "1";
			duplAutoNumberCheck.Checked = message.GetParam("auto_number_dupl") == "1";
			duplEmailCheck.Checked = message.GetParam("email_dupl") == "1";
			duplAPInALCheck.Checked = message.GetParam("apinal_dupl") == "1";
			
			int port = message.GetParamAsInt32("fir_port");
			// Keeps the value within the spin range of 1 to 65535. For example, 0 or 65535 becomes
			// 10000, while 8080 stays 8080.
			if (port <= 0 || port >= ushort.MaxValue)
				port = 10000;
			firPortSpin.Value = port;
			
			CoreObjectsList cl = PropUtils.ExtractObjects(message.GetParam("fir_and_slaves"), "Firserver or Slave");
			// An empty CoreObject goes first as the blank choice. The server list is then split by
			// CoreType into FIRSERVER and SLAVE entries.
			firServerCombo.Items.Add(new CoreObject());
			firServerCombo.Items.AddRange(cl.Objects.Where(o => o.CoreType == "FIRSERVER").ToArray());
			masterServerCombo.Items.Add(new CoreObject());
			masterServerCombo.Items.AddRange(cl.Objects.Where(o => o.CoreType == "SLAVE").ToArray());
			
			PropUtils.SetItemInCoreObjCombo(firServerCombo, message.GetParam("fir"));
			PropUtils.SetItemInCoreObjCombo(masterServerCombo, message.GetParam("main_server"));
			
			FieldsColorSettings fcs = new FieldsColorSettings(message);
			beginColorControl.SetData(Properties.Resources.ExtraUIBeginField, fcs.Begin);
			expiredColorControl.SetData(Properties.Resources.ExtraUIExpiredField, fcs.Expired);
			isLockedColorControl.SetData(Properties.Resources.ExtraUILockedField, fcs.ISLocked);
		}
		
		internal override int GetDataBSTRString()
		{
			Msg ret = new Msg("");
			// Checkboxes are written as 1 or 0, matching the "1" test in SetData.
			ret.SetParamInt("users_duplicate_crit", (int)(duplFIOCombo.SelectedItem as EnumComboItem<DuplicationSettings.FIOCriterions>).Value);
			ret.SetParamInt("external_id_dupl", duplExternalIdCheck.Checked ? 1 : 0);
			ret.SetParamInt("pin_dupl", duplPINCodeCheck.Checked ? 1 : 0);
			ret.SetParamInt("auto_number_dupl", duplAutoNumberCheck.Checked ? 1 : 0);
			ret.SetParamInt("email_dupl", duplEmailCheck.Checked ? 1 : 0);
			ret.SetParamInt("apinal_dupl", duplAPInALCheck.Checked ? 1 : 0);
			ret.SetParamInt("fir_port", (ushort)firPortSpin.Value);
			ret.SetParam("fir", (firServerCombo.SelectedItem as CoreObject).CoreId);
			ret.SetParam("main_server", (masterServerCombo.SelectedItem as CoreObject).CoreId);
			// Encrypts with the GUIDs saved by SetData, so the values round-trip through
			// TryDecryptString.
			ret.SetParam("db_login", DBUtils.EncryptString(dbLoginEdit.Text, _dsGuid, _amGuid));
			ret.SetParam("db_pass", DBUtils.EncryptString(dbPassEdit.Text, _dsGuid, _amGuid));
			
			using (StringWriter w = new StringWriter())
			{
				// Serializes the three colour settings to JSON, then stores them UTF-8 encoded and
				// Base64 wrapped under "fields_color".
				JsonSerializer.Create().Serialize(w, new FieldsColorSettings(beginColorControl.GetSetting(), expiredColorControl.GetSetting(), isLockedColorControl.GetSetting()));
				ret.SetParam("fields_color", Convert.ToBase64String(Encoding.UTF8.GetBytes(w.ToString())));
			}
			return (int)Marshal.StringToBSTR(ret.ToString());
		}
		
		protected override void WndProc(ref Message m)
		{
			base.WndProc(ref m);
			// After the base paint, each child control and its descendants are invalidated so they
			// repaint as well.
			if (m.Msg == WM_PAINT)
				foreach (Control c in Controls)
					c.Invalidate(true);
		}
	}
}

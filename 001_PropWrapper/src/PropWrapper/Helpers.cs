/*
 * Holds shared helpers for a Windows Forms property editor: culture-aware string checks, display
 * wrappers for combo box items, and fixed tables built once from localized resources. These tables
 * are standard person fields, icons, and labels for stream and compression codes. ExtractObjects
 * turns Base64 text into XML and deserializes it into a CoreObjectsList; if deserialization
 * reports an error, it writes a dump file and falls back to an empty list. The remaining routines
 * fit list view columns and set the range, value or selection of spin and combo boxes. Each combo
 * helper casts the items to the wrapper type it expects.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows.Forms;
using ITV.Serialization;
using System.Xml.Serialization;
using QuadeDor.StorageObjects;

namespace PropWrapper
{
	static class StringExtension
	{
		/// <summary>
		/// Characters that HasRestrictedCharacrters looks for; finding any one of them makes it
		/// return true.
		/// </summary>
		private static readonly char[] RESTRICTED_CHARACTERS = { '<', '>', '|' };

		/// <summary>
		/// Case-insensitive substring search using the current culture's comparison rules; IndexOf
		/// returns -1 when there is no match. An empty value matches at index 0, so it gives true.
		/// </summary>
		internal static bool ContainsNoCase(this string theString, string value)
		{
			return System.Globalization.CultureInfo.CurrentCulture.CompareInfo.IndexOf(theString, value, System.Globalization.CompareOptions.IgnoreCase) != -1;
		}
		internal static bool HasRestrictedCharacrters(this string theString)
		{
			return theString.IndexOfAny(RESTRICTED_CHARACTERS) != -1;
		}
	}
	/// <summary>
	/// Pairs an enum value with its display text; the ComboBox shows each item's ToString, while
	/// SetItemInEnumCombo matches on Value.
	/// </summary>
	sealed class EnumComboItem<E> where E : Enum
	{
		internal readonly E Value;
		private readonly string _description;
		internal EnumComboItem(E value, string description)
		{
			Value = value;
			_description = description;
		}
		public override string ToString()
		{
			return _description;
		}
	}
	/// <summary>
	/// Integer item for SetupNumberCombo; the combo shows the number formatted with the current
	/// culture.
	/// </summary>
	sealed class NumberComboItem
	{
		internal readonly int Number;
		internal NumberComboItem(int number)
		{
			Number = number;
		}
		public override string ToString()
		{
			return Number.ToString();
		}
	}
	/// <summary>
	/// One person field: its database column name, localized description, grouping category and
	/// default edit mode, which is Full unless given.
	/// </summary>
	sealed class PersonFieldInfo
	{
		internal readonly string DBName, Description;
		internal readonly QuadeDor.FieldModes Mode;
		internal readonly string Category;
		internal PersonFieldInfo(string dbName, string description, string category = "", QuadeDor.FieldModes mode = QuadeDor.FieldModes.Full)
		{
			DBName = dbName;
			Description = description;
			Mode = mode;
			Category = category;
		}
	}
	static class PropUtils
	{
		/// <summary>
		/// Standard person fields in display order; the Hidden ones start hidden unless their mode
		/// is changed later.
		/// </summary>
		internal static IReadOnlyList<PersonFieldInfo> StdPersonFields;
		/// <summary>
		/// 35 icons in a fixed order: 15 person, 4 guest, 7 car and 9 group resources, so the
		/// position of an icon in the list is significant.
		/// </summary>
		internal static IReadOnlyList<Icon> DepIcons;
		/// <summary>
		/// Both map codes 0 to 5 to localized labels; they are readonly and set only in the static
		/// constructor.
		/// </summary>
		internal static readonly IReadOnlyDictionary<int, string> StreamSync, CompressSync;
		/// <summary>
		/// Runs once, before the first use of PropUtils, so all labels come from the resource
		/// culture that is current at that moment.
		/// </summary>
		static PropUtils()
		{
			StdPersonFields = new List<PersonFieldInfo>() {
				new PersonFieldInfo("name", Properties.Resources.PersonName, Properties.Resources.DefCategoryFIO),
				new PersonFieldInfo("surname", Properties.Resources.PersonFirstName, Properties.Resources.DefCategoryFIO),
				new PersonFieldInfo("patronymic", Properties.Resources.PersonPatromynic, Properties.Resources.DefCategoryFIO),
				new PersonFieldInfo("card_date", Properties.Resources.PersonCardIssueDate, Properties.Resources.DefCategoryPerson),
				new PersonFieldInfo("pin", Properties.Resources.PersonPinCode, Properties.Resources.DefCategoryPerson),
				new PersonFieldInfo("is_locked", Properties.Resources.PersonIsLocked, Properties.Resources.DefCategoryPerson),
				new PersonFieldInfo("is_apb", Properties.Resources.PersonHasAPB, Properties.Resources.DefCategoryPerson),
				new PersonFieldInfo("expired", Properties.Resources.PersonCardExpireDate, Properties.Resources.DefCategoryPerson),
				new PersonFieldInfo("tabnum", Properties.Resources.PersonPersonnelNumber, Properties.Resources.DefCategoryPerson),
				new PersonFieldInfo("external_id", Properties.Resources.PersonExternalId, Properties.Resources.DefCategoryPerson),
				new PersonFieldInfo("who_card", Properties.Resources.PersonWhoAssignedCard, Properties.Resources.DefCategoryPerson, QuadeDor.FieldModes.Hidden),
				new PersonFieldInfo("who_level", Properties.Resources.PersonWhoAssignedLevel, Properties.Resources.DefCategoryPerson, QuadeDor.FieldModes.Hidden),
				new PersonFieldInfo("card_loss", Properties.Resources.PersonCardLostTimes, Properties.Resources.DefCategoryPerson, QuadeDor.FieldModes.Hidden),
				new PersonFieldInfo("passport", Properties.Resources.PersonPassport, Properties.Resources.DefCategoryPerson),
				new PersonFieldInfo("phone", Properties.Resources.PersonPhone, Properties.Resources.DefCategoryPerson),
				new PersonFieldInfo("level_id", Properties.Resources.ExtraUILevels, Properties.Resources.DefCategoryPerson),
				new PersonFieldInfo("cards", Properties.Resources.ExtraUICards, Properties.Resources.DefCategoryPerson),
				new PersonFieldInfo("post", Properties.Resources.PersonPost, Properties.Resources.DefCategoryPerson),
				new PersonFieldInfo("teleph_work", Properties.Resources.PersonWorkPhone, Properties.Resources.DefCategoryPerson),
				new PersonFieldInfo("email", Properties.Resources.PersonEmail, Properties.Resources.DefCategoryPerson),
				new PersonFieldInfo("comment", Properties.Resources.PersonComment, Properties.Resources.DefCategoryPerson),
				new PersonFieldInfo("begin", Properties.Resources.PersonCardStartDate, Properties.Resources.DefCategoryPerson),
				new PersonFieldInfo("finished_at", Properties.Resources.PersonFireDate, Properties.Resources.DefCategoryPerson),
				new PersonFieldInfo("started_at", Properties.Resources.PersonHireDate, Properties.Resources.DefCategoryPerson),
				new PersonFieldInfo("auto_brand", Properties.Resources.PersonCarBrand, Properties.Resources.DefCategoryAuto, QuadeDor.FieldModes.Hidden),
				new PersonFieldInfo("auto_number", Properties.Resources.PersonCarRegNum, Properties.Resources.DefCategoryAuto, QuadeDor.FieldModes.Hidden),
				new PersonFieldInfo("drivers_licence", Properties.Resources.PersonDriversLicence, Properties.Resources.DefCategoryAuto, QuadeDor.FieldModes.Hidden),
				new PersonFieldInfo("person", Properties.Resources.PersonVisitorPerson, Properties.Resources.DefCategoryVisitor, QuadeDor.FieldModes.Hidden),
				new PersonFieldInfo("visit_purpose", Properties.Resources.PersonVisitorPurpose, Properties.Resources.DefCategoryVisitor, QuadeDor.FieldModes.Hidden),
				new PersonFieldInfo("visit_document", Properties.Resources.PersonVisitorDocument, Properties.Resources.DefCategoryVisitor, QuadeDor.FieldModes.Hidden),
				new PersonFieldInfo("visit_birthplace", Properties.Resources.PersonVisitorBirthplace, Properties.Resources.DefCategoryVisitor, QuadeDor.FieldModes.Hidden),
				new PersonFieldInfo("visit_reg", Properties.Resources.PersonVisitorAddress, Properties.Resources.DefCategoryVisitor, QuadeDor.FieldModes.Hidden),
				new PersonFieldInfo("department", Properties.Resources.PersonVisitorDepartment, Properties.Resources.DefCategoryVisitor, QuadeDor.FieldModes.Hidden),
				new PersonFieldInfo("whence", Properties.Resources.PersonVisitorFrom, Properties.Resources.DefCategoryVisitor, QuadeDor.FieldModes.Hidden)
			};
			DepIcons = new List<Icon>() { Properties.Resources.icon_1_person_1, Properties.Resources.icon_1_person_2, Properties.Resources.icon_1_person_3, Properties.Resources.icon_1_person_4, Properties.Resources.icon_1_person_5, Properties.Resources.icon_1_person_6, Properties.Resources.icon_1_person_7, Properties.Resources.icon_1_person_8, Properties.Resources.icon_1_person_9, Properties.Resources.icon_1_person_10, Properties.Resources.icon_1_person_11, Properties.Resources.icon_1_person_12, Properties.Resources.icon_1_person_13, Properties.Resources.icon_1_person_14, Properties.Resources.icon_1_person_15, Properties.Resources.icon_2_guest_1, Properties.Resources.icon_2_guest_2, Properties.Resources.icon_2_guest_3, Properties.Resources.icon_2_guest_4, Properties.Resources.icon_3_car_1, Properties.Resources.icon_3_car_2, Properties.Resources.icon_3_car_3, Properties.Resources.icon_3_car_4, Properties.Resources.icon_3_car_5, Properties.Resources.icon_3_car_6, Properties.Resources.icon_3_car_7, Properties.Resources.icon_4_group_1, Properties.Resources.icon_4_group_2, Properties.Resources.icon_4_group_3, Properties.Resources.icon_4_group_4, Properties.Resources.icon_4_group_5, Properties.Resources.icon_4_group_6, Properties.Resources.icon_4_group_7, Properties.Resources.icon_4_group_8, Properties.Resources.icon_4_group_9 };
			StreamSync = new Dictionary<int, string>() {
				{ 0, Properties.Resources.CamsUIStream0 },
				{ 1, Properties.Resources.CamsUIStream1 },
				{ 2, Properties.Resources.CamsUIStream2 },
				{ 3, Properties.Resources.CamsUIStream3 },
				{ 4, Properties.Resources.CamsUIStream4 },
				{ 5, Properties.Resources.CamsUIStream5 }
			};
			CompressSync = new Dictionary<int, string>() {
				{ 0, Properties.Resources.CamsUICompress0 },
				{ 1, Properties.Resources.CamsUICompress1 },
				{ 2, Properties.Resources.CamsUICompress2 },
				{ 3, Properties.Resources.CamsUICompress3 },
				{ 4, Properties.Resources.CamsUICompress4 },
				{ 5, Properties.Resources.CamsUICompress5 }
			};
		}

		/// <summary>
		/// The dump path is am_&lt;prefix&gt;_obj.dmp next to the executable; FileMode.Create
		/// overwrites an earlier dump for the same prefix. The data written is the Base64 input as
		/// received, not the text decoded from it.
		/// </summary>
		private static void processDeserializeError(string prefix, string initialData, ITV.Misc.ContainingEventArgs<Exception> ex)
		{
			var dumpFile = string.Format(@"{0}\am_{1}_obj.dmp", Path.GetDirectoryName(Application.ExecutablePath), prefix);
			using (var fs = new FileStream(dumpFile, System.IO.FileMode.Create))
			using (var sw = new StreamWriter(fs))
			{
				sw.WriteLine(string.Format("Error during read of '{0}' core objects:", prefix));
				sw.WriteLine(ex.Data.Message);
				sw.WriteLine(string.Empty);
				sw.WriteLine("Source data dump:");
				sw.Write(initialData);
			}
		}
		/// <summary>
		/// Maps each of the four field modes to its localized label; any other value throws.
		/// </summary>
		internal static string GetPersonFieldModeFriendlyName(QuadeDor.FieldModes mode)
		{
			switch (mode)
			{
				case QuadeDor.FieldModes.Hidden:
					return Properties.Resources.UIFieldModeHidden;
				case QuadeDor.FieldModes.Readonly:
					return Properties.Resources.UIFieldModeReadonly;
				case QuadeDor.FieldModes.Full:
					return Properties.Resources.UIFieldModeFull;
				case QuadeDor.FieldModes.Required:
					return Properties.Resources.UIFieldModeRequired;
				default:
					throw new ArgumentOutOfRangeException(string.Format("Unknown field mode value '{0}'", mode));
			}
		}
		/// <summary>
		/// Sizes columns to their content, then widens any column narrower than its header text
		/// plus 10 pixels. Example: a header measuring 57.3 px needs int(67.3) = 67, so a 50 px
		/// column becomes 67. With autoOnlyForFirstColumn set, only column 0 is content-sized, but
		/// the header check still applies to every column.
		/// </summary>
		internal static void ResizeListColumsProperly(ListView listView, bool autoOnlyForFirstColumn = false)
		{
			// The Graphics object is needed only for MeasureString and is disposed after the loop.
			var g = listView.CreateGraphics();
			if (autoOnlyForFirstColumn)
				listView.AutoResizeColumn(0, ColumnHeaderAutoResizeStyle.ColumnContent);
			else
				listView.AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);
			foreach (ColumnHeader col in listView.Columns)
			{
				// The cast truncates, so the padding adds between 9 and 10 pixels to the measured
				// width.
				var colWidth = (int)(g.MeasureString(col.Text, listView.Font).Width + 10);
				if (col.Width < colWidth)
					col.Width = colWidth;
			}
			g.Dispose();
		}
		/// <summary>
		/// Converts Base64 to bytes, turns them into a string with Encoding.Default and
		/// deserializes that XML. Input that is not valid Base64 throws in FromBase64String before
		/// the error handler is attached, so no dump is written for it.
		/// </summary>
		internal static CoreObjectsList ExtractObjects(string objectsData, string coreObjTypePrefix)
		{
			var xmlSrl = new XmlStringSerializer<CoreObjectsList>(System.Text.Encoding.Default.GetString(System.Convert.FromBase64String(objectsData)));
			// Attached before Deserialize so that a failure during it is logged under the given
			// prefix.
			xmlSrl.OnError += (s, e) => processDeserializeError(coreObjTypePrefix, objectsData, e);
			// A null result becomes an empty list, so callers can enumerate Objects without a null
			// check.
			return xmlSrl.Deserialize() ?? new CoreObjectsList { Objects = new List<CoreObject>() };
		}
		/// <summary>
		/// Applies the settings only when minimum &lt;= maximum and value lies within that range;
		/// otherwise the spin is left unchanged. The order of steps gives the right result because
		/// the value is already known to be in range. Example: a 0..10 spin set to 20..30 with
		/// value 25 first gets Minimum 20 (which raises Maximum and Value to 20), then Maximum 30,
		/// then Value 25.
		/// </summary>
		internal static void SetupSpin(NumericUpDown spin, decimal value, decimal minimum, decimal maximum)
		{
			if (spin != null && minimum <= maximum && value <= maximum && value >= minimum)
			{
				spin.SuspendLayout();
				spin.Minimum = minimum;
				spin.Maximum = maximum;
				spin.Value = value;
				spin.ResumeLayout();
			}
		}
		internal static void SetItemInEnumCombo<E>(ComboBox combo, E expected)
			where E : Enum
		{
			// Every item is cast to EnumComboItem<E>, so an item of any other type throws
			// InvalidCastException; null items are skipped.
			foreach (EnumComboItem<E> combItem in combo.Items)
				if (combItem != null && combItem.Value.Equals(expected))
				{
					if (combo.SelectedItem != combItem)
						combo.SelectedItem = combItem;
					// Returns on the first match, so if values are duplicated the earlier item
					// wins.
					return;
				}
			// When nothing matches, the first item is selected; an empty combo keeps no selection.
			if (combo.Items.Count > 0)
				combo.SelectedIndex = 0;
		}
		/// <summary>
		/// Items with an empty CoreId stand for no object. A null or empty coreId selects the first
		/// of them. A non-empty coreId selects the matching item; if none matches, the last empty
		/// item is selected. If the combo has no empty item, it throws.
		/// </summary>
		internal static void SetItemInCoreObjCombo(ComboBox combo, string coreId)
		{
			CoreObject emptyItem = null;
			foreach (CoreObject coreObj in combo.Items)
			{
				if (string.IsNullOrEmpty(coreObj.CoreId))
				{
					emptyItem = coreObj;
					if (string.IsNullOrEmpty(coreId))
					{
						combo.SelectedItem = coreObj;
						return;
					}
				}
				if (!string.IsNullOrEmpty(coreId) && coreObj != null && coreObj.CoreId == coreId)
				{
					if (combo.SelectedItem != coreObj)
						combo.SelectedItem = coreObj;
					return;
				}
			}
			if (emptyItem == null)
				throw new ArgumentException("Empty object absent");
			combo.SelectedItem = emptyItem;
		}
		internal static void SetupNumberCombo(ComboBox combo, int min, int count, int? expectedValue)
		{
			// Reads the current selection before Clear removes it, so an existing choice survives
			// the rebuild when expectedValue is null.
			var value = expectedValue ?? (combo.SelectedItem as NumberComboItem)?.Number;
			// BeginUpdate and EndUpdate keep the list from redrawing while it is rebuilt.
			combo.BeginUpdate();
			combo.Items.Clear();
			combo.SelectedItem = null;
			// Adds count items numbered min to min + count - 1. Example: min 1, count 5, previous
			// selection 3 and expectedValue null gives items 1 to 5 with 3 selected.
			for (var i = 0; i < count; i++)
			{
				var item = new NumberComboItem(min + i);
				combo.Items.Add(item);
				if (value.HasValue && value.Value == (min + i))
					combo.SelectedItem = item;
			}
			// If the wanted value is outside the new range, the first item is chosen; with count 0
			// the combo stays empty with nothing selected.
			if (combo.SelectedItem == null && count > 0)
				combo.SelectedIndex = 0;
			combo.EndUpdate();
		}
	}
}

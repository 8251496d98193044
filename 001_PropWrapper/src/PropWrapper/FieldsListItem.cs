/*
 * Represents one field as a list row with three cells: description, friendly mode name and
 * category, with the mode cell colored by mode. The constructor fills the cells. Update later
 * changes mode or category in place, keeping cell text and color in step with the properties.
 * InjectToMessage writes the field's database name, mode and optional category into a message
 * under keys indexed by the caller's index.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ITV.Misc;

namespace PropWrapper
{
    internal sealed class FieldsListItem : ListViewItem
    {
        private readonly string _dbName;

        internal readonly bool IsFullSet;
        internal QuadeDor.FieldModes Mode { get; private set; }
        internal string Category { get; private set; }


        internal FieldsListItem(string dbName, string description, QuadeDor.FieldModes mode, string category)
            : base(description)
        {
            _dbName = dbName;
            // IsFullSet is false only for the names who_card and who_level; every other name gives
            // true.
            IsFullSet = _dbName != "who_card" && _dbName != "who_level";
            Mode = mode;
            Category = category ?? String.Empty;

            SubItems.Add(PropUtils.GetPersonFieldModeFriendlyName(Mode));
            SubItems.Add(Category);

            UseItemStyleForSubItems = false; //custom styling of specific cells
            SubItems[1].ForeColor = getColorByMode(Mode);
        }


        internal void InjectToMessage(Msg message, string exTable, bool hasCategory, int index)
        {
            // Keys are built from the table name and index, e.g. exTable "t" and index 2 give
            // "t.field.2" and "t.mode.2".
            message.SetParam(String.Format("{0}.field.{1}", exTable, index), _dbName);
            message.SetParamInt(String.Format("{0}.mode.{1}", exTable, index), (int) Mode);

            if (hasCategory)
                message.SetParam(String.Format("{0}.category.{1}", exTable, index), Category);
        }


        private static Color getColorByMode(QuadeDor.FieldModes mode)
        {
            switch (mode)
            {
                case QuadeDor.FieldModes.Hidden:
                    return Color.Gray;
                case QuadeDor.FieldModes.Readonly:
                    return Color.Blue;
                case QuadeDor.FieldModes.Full:
                    return Color.DarkGreen;
                case QuadeDor.FieldModes.Required:
                    return Color.Red;
                default:
                    // Any value outside the four named modes throws here, also during construction
                    // or Update.
                    throw new ArgumentOutOfRangeException(String.Format("Unknown field mode value '{0}'", mode));
            }
        }


        internal void Update(QuadeDor.FieldModes? mode, string category)
        {
            // A null argument leaves that property and its cell unchanged, so mode and category
            // can be updated separately.
            if (mode != null)
            {
                Mode = (QuadeDor.FieldModes) mode;
                SubItems[1].Text = PropUtils.GetPersonFieldModeFriendlyName(Mode);
                SubItems[1].ForeColor = getColorByMode(Mode);
            }

            if (category != null)
            {
                Category = category;
                SubItems[2].Text = Category;
            }
        }
    }
}

/*
 * Pairs a field mode with display text, so a combo box lists modes by description while code reads
 * the selected Mode.
 */
using ITV.Misc;

namespace PropWrapper
{
    internal sealed class FieldModeComboItem
    {
        private readonly string _description;

        internal readonly QuadeDor.FieldModes Mode;


        internal FieldModeComboItem(QuadeDor.FieldModes mode, string description)
        {
            Mode = mode;
            _description = description;
        }


        public override string ToString()
        {
            return _description;
        }
    }
}

/*
 * Provides helpers for the register settings windows: the register-type enum and its data size,
 * lookups from the QuadeDor shift, reverse and interpretation enums to localized resource strings,
 * and selection of a matching entry in a ComboBox filled with EnumComboItem wrappers. The
 * description helpers return an empty string for a value they do not list, while
 * GetRegisterDataSize throws instead.
 */
using System;
using System.Windows.Forms;
using PropWrapper.Properties;

namespace PropWrapper
{
    public static class WrapperUtils
    {
        public enum RegisterTypes
        {
            Invalid = -1,
            Coil = 0, // 1-as bitas, 1-bitas read/write (0xxxx)
            Discrete = 10000, // 1-as bitas, 1-bitas read-only (1xxxx)
            Input = 30000, // 2-jų baitų read-only (3xxxx)
            Holding = 40000 // 2-jų baitų read/write (4xxxx)
        }

        /// <summary>
        /// Coil and Discrete give 1 and Input and Holding give 2. Invalid, or any cast number
        /// outside the four listed values, throws.
        /// </summary>
        internal static int GetRegisterDataSize(RegisterTypes regType)
        {
            switch(regType)
            {
                case RegisterTypes.Coil:
                case RegisterTypes.Discrete: return 1;
                case RegisterTypes.Input:
                case RegisterTypes.Holding: return 2;
                default: throw new Exception($"Unexpected Register type {regType}");
            }
        }

        /// <summary>
        /// Left and Right map to their localized labels, and any other value gives an empty string.
        /// </summary>
        internal static string GetShiftDirDescription(QuadeDor.RegisterSettingsBase.ShiftOperation.Directions dir)
        {
            switch(dir)
            {
                case QuadeDor.RegisterSettingsBase.ShiftOperation.Directions.Left: return Resources.SCF_DIR_LEFT;
                case QuadeDor.RegisterSettingsBase.ShiftOperation.Directions.Right: return Resources.SCF_DIR_RIGHT;
                default: return string.Empty;
            }
        }

        /// <summary>
        /// The nine reverse modes map one to one onto REVERSE_0 through REVERSE_8, in the order of
        /// the cases.
        /// </summary>
        internal static string GetReverseDescription(QuadeDor.RegisterSettingsBase.ReverseOperation.Modes reverse)
        {
            switch(reverse)
            {
                case QuadeDor.RegisterSettingsBase.ReverseOperation.Modes.OverallPerBytes: return Resources.REVERSE_0;
                case QuadeDor.RegisterSettingsBase.ReverseOperation.Modes.OverallPerBits: return Resources.REVERSE_1;
                case QuadeDor.RegisterSettingsBase.ReverseOperation.Modes.BitsInBytes: return Resources.REVERSE_2;
                case QuadeDor.RegisterSettingsBase.ReverseOperation.Modes.BitsInWords: return Resources.REVERSE_3;
                case QuadeDor.RegisterSettingsBase.ReverseOperation.Modes.BytesInWords: return Resources.REVERSE_4;
                case QuadeDor.RegisterSettingsBase.ReverseOperation.Modes.BytesInDoubleWords: return Resources.REVERSE_5;
                case QuadeDor.RegisterSettingsBase.ReverseOperation.Modes.WordsInDoubleWords: return Resources.REVERSE_6;
                case QuadeDor.RegisterSettingsBase.ReverseOperation.Modes.BitsInDoubleWords: return Resources.REVERSE_7;
                case QuadeDor.RegisterSettingsBase.ReverseOperation.Modes.DoubleWords: return Resources.REVERSE_8;
                default: return string.Empty;
            }
        }

        /// <summary>
        /// This overload serves digital interpretations: the eight modes map onto INTERPRET_0
        /// through INTERPRET_7.
        /// </summary>
        internal static string GetInterpretationDescription(QuadeDor.DigitalRegisterSettings.Interpretations interpretation)
        {
            switch(interpretation)
            {
                case QuadeDor.DigitalRegisterSettings.Interpretations.TwoBytes: return Resources.INTERPRET_0;
                case QuadeDor.DigitalRegisterSettings.Interpretations.TwoBytesSigned: return Resources.INTERPRET_1;
                case QuadeDor.DigitalRegisterSettings.Interpretations.FourBytes: return Resources.INTERPRET_2;
                case QuadeDor.DigitalRegisterSettings.Interpretations.FourBytesSigned: return Resources.INTERPRET_3;
                case QuadeDor.DigitalRegisterSettings.Interpretations.FourBytesFloating: return Resources.INTERPRET_4;
                case QuadeDor.DigitalRegisterSettings.Interpretations.EightBytes: return Resources.INTERPRET_5;
                case QuadeDor.DigitalRegisterSettings.Interpretations.EightBytesSigned: return Resources.INTERPRET_6;
                case QuadeDor.DigitalRegisterSettings.Interpretations.EightFloating: return Resources.INTERPRET_7;
                default: return string.Empty;
            }
        }

        /// <summary>
        /// This overload serves flag interpretations and is chosen by the argument's enum type; the
        /// three flag modes map onto INTERPRET_F0 through INTERPRET_F2.
        /// </summary>
        internal static string GetInterpretationDescription(QuadeDor.FlagRegisterSettings.Interpretations interpretation)
        {
            switch(interpretation)
            {
                case QuadeDor.FlagRegisterSettings.Interpretations.OneFlag: return Resources.INTERPRET_F0;
                case QuadeDor.FlagRegisterSettings.Interpretations.EightFlags: return Resources.INTERPRET_F1;
                case QuadeDor.FlagRegisterSettings.Interpretations.SixteenFlags: return Resources.INTERPRET_F2;
                default: return string.Empty;
            }
        }


        /// <summary>
        /// Selects the item whose wrapped value equals expected, using Equals so enum values are
        /// compared rather than references. The foreach casts every item to EnumComboItem&lt;E&gt;,
        /// so a combo holding items of any other type throws InvalidCastException. If nothing
        /// matches, an unknown value falls back to the first item. An empty combo is left
        /// unchanged.
        /// </summary>
        internal static void SetItemInEnumCombo<E>(ComboBox combo, E expected)
            where E : Enum
        {
            foreach(EnumComboItem<E> item in combo.Items)
            {
                if(item == null)
                {
                    continue;
                }
                E current = item.Value;
                if(current.Equals(expected))
                {
                    // Assigns only when the selection differs, so an item that is already selected
                    // is left untouched.
                    if(combo.SelectedItem != item)
                    {
                        combo.SelectedItem = item;
                    }
                    return;
                }
            }

            if(combo.Items.Count > 0)
            {
                combo.SelectedIndex = 0;
            }
        }
    }

    /// <summary>
    /// Wraps an enum value for a ComboBox. The combo shows ToString when no display member is set,
    /// so users see the description while code reads Value.
    /// </summary>
    internal sealed class EnumComboItem<E>
        where E : Enum
    {
        internal readonly E Value;
        private readonly string _description;

        internal EnumComboItem(E value, string description)
        {
            this.Value = value;
            this._description = description;
        }

        public override string ToString()
        {
            return this._description;
        }
    }
}

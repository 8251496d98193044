/*
 * Keeps a finger choice and a print mask in step with ten buttons. FingerConverter lets bindings
 * move byte or int values into Finger and back. FingerSelector turns button clicks into
 * SelectedFinger, raises SelectedFingerChanged, and repaints every button from the two values
 * whenever either one is set.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace ExtentionLib.FingerprintsCapture
{
    /// <summary>A finger number (1..10), or as VisibleFingers a mask of them (bit n-1 for finger n).</summary>
    [TypeConverter(typeof(FingerConverter))]
    public enum Finger { Undefined = 0 }

    /// <summary>Lets the bindings pass the view-model's byte and int values to and from Finger.</summary>
    public class FingerConverter : EnumConverter
    {
        public FingerConverter() : base(typeof(Finger)) { }
        public override bool CanConvertFrom(ITypeDescriptorContext c, Type t) { return t == typeof(byte) || t == typeof(int) || base.CanConvertFrom(c, t); }
        public override bool CanConvertTo(ITypeDescriptorContext c, Type t) { return t == typeof(byte) || t == typeof(int) || base.CanConvertTo(c, t); }
        /// <summary>
        /// Any byte or int becomes a Finger, not only the named member: byte 3 gives (Finger)3.
        /// </summary>
        public override object ConvertFrom(ITypeDescriptorContext c, CultureInfo culture, object v)
        { return v is byte || v is int ? Enum.ToObject(typeof(Finger), v) : base.ConvertFrom(c, culture, v); }
        /// <summary>
        /// Back to byte or int, the enum's number goes through Convert.ChangeType, so Finger 7
        /// yields 7 of the requested type.
        /// </summary>
        public override object ConvertTo(ITypeDescriptorContext c, CultureInfo culture, object v, Type t)
        { return t == typeof(byte) || t == typeof(int) ? Convert.ChangeType((int)(Finger)v, t) : base.ConvertTo(c, culture, v, t); }
    }

    /// <summary>Ten finger buttons (finger1..finger10, left hand first): a click selects; fingers with a print are green.</summary>
    public class FingerSelector : UserControl
    {
        Finger _selected, _visible;
        readonly Button[] _buttons = new Button[10];

        public event EventHandler SelectedFingerChanged;

        public FingerSelector()
        {
            for (int i = 0; i < 10; i++)
            {
                // The for variable is shared by all iterations, so each click handler needs its
                // own copy; capturing i would see its final value 10 in every handler.
                int n = i + 1;
                // From the sixth button on, i / 5 adds a 40-pixel gap between the hands: finger 5
                // sits at x 230, finger 6 at x 320.
                _buttons[i] = new Button { Name = "finger" + n, Text = n.ToString(), Size = new Size(40, 60), Location = new Point(30 + i * 50 + (i / 5) * 40, 150) };
                _buttons[i].Click += (s, e) => SelectedFinger = (Finger)n;
                Controls.Add(_buttons[i]);
            }
        }

        public Finger SelectedFinger
        {
            get { return _selected; }
            set
            {
                // Setting the current finger again neither repaints nor raises
                // SelectedFingerChanged, so clicking the selected button does nothing.
                if (_selected == value) return;
                _selected = value;
                paint();
                SelectedFingerChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public Finger VisibleFingers
        {
            get { return _visible; }
            // Unlike SelectedFinger, this always repaints and raises no event.
            set { _visible = value; paint(); }
        }

        void paint()
        {
            for (int i = 0; i < 10; i++)
            {
                // Bit i lights finger i+1: a mask of 5 (binary 101) colours fingers 1 and 3.
                _buttons[i].BackColor = ((int)_visible >> i & 1) != 0 ? Color.LightGreen : SystemColors.Control;
                // Undefined matches no button, so no button is drawn flat.
                _buttons[i].FlatStyle = (int)_selected == i + 1 ? FlatStyle.Flat : FlatStyle.Standard;
            }
        }
    }
}

/*
 * Edits a weekly schedule made of seven IntervalControl rows, one per weekday, with two time
 * pickers and a block of colored radio buttons that stand for access types. SetPlanData enables
 * the radio buttons whose numbers are listed as available and loads each day's intervals from the
 * packed data; GetDataString collects them back, packs them and returns Base64 of the UTF-8 text.
 * When a row reports a selected interval, onIntervalChanged remembers that row, bounds and fills
 * the pickers, and checks the radio of the interval's type. Later picker edits are sent to that
 * row as minute-of-day borders, and _externalPickerChanges keeps programmatic picker updates from
 * being sent back.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using SharpUtils;

namespace QuadeDor
{
    public partial class ReaderPassControl : UserControl
    {
        /// <summary>
        /// True while this control sets picker values itself, so the ValueChanged handlers skip
        /// writing those values back into a row.
        /// </summary>
        private bool _externalPickerChanges;
        /// <summary>
        /// Row whose interval the pickers edit; null when none is selected.
        /// </summary>
        private Object _lastChangedItervalControl;

        public ReaderPassControl()
        {
            InitializeComponent();

            BackColor = ColorScheme.Get().MainBackColor;
            ForeColor = ColorScheme.Get().MainForeColor;

            // Calling the handler with null args disables both pickers until a row reports an
            // interval.
            _externalPickerChanges = true;
            onIntervalChanged(null, null);
            _externalPickerChanges = false;
        }

        internal void SetPlanData(String packedData, String avaliableAcsTypesData)
        {
            // The minimum type is always kept available, even when the list leaves it out.
            HashSet<int> _avaliableAcsTypesList = new HashSet<int>() { WrapperUtils.MinAcsTypeDigit};
            foreach (var acsTypeStr in avaliableAcsTypesData.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int acsTypeInt;
                // Entries that fail to parse or fall outside Min..Max are dropped; "3,,x" keeps 3
                // (if in range) and ignores the rest.
                if (Int32.TryParse(acsTypeStr, out acsTypeInt) && acsTypeInt >= WrapperUtils.MinAcsTypeDigit
                    && acsTypeInt <= WrapperUtils.MaxAcsTypeDigit)
                {
                    _avaliableAcsTypesList.Add(acsTypeInt);
                }
            }

            for (int _iter = WrapperUtils.MinAcsTypeDigit; _iter <= WrapperUtils.MaxAcsTypeDigit; ++_iter)
            {
                // Radios are found by name, "acsTypeRadio" plus the number; a number with no such
                // control is skipped.
                var controls = Controls.Find(String.Format("acsTypeRadio{0}", _iter), false);
                if (controls.Length == 1)
                {
                    controls.First().Enabled = _avaliableAcsTypesList.Contains(_iter);
                }
            }

            var _periodBorders = intervalMon.GetBorders();

            var _parsedData = AcsModesXmlHelper.Parse(packedData);
            intervalMon.Setup(_parsedData[DayOfWeek.Monday]);
            intervalTue.Setup(_parsedData[DayOfWeek.Tuesday]);
            intervalWed.Setup(_parsedData[DayOfWeek.Wednesday]);
            intervalThu.Setup(_parsedData[DayOfWeek.Thursday]);
            intervalFri.Setup(_parsedData[DayOfWeek.Friday]);
            intervalSat.Setup(_parsedData[DayOfWeek.Saturday]);
            intervalSun.Setup(_parsedData[DayOfWeek.Sunday]);
        }

        private void onIntervalChanged(object source, IntervalChangedArgs args)
        {
            _externalPickerChanges = true;

            intervalStartPicker.Enabled = (args != null);
            intervalEndPicker.Enabled = (args != null);

            _lastChangedItervalControl = (args == null) ? null : source;

            if (args != null)
            {
                Trace.WriteLine(String.Format("args: {0}-{1}-{2}; {3}-{4}-{5}",
                    args.MinBeginTime, args.BeginTime, args.MaxBeginTime,
                    args.MinEndTime, args.EndTime, args.MaxEndTime));
                // MinDate first moves a year back so the new MaxDate can't fall below the old
                // MinDate, which DateTimePicker rejects with an exception.
                intervalStartPicker.MinDate = DateTime.Now.AddYears(-1);
                intervalStartPicker.MaxDate = args.MaxBeginTime;
                intervalStartPicker.MinDate = args.MinBeginTime;

                intervalEndPicker.MinDate = DateTime.Now.AddYears(-1);
                intervalEndPicker.MaxDate = args.MaxEndTime;
                intervalEndPicker.MinDate = args.MinEndTime;

                // Values are set only after both bounds, so they land inside the new range.
                intervalStartPicker.Value = args.BeginTime;
                intervalEndPicker.Value = args.EndTime;

                // Checking the radio of the interval's type makes it the current selection
                // reported by GetCurrentAcsTypeParams.
                var controls = Controls.Find(String.Format("acsTypeRadio{0}", args.Source.AcsType), false);
                if (controls.Length == 1)
                {
                    (controls.First() as RadioButton).Checked = true;
                }
            }

            _externalPickerChanges = false;
        }

        internal Tuple<int, Color> GetCurrentAcsTypeParams()
        {
            // Returns the first checked radio in Controls order, with its Tag parsed as the type
            // number and its back color; null if none is checked.
            foreach (Control control in Controls)
            {
                if (control is RadioButton && (control as RadioButton).Checked)
                {
                    return Tuple.Create<int, Color>(Int32.Parse(control.Tag as String), control.BackColor);
                }
            }

            return null; 
        }

        internal String GetDataString()
        {
            var _data = new Dictionary<DayOfWeek, List<Interval>>();
            var _controls = new Dictionary<DayOfWeek, IntervalControl>()
            {
                { DayOfWeek.Monday, intervalMon },
                { DayOfWeek.Tuesday, intervalTue },
                { DayOfWeek.Wednesday, intervalWed },
                { DayOfWeek.Thursday, intervalThu },
                { DayOfWeek.Friday, intervalFri },
                { DayOfWeek.Saturday, intervalSat },
                { DayOfWeek.Sunday, intervalSun }
            };

            // Enum.GetValues yields all seven days, each with an entry in _controls.
            foreach (DayOfWeek _dayOfWeek in Enum.GetValues(typeof(DayOfWeek)))
            {
                _data[_dayOfWeek] = new List<Interval>(_controls[_dayOfWeek].GetIntervals());
            }

            var _tmp = _controls.First().Value.GetBorders();

            return Convert.ToBase64String(Encoding.UTF8.GetBytes(AcsModesXmlHelper.Pack(_data)));
        }

        private void onStartPickerValueChanged(object sender, EventArgs e)
        {
            if (!_externalPickerChanges)
            {
                // Time of day becomes minutes since midnight, e.g. 08:30 gives 510, applied as the
                // row's new left border.
                var _pickerValue = (int)intervalStartPicker.Value.TimeOfDay.TotalMinutes;
                if (_lastChangedItervalControl != null)
                {
                    var _interval = _lastChangedItervalControl as IntervalControl;
                    _interval.SetLeftBorder(_pickerValue);
                }
            }
        }

        private void onIntervalEndPickerValueChanged(object sender, EventArgs e)
        {
            if (!_externalPickerChanges)
            {
                // Same conversion as the start picker, applied as the right border; 17:45 gives
                // 1065.
                var _pickerValue = (int)intervalEndPicker.Value.TimeOfDay.TotalMinutes;
                if (_lastChangedItervalControl != null)
                {
                    var _interval = _lastChangedItervalControl as IntervalControl;
                    _interval.SetRightBorder(_pickerValue);
                }
            }
        }
    }
}

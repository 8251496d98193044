/*
 * Lets the user pick a begin and an end date-time through two pickers and moves that range to and
 * from a text of the form "begin+end". SetupDateTimes parses such a text into the pickers, and
 * GetDataString writes it back in the same format. The two change handlers keep begin from passing
 * end by tying each picker's limit to the other's value.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;

namespace QuadeDor
{
    /// <summary>
    /// Контрол для настройки диапазона дат
    /// </summary>
    public partial class DateTimeRangeControl : UserControl
    {
        /// <summary>
        /// Outer limits of the range: MIN is the begin picker's lowest date and MAX the end
        /// picker's highest, and both serve as the fallback range in SetupDateTimes.
        /// </summary>
        static readonly DateTime MIN_DATE_TIME = new DateTime(2000, 1, 1, 0, 0, 0);
        static readonly DateTime MAX_DATE_TIME = new DateTime(2057, 1, 1, 0, 0, 0);
        /// <summary>
        /// Resolves to "dd-MM-yy HH:mm:ss". It is used for both parsing and writing, so a stored
        /// text reads back unchanged; the on-screen format is set separately in the constructor.
        /// </summary>
        static readonly string DATE_TIME_FORMAT = string.Format("{0} {1}", "dd-MM-yy", "HH:mm:ss");

        /// <summary>
        /// Контрол для настройки диапазона дат
        /// </summary>
        public DateTimeRangeControl()
        {
            InitializeComponent();
            dateTimeBeginPicker.MinDate = MIN_DATE_TIME; 
            dateTimeEndPicker.MaxDate = MAX_DATE_TIME; 

            // Replaces the designer's custom format with the current culture's full date-time
            // pattern, for display only.
            dateTimeBeginPicker.CustomFormat = CultureInfo.CurrentCulture.DateTimeFormat.FullDateTimePattern;
            dateTimeEndPicker.CustomFormat = CultureInfo.CurrentCulture.DateTimeFormat.FullDateTimePattern;
            BackColor = SharpUtils.ColorScheme.Get().MainBackColor;
            ForeColor = SharpUtils.ColorScheme.Get().MainForeColor;
        }

        /// <summary>
        /// Установить отображение
        /// </summary>
        /// <param name="timesString">строка из начального и конечного времени разделенные +</param>
        internal void SetupDateTimes(string timesString)
        {
            var times = timesString.Split(new char[] { '+' });
            DateTime min;
            DateTime max;

            // A wrong part count or any parse failure falls back to the full MIN..MAX range. The
            // current culture, with two-digit years read as 2000..2099 (the pickers' range).
            var culture = (CultureInfo)CultureInfo.CurrentCulture.Clone();
            culture.DateTimeFormat.Calendar.TwoDigitYearMax = 2099;
            if (times.Length != 2 ||
                !DateTime.TryParseExact(times[0], DATE_TIME_FORMAT, culture, DateTimeStyles.None, out min) ||
                !DateTime.TryParseExact(times[1], DATE_TIME_FORMAT, culture, DateTimeStyles.None, out max))
            {
                min = MIN_DATE_TIME;
                max = MAX_DATE_TIME;
            }
            // The cross limits are set before the values so that each value lies inside its
            // picker's range; assigning the values then fires the change handlers, which set the
            // same limits again.
            dateTimeBeginPicker.MaxDate = max;
            dateTimeEndPicker.MinDate = min;
            dateTimeBeginPicker.Value = min;
            dateTimeEndPicker.Value = max;
        }

        private void onDateTimeBeginChanged(object sender, EventArgs e)
        {
            // Raising the begin value raises the end picker's lower limit.
            dateTimeEndPicker.MinDate = dateTimeBeginPicker.Value;
        }

        private void dateTimeEndChanged(object sender, EventArgs e)
        {
            dateTimeBeginPicker.MaxDate = dateTimeEndPicker.Value;
        }

        internal string GetDataString()
        {
            // Example result: "05-03-21 14:30:00+06-03-21 09:00:00".
            return string.Join("+", new List<string> { dateTimeBeginPicker.Value.ToString(DATE_TIME_FORMAT), dateTimeEndPicker.Value.ToString(DATE_TIME_FORMAT) });
        }
    }
}

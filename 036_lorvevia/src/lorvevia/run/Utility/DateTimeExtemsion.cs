using System;

namespace lorvevia.run.Utility
{
    /// <summary>
    /// Расширение типа DateTime
    /// </summary>
    internal static class DateTimeExtemsion
    {
        /// <summary>
        /// Округление значения даты в сторону увеличения до значения span (delta)
        /// </summary>
        /// <remarks>
        /// In the .NET System.DateTime class, the following rounding/truncating functions are missing:
        /// Truncate(), Floor(), Ceiling(), and Round(). This class tries to cover up this shortcoming.
        /// </remarks>
        /// <param name="time">округляемое значение</param>
        /// <param name="span">значение, на котороем округляем, например, время соответсвующее интервалу в 5 минут</param>
        /// <returns>округленная дата и время</returns>
        internal static DateTime Ceiling(this DateTime time, TimeSpan span)
        {
            // Rounds up to the next multiple of span measured from tick zero; an exact multiple
            // stays unchanged. With a 5-minute span, 10:01 becomes 10:05 and 10:05 stays 10:05. A
            // zero span divides by zero.
            return new DateTime((time.Ticks + span.Ticks - 1) / span.Ticks * span.Ticks);
        }

        /// <summary>
        /// Опциональная функция для преобразования времени к формату лога
        /// </summary>
        /// <param name="time">дата и время, значения для сравнения и логирования</param>
        /// <returns>форматированная строка в формат лога</returns>
        internal static string ToSQLString(this DateTime time)
        {
            // Keeps only hundredths of a second, so sub-10 ms differences vanish in the text.
            return time.ToString("yyyy-MM-ddTHH:mm:ss.ff");
        }

        /// <summary>
        /// Перегрузка предыдущей функции, в случае если приходит нулабельный объект
        /// </summary>
        /// <param name="time">дата и время, значения для сравнения и логирования</param>
        /// <param name="defaultValue">дата и время, значения по-умолчанию, если time равно null</param>
        /// <returns>форматированная строка в формат лога</returns>
        internal static string ToSQLString(this DateTime? time, DateTime defaultValue = new DateTime())
        {
            // A null value is replaced before formatting; without an argument it becomes
            // DateTime.MinValue.
            time = time ?? defaultValue;
            return time.Value.ToSQLString();
        }
    }
}

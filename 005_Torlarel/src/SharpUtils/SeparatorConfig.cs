#region Usings

using System;

#endregion

namespace SharpUtils
{
    /// <summary>
    /// Статический класс для хранения констант разделителей.
    /// </summary>
    internal static class SeparatorConfig
    {
        #region constants

        /// <summary>
        /// Разделитель типов данных в CII.
        /// Данный разделитель разделяет типы данных о классах, которые находятся в двоичном буфере.
        /// </summary>
        internal static readonly Char CII_TYPE_DELIM = (Char) 0x01;

        /// <summary>
        /// Разделитель имени типа данных от параметров в CII.
        /// Данный разделитель разделяет имя типа класса и список его параметров.
        /// </summary>
        internal static readonly Char CII_PARAM_NAME_DELIM = (Char) 0x02;

        /// <summary>
        /// Разделитель имен параметров класса в CII.
        /// Данный разделитель разделяет имена параметров для каждого типа класса,
        /// которые находятся в двоичном буфере.
        /// </summary>
        internal static readonly Char CII_PARAM_NAMES_DELIM = (Char) 0x03;

        /// <summary>
        /// Разделитель между параметрами экземпляра класса.
        /// Данный разделитель разделяет параметры для каждого из экземпляров класса,
        /// которые находятся в двоичном буфере.
        /// </summary>
        internal static readonly Char CII_PARAM_DELIM = (Char) 0x04;

        /// <summary>
        /// Разделитель между экземплярами класса.
        /// Данный разделитель разделяет параметры для каждого из экземпляров класса,
        /// которые находятся в двоичном буфере.
        /// </summary>
        internal static readonly Char CII_INSTANCE_DELIM = (Char) 0x05;

        /// <summary>
        /// Разделитель между смежными группами данных (часто разделитель строк).
        /// </summary>
        internal static readonly Char SEPARATOR1 = (Char) 0x01;

        /// <summary>
        /// Разделитель данных внутри групп (часто разделитель данных).
        /// </summary>
        internal static readonly Char SEPARATOR2 = (Char) 0x02;

        /// <summary>
        /// Разделитель данных для второго уровня данных (часто разделитель данных).
        /// </summary>
        internal static readonly Char SEPARATOR3 = (Char) 0x03;

        #endregion
    }
}

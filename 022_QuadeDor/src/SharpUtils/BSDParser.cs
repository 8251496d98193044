namespace SharpUtils
{
    ////////////////////////////
    // Работа с BSD-файлом в формате BCD
    ////////////////////////////
    public static class BSDParser
    {
        ////////////////////////////
        // Преобразует байт из BCD-формата (для BSD-файла) в нормальный, как в C-шном формате
        ////////////////////////////
        public static byte fromBCD(byte x)
        {
            // The high nibble is the tens digit and the low nibble is the ones digit, so 0x42
            // gives 4*10 + 2 = 42.
            byte ten = (byte) ((x & 0xF0) >> 4);
            byte one = (byte) (x & 0x0F);
            // A nibble above 9 is not a BCD digit and causes an ArgumentException.
            if (ten >= 10 || one >= 10) throw new System.ArgumentException();
            return (byte) (one + 10 * ten);
        }

        ////////////////////////////
        // Преобразует байт в BCD-формат
        ////////////////////////////
        public static byte toBCD(byte x)
        {
            // Only 0 to 99 fit in two BCD digits; for example 42 becomes 0x42.
            if (x > 99) throw new System.ArgumentException();
            return (byte) ((x % 10) + ((x / 10) << 4));
        }
    } // class of BSDParser
} // namespace SharpUtils

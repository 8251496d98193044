namespace QuadeDor.zalrifen_run.Utils
{
    internal static class StringUtils
    {
        /// <summary>A card number as the device holds it: ASCII text, zero-padded at the end.</summary>
        internal static string CardNumberToString(byte[] data)
        {
            return System.Text.Encoding.ASCII.GetString(data).TrimEnd('\0');
        }
    }

    /// <summary>Joins the parts appended to it with a separator.</summary>
    internal class ParamStringBuilder
    {
        private readonly string _separator;
        private readonly System.Text.StringBuilder _builder = new System.Text.StringBuilder();

        internal ParamStringBuilder(string separator)
        {
            _separator = separator;
        }

        internal void Append(string value)
        {
            if (_builder.Length > 0) _builder.Append(_separator);
            _builder.Append(value);
        }

        public override string ToString()
        {
            return _builder.ToString();
        }
    }
}

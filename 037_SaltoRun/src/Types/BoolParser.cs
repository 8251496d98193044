namespace Salto.Run.Types
{
    public static class BoolParser
    {
        /// <summary>
        /// Convert xml. "0"/"1" to bool.
        /// </summary>
        /// <param name="str">"0"/"1"</param>
        /// <returns>False if "0", else True</returns>
        public static bool Parse(string str)
        {
            // Only "0" (after trimming) is false, so any other text, including "", is true. A null
            // string throws.
            return str.Trim() == "0" ? false : true;
        }

        /// <summary>
        /// Convert bool to xml
        /// </summary>
        /// <param name="value">The value to be converted</param>
        /// <returns>Result</returns>
        public static string ToString(bool value)
        {
            return value ? "1" : "0"; 
        }
    }
}

using System.Drawing;
using System.Globalization;
using System.Resources;
using System.Runtime.CompilerServices;

namespace ExtentionLib.Properties
{
    /// <summary>The strings and image of Resources.resx.</summary>
    internal class Resources
    {
        private static ResourceManager resourceMan;
        internal static ResourceManager ResourceManager =>
            resourceMan ?? (resourceMan = new ResourceManager("ExtentionLib.Properties.Resources", typeof(Resources).Assembly));
        internal static CultureInfo Culture { get; set; }
        private static string S([CallerMemberName] string name = null) => ResourceManager.GetString(name, Culture);

        internal static string ATTACH_CARD => S();
        internal static string CARDS_IS_NOT_EMPTY => S();
        internal static string CARD_BLOCK_IS => S();
        internal static string CARD_BLOCK_WRITED => S();
        internal static string CARD_BLOCK_WRITED_FAIL => S();
        internal static string CONNECT_DONE => S();
        internal static string CONNECT_FAIL => S();
        internal static string LOGIN_FAIL => S();
        internal static string NEW_KEY_WRITED => S();
        internal static string NO_CARD => S();
        internal static string NO_DATA => S();
        internal static string READ_CARD_BLOCK => S();
        internal static string READ_CARD_BLOCK_FAIL => S();
        internal static string RECONNECT => S();
        internal static string SAVE_PARAMS => S();
        internal static string SECTOR_KEY_WRITED_FAIL => S();
        internal static string SELECT_CARD => S();
        internal static string USER_CARDS_IS_EMPTY => S();
        internal static string WRONG_CODE_LENGTH => S();
        internal static string WRONG_PWD1 => S();
        internal static string WRONG_PWD2 => S();
        internal static Bitmap write_card => (Bitmap)ResourceManager.GetObject("write_card", Culture);
    }
}

/*
 * Lazily builds one set of back and fore colors for main, list, tree and tab page controls, taken
 * from the scheme CtrlColorScheme.Open reads under the name "wrapper_cs". Each pair falls back to
 * a fixed default when the scheme or its section is null. Later calls reuse the first instance, so
 * the file is not read again after the first Get.
 */
using System.Drawing;
using Newtonsoft.Json;

namespace SharpUtils
{
    class ColorScheme
    {
        static ColorScheme _instance;

        internal readonly Color MainBackColor;
        internal readonly Color MainForeColor;

        internal readonly Color ListBackColor;
        internal readonly Color ListForeColor;

        internal readonly Color TreeBackColor;
        internal readonly Color TreeForeColor;

        internal readonly Color TabPageBackColor;
        internal readonly Color TabPageForeColor;

        ColorScheme(CtrlColorScheme jsonScheme)
        {
            // The fallbacks match CtrlColorScheme's own defaults for Main, ListView and TreeView.
            // TabPage, however, falls back to AliceBlue rather than InactiveBorder.
            MainBackColor = jsonScheme != null && jsonScheme.Main != null
                ? jsonScheme.Main.BackColor : Color.FromArgb(206, 206, 255);
            MainForeColor = jsonScheme != null && jsonScheme.Main != null
                ? jsonScheme.Main.ForeColor : SystemColors.WindowText;

            ListBackColor = jsonScheme != null && jsonScheme.ListView != null
                ? jsonScheme.ListView.BackColor : Color.AliceBlue;
            ListForeColor = jsonScheme != null && jsonScheme.ListView != null
                ? jsonScheme.ListView.ForeColor : SystemColors.WindowText;

            TreeBackColor = jsonScheme != null && jsonScheme.TreeView != null
                ? jsonScheme.TreeView.BackColor : Color.AliceBlue;
            TreeForeColor = jsonScheme != null && jsonScheme.TreeView != null
                ? jsonScheme.TreeView.ForeColor : SystemColors.WindowText;

            TabPageBackColor = jsonScheme != null && jsonScheme.TabPage != null
                ? jsonScheme.TabPage.BackColor : Color.AliceBlue;
            TabPageForeColor = jsonScheme != null && jsonScheme.TabPage != null
                ? jsonScheme.TabPage.ForeColor : SystemColors.WindowText;
        }

        internal static ColorScheme Get()
        {
            // The instance is created on the first call without any locking and kept for the rest
            // of the process.
            if(_instance == null)
                _instance = new ColorScheme(CtrlColorScheme.Open("wrapper_cs"));

            return _instance;
        }
    }
}

/*
 * Holds back, fore and optional extra colors for nine control groups and loads them from a JSON
 * ".ccs" file in the executing assembly's folder. Open returns the constructor's defaults when the
 * file is missing, cannot be read or parsed, or deserializes to null, so callers always receive an
 * instance. The four custom sets default to null.
 */
using System.Reflection;
using System.IO;
using System.Drawing;
using Newtonsoft.Json;
using System;

namespace SharpUtils
{
    [Serializable]
    internal class CtrlColorScheme
    {
        internal class ColorSet
        {
            [JsonProperty]
            internal readonly Color BackColor;

            [JsonProperty]
            internal readonly Color ForeColor;

            [JsonProperty]
            internal readonly Color? ExtraColor;

            /// <summary>
            /// ForeColor is not a parameter, so every set made here starts with the window text
            /// color.
            /// </summary>
            public ColorSet(Color backColor, Color? extraColor = null)
            {
                BackColor = backColor;
                ForeColor = SystemColors.WindowText;
                ExtraColor = extraColor;
            }
        }

        [JsonProperty]
        internal readonly ColorSet Main;

        [JsonProperty]
        internal readonly ColorSet ListView;

        [JsonProperty]
        internal readonly ColorSet TreeView;

        [JsonProperty]
        internal readonly ColorSet PropertyGrid;

        [JsonProperty]
        internal readonly ColorSet TabPage;

        [JsonProperty]
        internal readonly ColorSet Custom1;

        [JsonProperty]
        internal readonly ColorSet Custom2;

        [JsonProperty]
        internal readonly ColorSet Custom3;

        [JsonProperty]
        internal readonly ColorSet Custom4;

        internal CtrlColorScheme()
        {
            Main = new ColorSet(Color.FromArgb(206, 206, 255), null);

            ListView = new ColorSet(Color.AliceBlue, null);

            TreeView = new ColorSet(Color.AliceBlue, null);

            PropertyGrid = new ColorSet(SystemColors.GradientActiveCaption,
                SystemColors.GradientInactiveCaption);

            TabPage = new ColorSet(SystemColors.InactiveBorder, null);

            Custom1 = null;
            Custom2 = null;
            Custom3 = null;
            Custom4 = null;
        }

        internal static CtrlColorScheme Open(string fileName)
        {
            var exeFile = Assembly.GetExecutingAssembly().Location;
            // An empty fileName uses the assembly's own name. For Tool.exe in folder dir, an empty
            // name gives dir\Tool.ccs and "wrapper_cs" gives dir\wrapper_cs.ccs.
            var csjFile = string.Format("{0}\\{1}.ccs", Path.GetDirectoryName(exeFile),
                string.IsNullOrEmpty(fileName) ? Path.GetFileNameWithoutExtension(exeFile) : fileName);

            if (!File.Exists(csjFile))
                return new CtrlColorScheme();

            // Any exception from reading or deserializing is swallowed and replaced by the
            // defaults.
            try
            {
                using (var sr = new StringReader(File.ReadAllText(csjFile)))
                    return ((JsonSerializer.Create()).Deserialize(sr, typeof(CtrlColorScheme)) as CtrlColorScheme)
                        ?? new CtrlColorScheme();
            }
            catch
            {
                return new CtrlColorScheme();
            }
        }
    }
}

/*
 * Control color sets loaded from a JSON file that sits next to the assembly, with built-in
 * defaults. Open builds the file path, returns a default scheme if the file is missing, and
 * otherwise deserializes it with Newtonsoft.Json. Any failure while reading, or a null result,
 * also gives the default scheme, so callers always get an object.
 */
using Newtonsoft.Json;
using System;
using System.Drawing;
using System.IO;
using System.Reflection;

namespace SharpUtils
{
    //////////////////////////////////////////    
    //               КЛАССЫ
    //////////////////////////////////////////
    [Serializable]
    internal class CtrlColorScheme
    {
        /// <summary>
        /// One set of colors for a control kind: background, text and an optional extra color.
        /// </summary>
        internal class ColorSet
        {
            [JsonProperty]
            internal readonly Color BackColor, ForeColor;

            [JsonProperty]
            internal readonly Color? ExtraColor;

            /// <summary>
            /// Only the background and extra colors come from the arguments; the text color is
            /// fixed here.
            /// </summary>
            public ColorSet(Color backColor, Color? extraColor = null)
            {
                BackColor  = backColor;
                ForeColor  = SystemColors.WindowText; // тоже можно сделать настраиваемым, но смысла не вижу
                ExtraColor = extraColor;
            }
        } // class of ColorSet

        /// <summary>
        /// Each set has a default value that applies whenever no file is read; the Custom sets stay
        /// null unless a file supplies them.
        /// </summary>
        [JsonProperty]
        internal readonly ColorSet
            Main = new ColorSet(Color.FromArgb(206, 206, 255)),
            ListView = new ColorSet(Color.AliceBlue),
            TreeView = new ColorSet(Color.AliceBlue), 
            PropertyGrid = new ColorSet(SystemColors.GradientActiveCaption, SystemColors.GradientInactiveCaption),
            TabPage = new ColorSet(SystemColors.InactiveBorder),
            Custom1 = null,
            Custom2 = null,
            Custom3 = null,
            Custom4 = null; // плюс на будущее

        internal CtrlColorScheme() { }

        // "Десериализация" схемы раскраски из конфигурации приложения
        internal static CtrlColorScheme Open(string fileName)
        {
            // This is the location of the assembly that holds this code, which is not always the
            // started executable.
            string exeFile       = Assembly.GetExecutingAssembly().Location;
            string exeDir        = Path.GetDirectoryName(exeFile);
            string exeName       = Path.GetFileNameWithoutExtension(exeFile);
            // If fileName is empty, the assembly name is used instead: for "C:\App\tool.dll" and
            // an empty fileName the path is "C:\App\tool.ccs".
            string ctrlColorFile = $"{exeDir}\\{(string.IsNullOrEmpty(fileName) ? exeName : fileName)}.ccs"; // если не указано - берём имя EXE-файла
            
            // A missing file is not an error; it yields the defaults.
            if (!File.Exists(ctrlColorFile)) // если нет схемы - получим схему по умолчанию
                return new CtrlColorScheme();
            try
            {
                using StringReader stringReader = new StringReader(File.ReadAllText(ctrlColorFile));
                // The cast with as turns a null or wrong-typed result into null, which is then
                // replaced by the default scheme.
                return JsonSerializer.Create().Deserialize(stringReader, typeof(CtrlColorScheme)) as CtrlColorScheme ?? new CtrlColorScheme();
            }
            catch { return new CtrlColorScheme(); }
        }
    }
}

/*
 * Decodes a Base64 string using the system default encoding, parses the text as XML and maps each
 * Options child's guid attribute to a PersonOptions parsed from that element. A blank text or a
 * root with another name yields an empty dictionary.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml.Linq;

namespace QuadeDor.jalrofen_run
{
    static class PersonOptionsExtractor
    {
        internal static void Extract(string paramTextBase64, out Dictionary<Guid, PersonOptions> options)
        {
            // Invalid Base64 throws here, outside the try block, before options is assigned.
            string paramText = Encoding.Default.GetString(Convert.FromBase64String(paramTextBase64));

            options = new Dictionary<Guid, PersonOptions>();

            if (string.IsNullOrWhiteSpace(paramText))
                return;

            // Any exception, including one from an Options element with no guid attribute, stops
            // the loop silently, and entries added before it are kept.
            try
            {
                XElement root = XElement.Parse(paramText);

                if (root.Name != Consts.JALROFEN_EXT_ROOT)
                    return;

                foreach (XElement element in root.Elements(Consts.OPTIONS))
                {
                    Guid guid;
                    string guidTemp = element.Attribute(Consts.GUID).Value;

                    if (!Guid.TryParse(guidTemp, out guid))
                        continue;

                    // When a guid appears twice, the later element overwrites the earlier one.
                    options[guid] = PersonOptions.Parse(element);
                }
            }
            catch
            {
            }
        }
    }
}

/*
 * Decodes a Base64 text with the system default code page and parses it as XML when its root is
 * JalrofenExtRoot. Each Options child whose guid attribute parses as a Guid is stored under that
 * Guid. A later duplicate overwrites an earlier one, and any XML error stops parsing while keeping
 * the entries already added.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml.Linq;
using ITV.Misc;

namespace QuadeDor.jalrofen_run
{
    static class PersonOptionsExtractor
    {
        internal static void Extract(string paramTextBase64, out Dictionary<Guid, PersonOptions> options)
        {
            // Invalid Base64 throws here, outside the try, so the exception reaches the caller.
            string paramText = Encoding.Default.GetString(Convert.FromBase64String(paramTextBase64));
            options = new Dictionary<Guid, PersonOptions>();

            if(string.IsNullOrWhiteSpace(paramText))
                return;

            try
            {
                XElement root = XElement.Parse(paramText);
                if (root.Name == "JalrofenExtRoot")
                {
                    foreach (var userOptions in root.Elements(XName.Get("Options")))
                    {
                        Guid guid;
                        // A missing guid attribute throws here; the empty catch then ends the loop
                        // and keeps the options already added.
                        string gs = userOptions.Attribute(XName.Get("guid")).Value;
                        if (Guid.TryParse(gs, out guid))
                        {
                            options[guid] = PersonOptions.Parse(userOptions);
                        }
                    }
                }
            }
            catch { }
        }
    }
}

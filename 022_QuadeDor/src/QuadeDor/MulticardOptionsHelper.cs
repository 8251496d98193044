/*
 * Stores a swipe count for each card group id as Base64-encoded XML with one Group element per
 * entry, using the system default text encoding in both directions. Extract reverses Pack but
 * keeps only entries whose id is among the groups passed in.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace QuadeDor
{
    internal static class MulticardOptionsHelper
    {
        private const string HIKVISION_MCO_ROOT = @"HikvisionDoorMulticardRoot";
        private const string GROUP = @"Group";
        private const string ID = @"id";
        private const string SWIPE_TIMES = @"swipe_times";

        /// <summary>
        /// List order and duplicates are kept as given; an empty list yields just the root element.
        /// </summary>
        internal static string Pack(List<Tuple<string, int>> groupToSwipeTimes)
        {
            var xml = new XElement(HIKVISION_MCO_ROOT);

            for (int i = 0; i < groupToSwipeTimes.Count; ++i)
            {
                var groupPrm = groupToSwipeTimes[i];

                var group = new XElement(GROUP);

                group.Add(new XAttribute(ID, groupPrm.Item1));
                group.Add(new XAttribute(SWIPE_TIMES, groupPrm.Item2.ToString()));

                xml.Add(group);
            }

            return Convert.ToBase64String(
                System.Text.Encoding.Default.GetBytes(xml.ToString()));
        }

        /// <summary>
        /// Base64 decoding happens outside the try, so malformed or null input throws to the
        /// caller, while XML errors are swallowed and leave the groups already read. Entries are
        /// dropped when the id is missing, when swipe_times is missing or not an integer, or when
        /// the id is not in existedGrousp.
        /// </summary>
        internal static void Extract(
            IEnumerable<string> existedGrousp,
            string paramTextBase64,
            out List<Tuple<string, int>> groupToSwipeTimes)
        {
            string paramText =
                System.Text.Encoding.Default.GetString(
                    Convert.FromBase64String(paramTextBase64));

            groupToSwipeTimes = new List<Tuple<string, int>>();

            if (String.IsNullOrWhiteSpace(paramText))
                return;

            try
            {
                XElement xml = XElement.Parse(paramText);

                if (xml.Name != HIKVISION_MCO_ROOT)
                    return;

                var sources = xml.Elements(GROUP).ToList();
                for (int k = 0; k < sources.Count; ++k)
                {
                    var id = sources[k].Attribute(ID);
                    var swipeTimes = sources[k].Attribute(SWIPE_TIMES);

                    int times;
                    if (swipeTimes != null
                        && Int32.TryParse(swipeTimes.Value, out times)
                        && id != null
                        && existedGrousp.Contains(id.Value))
                    {
                        groupToSwipeTimes.Add(new Tuple<string, int>(id.Value, times));
                    }
                }
            }
            catch { }
        }
    }
}

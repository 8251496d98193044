using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Linq;

namespace QuadeDor
{
    /// <summary>
    /// A person's options on one access controller. The "dorderix_ext" value is Base64 (the machine's code page) of
    /// HikvisionExtRoot holding one element a controller, named by its type: guid, AuthPassword, LeaderCard, CardType,
    /// MaxSwipeTimes and VerifyMode attributes, and a Groups element listing the card groups (Group, a guid each).
    /// </summary>
    internal class PersonOptions : ICloneable
    {
        internal string AuthPassword { get; set; } = "";
        internal bool LeaderCard { get; set; }
        /// <summary>1 normal, 2 disabled, 3 blacklist, 4 patrol, 5 duress, 6 super, 7 visitor.</summary>
        internal int CardType { get; set; } = 1;
        /// <summary>0: no limit.</summary>
        internal int MaxSwipeTimes { get; set; }
        /// <summary>Empty: the device's own mode.</summary>
        internal string VerifyMode { get; set; } = "";
        internal List<Guid> Groups { get; set; } = new List<Guid>();

        public object Clone()
        {
            var o = (PersonOptions)MemberwiseClone();
            o.Groups = new List<Guid>(Groups);
            return o;
        }

        /// <summary>Options by controller guid; an entry that cannot be read is left out.</summary>
        internal static Dictionary<Guid, PersonOptions> Extract(string paramTextBase64)
        {
            var result = new Dictionary<Guid, PersonOptions>();
            try
            {
                XElement root = XElement.Parse(Encoding.Default.GetString(Convert.FromBase64String(paramTextBase64)));
                if (root.Name == Consts.HIKVISION_EXT_ROOT)
                    foreach (XElement e in root.Elements())
                        try
                        {
                            result[(Guid)e.Attribute(Consts.GUID)] = new PersonOptions
                            {
                                AuthPassword = (string)e.Attribute(Consts.AUTH_PASSWORD) ?? "",
                                LeaderCard = (bool)e.Attribute(Consts.LEADER_CARD),
                                CardType = (int)e.Attribute(Consts.CARD_TYPE),
                                MaxSwipeTimes = (int)e.Attribute(Consts.MAX_SWIPE_TIMES),
                                VerifyMode = (string)e.Attribute(Consts.VERIFY_MODE) ?? "",
                                Groups = e.Elements(Consts.GROUPS).Elements(Consts.GROUP).Select(g => (Guid)g).ToList()
                            };
                        }
                        catch (Exception) { }
            }
            catch (Exception) { }
            return result;
        }

        internal XElement ToXml(string acsType, Guid guid)
        {
            return new XElement(acsType, new XAttribute(Consts.GUID, guid), new XAttribute(Consts.AUTH_PASSWORD, AuthPassword),
                new XAttribute(Consts.LEADER_CARD, LeaderCard), new XAttribute(Consts.CARD_TYPE, CardType),
                new XAttribute(Consts.MAX_SWIPE_TIMES, MaxSwipeTimes), new XAttribute(Consts.VERIFY_MODE, VerifyMode),
                new XElement(Consts.GROUPS, Groups.Select(g => new XElement(Consts.GROUP, g))));
        }
    }
}

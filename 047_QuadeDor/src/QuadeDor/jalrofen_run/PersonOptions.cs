/*
 * Holds per-person identification settings and builds them from either a module message carrying
 * DEF_* defaults or an XML element's attributes. Both parsers start from the constructor defaults
 * and fall back per field when a value is missing, blank or unparseable. They then pass the result
 * through correct. GetXAttributes writes the same attribute names that Parse(XElement) reads, so
 * options can be stored as XML and read back.
 */
using System;
using System.Xml.Linq;

using QuadeDor.jalrofen_run.SDK.Data;

namespace QuadeDor.jalrofen_run
{
    class PersonOptions : ICloneable
    {
        #region Fields

        internal bool Identify { get; set; }
        internal bool IdentifyFace { get; set; }
        internal bool IsAdmin { get; set; }
        internal bool Blacklist { get; set; }
        internal bool SkipFlag { get; set; }
        internal int SecurityLevel { get; set; }
        internal int AuthMode { get; set; }

        #endregion

        /// <summary>
        /// These defaults equal the fallbacks that the two Parse methods pass to parseAttribute.
        /// </summary>
        public PersonOptions()
        {
            Identify = true;
            IdentifyFace = true;
            IsAdmin = false;
            Blacklist = false;
            SecurityLevel = 5;
            AuthMode = 0;
            SkipFlag = false;
        }

        /// <summary>
        /// Returns def when the attribute is absent, empty or whitespace, or when parseFunc rejects
        /// its text; otherwise returns the parsed value.
        /// </summary>
        private static T parseAttribute<T>(XElement element, string attrName, parseFunc<T> parseFunc, T def)
        {
            XAttribute itm = element.Attribute(attrName);
            if (itm == null || string.IsNullOrWhiteSpace(itm.Value))
                return def;
            T parseTemp;
            if (!parseFunc.Invoke(itm.Value, out parseTemp))
                return def;
            return parseTemp;
        }

        /// <summary>
        /// Follows the same rules as the XML overload, reading a named message parameter instead of
        /// an attribute.
        /// </summary>
        private static T parseAttribute<T>(ITV.Misc.Msg peremeters, string paramName, parseFunc<T> parseFunc, T def)
        {
            string inVal = peremeters.GetParam(paramName);
            if (string.IsNullOrWhiteSpace(inVal))
                return def;
            T parseTemp;
            if (!parseFunc.Invoke(inVal, out parseTemp))
                return def;
            return parseTemp;
        }

        internal static PersonOptions Parse(ITV.Misc.Msg parametes)
        {
            PersonOptions temp = new PersonOptions();

            // The 1:N settings arrive as integers and any value above zero enables them, so "2"
            // gives true and "0" or "-1" gives false. Missing or non-numeric text falls back to 1,
            // which gives true.
            temp.Identify = parseAttribute(parametes, IntellectConsts.Params.DEF_FP_1_N, new parseFunc<int>(int.TryParse), 1) > 0;
            temp.IdentifyFace = parseAttribute(parametes, IntellectConsts.Params.DEF_FACE_1_N, new parseFunc<int>(int.TryParse), 1) > 0;
            // Admin, blacklist and skip flag are never taken from the message and always stay
            // false here.
            temp.IsAdmin = false;
            temp.Blacklist = false;
            temp.SecurityLevel = parseAttribute(parametes, IntellectConsts.Params.DEF_SECL, new parseFunc<int>(int.TryParse), 5);
            temp.AuthMode = parseAttribute(parametes, IntellectConsts.Params.DEF_AUTH, new parseFunc<int>(int.TryParse), 0);
            temp.SkipFlag = false;

            // Runs after every field is set, so an out-of-range DEF_SECL such as 12 still ends as
            // 5.
            correct(temp);
            return temp;
        }

        /// <summary>
        /// Out-of-range values are reset to their defaults. The security level must be 1..9, so 0
        /// or 12 become 5. An auth mode rejected by JalrofenAuthType.IsValid becomes 0.
        /// </summary>
        private static void correct(PersonOptions temp)
        {
            if (temp.SecurityLevel < 1 || temp.SecurityLevel > 9)
                temp.SecurityLevel = 5;
            if (!JalrofenAuthType.IsValid(temp.AuthMode))
                temp.AuthMode = 0;
        }

        internal static PersonOptions Parse(XElement root)
        {
            PersonOptions temp = new PersonOptions();

            // bool.TryParse accepts only true or false, ignoring case, so an attribute of "1"
            // falls back to the default.
            temp.Identify = parseAttribute(root, "Identify", new parseFunc<bool>(bool.TryParse), true);
            temp.IdentifyFace = parseAttribute(root, "IdentifyFace", new parseFunc<bool>(bool.TryParse), true);
            temp.IsAdmin = parseAttribute(root, "IsAdmin", new parseFunc<bool>(bool.TryParse), false);
            temp.Blacklist = parseAttribute(root, "Blacklist", new parseFunc<bool>(bool.TryParse), false);
            temp.SecurityLevel = parseAttribute(root, "SecurityLevel", new parseFunc<int>(int.TryParse), 5);
            temp.AuthMode = parseAttribute(root, "AuthMode", new parseFunc<int>(int.TryParse), 0);
            temp.SkipFlag = parseAttribute(root, "SkipFlag", new parseFunc<bool>(bool.TryParse), false);

            correct(temp);
            return temp;
        }

        /// <summary>
        /// These names must stay in step with Parse(XElement), which reads them back. XAttribute
        /// writes bools as lowercase true/false, which bool.TryParse accepts.
        /// </summary>
        internal XAttribute[] GetXAttributes()
        {
            return new XAttribute[]{
                new XAttribute("Identify", Identify),
                new XAttribute("IdentifyFace", IdentifyFace),
                new XAttribute("IsAdmin", IsAdmin),
                new XAttribute("Blacklist", Blacklist),
                new XAttribute("SecurityLevel", SecurityLevel),
                new XAttribute("AuthMode", AuthMode),
                new XAttribute("SkipFlag", SkipFlag),
            };
        }

        /// <summary>
        /// Matches the signatures of int.TryParse and bool.TryParse, so those methods can be passed
        /// in directly.
        /// </summary>
        private delegate bool parseFunc<T>(string source, out T result);

        #region ICloneable Members

        /// <summary>
        /// All seven properties are value types, so the copy shares no state with the original.
        /// </summary>
        public object Clone()
        {
            return new PersonOptions()
            {
                Identify = Identify,
                IdentifyFace = IdentifyFace,
                IsAdmin = IsAdmin,
                Blacklist = Blacklist,
                SecurityLevel = SecurityLevel,
                AuthMode = AuthMode,
                SkipFlag = SkipFlag,
            };
        }

        #endregion
    }
}

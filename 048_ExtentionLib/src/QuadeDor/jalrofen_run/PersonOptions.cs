/*
 * Holds one person's access settings and builds them from one of two sources: a Msg parameter set
 * with def_ names, or the attributes of an XML element. Both Parse overloads fill each field
 * through parseAttribute, which falls back to a default when the value is missing, blank or not
 * parsable. They then call correct, which forces SecurityLevel into 1..9 and AuthMode to a key
 * known to JalrofenAuthType. GetXAttributes writes the same fields under the Consts names that
 * Parse(XElement) reads, so its output can be parsed back. Clone returns a copy made field by
 * field.
 */
using System;
using System.Xml.Linq;
using ITV.Misc;

namespace QuadeDor.jalrofen_run
{
    /// <summary>
    /// Внутренний класс, хранящий настройки
    /// </summary>
    class PersonOptions : ICloneable
    {
        internal bool Identify { get; set; }
        internal bool IdentifyFace { get; set; }
        internal bool IsAdmin { get; set; }
        internal bool Blacklist { get; set; }
        internal bool SkipFlag { get; set; }
        internal int SecurityLevel { get; set; }

        /// <summary>
        /// Must be a key that JalrofenAuthType.IsValid accepts (0..25); any other value becomes 0.
        /// </summary>
        internal int AuthMode { get; set; }

        /// <summary>
        /// These defaults equal the fallback values that both Parse overloads pass, so a person
        /// with no stored settings gets the same options either way.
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

        private delegate bool parseFunc<T>(string source, out T result);

        /// <summary>
        /// Returns def when the attribute is absent or blank, and also when parseFunc rejects the
        /// text; for example, SecurityLevel="abc" gives 5.
        /// </summary>
        private static T parseAttribute<T>(XElement element, string attrName, parseFunc<T> parseFunc, T def)
        {
            var attr = element.Attribute(attrName);
            if (attr == null || string.IsNullOrWhiteSpace(attr.Value))
                return def;

            T result;
            return parseFunc(attr.Value, out result) ? result : def;
        }

        private static T parseAttribute<T>(ITV.Misc.Msg peremeters, string paramName, parseFunc<T> parseFunc, T def)
        {
            string param = peremeters.GetParam(paramName);
            if (string.IsNullOrWhiteSpace(param))
                return def;

            T result;
            return parseFunc(param, out result) ? result : def;
        }

        internal static PersonOptions Parse(Msg parametes)
        {
            // Fingerprint and face identification arrive here as integers, and any value above 0
            // enables them, so "0" or "-1" disables and a missing value enables. The admin,
            // blacklist and skip flags have no parameter and stay false.
            var options = new PersonOptions()
            {
                Identify = parseAttribute<int>(parametes, "def_fp_1_n", int.TryParse, 1) > 0,
                IdentifyFace =  parseAttribute<int>(parametes, "def_face_1_n", int.TryParse, 1) > 0,
                IsAdmin = false,
                Blacklist = false,
                SecurityLevel = parseAttribute<int>(parametes, "def_secl", int.TryParse, 5),
                AuthMode = parseAttribute<int>(parametes, "def_auth", int.TryParse, 0),
                SkipFlag = false
            };

            correct(options);

            return options;
        }

        private static void correct(PersonOptions options)
        {
            // Levels outside the range, such as 0 or 12, are reset to 5 rather than clamped to the
            // nearest bound.
            if (options.SecurityLevel < 1 || options.SecurityLevel > 9)
                options.SecurityLevel = 5;

            // Any mode missing from the JalrofenAuthType table, such as 26 or -1, falls back to
            // mode 0.
            if (!SDK.Data.JalrofenAuthType.IsValid(options.AuthMode))
                options.AuthMode = 0;
        }

        /// <summary>
        /// Booleans must be text that bool.TryParse accepts, meaning true or false in any case, so
        /// "1" falls back to the default.
        /// </summary>
        internal static PersonOptions Parse(XElement root)
        {
            var options = new PersonOptions()
            {
                Identify = parseAttribute<bool>(root, Consts.IDENTIFY, bool.TryParse, true),
                IdentifyFace = parseAttribute<bool>(root, Consts.IDENTIFY_FACE, bool.TryParse, true),
                IsAdmin = parseAttribute<bool>(root, Consts.IS_ADMIN, bool.TryParse, false),
                Blacklist = parseAttribute<bool>(root, Consts.BLACKLIST, bool.TryParse, false),
                SecurityLevel = parseAttribute<int>(root, Consts.SECURITY_LEVEL, int.TryParse, 5),
                AuthMode = parseAttribute<int>(root, Consts.AUTH_MODE, int.TryParse, 0),
                SkipFlag = parseAttribute<bool>(root, Consts.SKIP_FLAG, bool.TryParse, false)
            };

            correct(options);

            return options;
        }

        /// <summary>
        /// XAttribute writes the booleans as lowercase "true" and "false", which bool.TryParse
        /// reads back in Parse(XElement).
        /// </summary>
        internal XAttribute[] GetXAttributes()
        {
            return new XAttribute[] {
                new XAttribute(Consts.IDENTIFY, Identify),
                new XAttribute(Consts.IDENTIFY_FACE, IdentifyFace),
                new XAttribute(Consts.IS_ADMIN, IsAdmin),
                new XAttribute(Consts.BLACKLIST, Blacklist),
                new XAttribute(Consts.SECURITY_LEVEL, SecurityLevel),
                new XAttribute(Consts.AUTH_MODE, AuthMode),
                new XAttribute(Consts.SKIP_FLAG, SkipFlag)
            };
        }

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
                SkipFlag = SkipFlag
            };
        }
    }
}

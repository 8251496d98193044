/*
 * XML shape of one access entry with its keys and attributes. Two entries are equal when all
 * attributes match, Type ignoring case, and they hold the same keys in any order.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

using lorvevia.run.Utility;

namespace lorvevia.run.Protocol.Impl
{
    public class Access
    {
        [XmlElement("KEY")]
        public KeyIdBase[] Keys
        {
            get;
            set;
        }

        [XmlAttribute("ACCESS_ID")]
        public string Id
        {
            get;
            set;
        }

        [XmlAttribute("NAME")]
        public string Name
        {
            get;
            set;
        }

        [XmlAttribute("TYPE")]
        public string Type
        {
            get;
            set;
        }

        [XmlAttribute("TEMPORARY")]
        public string Temporary
        {
            get;
            set;
        }

        [XmlAttribute("TEMP_CODE")]
        public string Code
        {
            get;
            set;
        }

        public override bool Equals(object obj)
        {
            var access = obj as Access;
            if (access != null)
                return Equals(access);
            return base.Equals(obj);
        }

        public bool Equals(Access access)
        {
            if (access == null)
                return false;
            // Keys are compared after sorting by Id, so array order does not matter. Type is
            // compared in upper case.
            return access.Id == Id && access.Code == Code && access.Name == Name && access.Temporary == Temporary && access.Type.ToUpper().Equals(Type.ToUpper()) && getKeys().SequenceEqual(access.getKeys());
        }
        
        private IEnumerable<KeyIdBase> getKeys()
        {
            // A null key array counts as empty, so null and an empty array compare equal.
            return Keys == null ? Enumerable.Empty<KeyIdBase>() : Keys.OrderBy(k => k.Id).ToList();
        }

        /// <summary>
        /// Uses the same sorted keys and upper-cased Type as Equals, so equal entries hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            var keysHash = HashCodeUtility.GetHashForObjects(getKeys());
            return HashCodeUtility.GetHashForObjects(keysHash, Id, Code, Name, Temporary, Type.ToUpper());
        }
    }
}

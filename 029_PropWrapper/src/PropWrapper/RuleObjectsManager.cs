/*
 * Defines the XML shape of a list of core objects: a CoreObjects root holding Object elements,
 * each read into a RuleObject from its id and name attributes.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

namespace PropWrapper
{
    [Serializable]
    [XmlRoot("CoreObjects")]
    public class RulesList
    {
        [XmlElement("Object", Type = typeof(RuleObject))]
        public List<RuleObject> Objects { get; set; }
    }

    [Serializable]
    public class RuleObject
    {
        [XmlAttribute("id")]
        public string CoreId { get; set; }
        [XmlAttribute("name")]
        public string CoreName { get; set; }

        /// <summary>
        /// Starts with empty strings rather than null. XmlSerializer needs this parameterless
        /// constructor.
        /// </summary>
        public RuleObject()
        {
            this.CoreId = string.Empty;
            this.CoreName = string.Empty;
        }

        public RuleObject(string coreId, string coreName)
        {
            this.CoreId = coreId;
            this.CoreName = coreName;
        }

        public override string ToString()
        {
            return this.CoreName;
        }
    }
}

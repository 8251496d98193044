using System.Xml.Serialization;

using lorvevia.run.Utility;

namespace lorvevia.run.Protocol.Impl
{
    /// <summary>
    /// Base of every key record, where identity is the KEY_ID string.
    /// </summary>
    public class KeyIdBase
    {
        [XmlAttribute("KEY_ID")]
        public string Id { get; set; }

        public override bool Equals(object obj)
        {
            var key = obj as KeyIdBase;
            return key != null && key.Id == Id;
        }

        public override int GetHashCode()
        {
            return HashCodeUtility.Hash(Id);
        }
    }

    /// <summary>
    /// A key known to the cabinet with its name.
    /// </summary>
    public class NamedKey : KeyIdBase
    {
        [XmlAttribute("KEY_NAME")]
        public string Name { get; set; }

        public override bool Equals(object obj)
        {
            var key = obj as NamedKey;
            return key != null && base.Equals(key) && key.Name == Name;
        }

        public override int GetHashCode()
        {
            return HashCodeUtility.GetHashForObjects(base.GetHashCode(), Name);
        }
    }

    [XmlRoot("ROOT", IsNullable = false)]
    public class NamedKeys
    {
        [XmlElement("KEY")]
        public NamedKey[] Items { get; set; }
    }
}

using System.Xml.Serialization;

using lorvevia.run.Utility;

namespace lorvevia.run.Protocol.Impl
{
    /// <summary>
    /// One key place of a block: the key it holds (empty Id when none), whether the key is fixed,
    /// the place's error code and its optical sensor ("ON"/"OFF").
    /// </summary>
    public class KeyPlace : NamedKey
    {
        [XmlAttribute("BLOCK")]
        public int Block { get; set; }

        [XmlAttribute("KEYPLACE")]
        public int Place { get; set; }

        [XmlAttribute("FIX_KEY")]
        public string FixKey { get; set; }

        [XmlAttribute("ERROR")]
        public int Error { get; set; }

        [XmlAttribute("OPTO_SENSOR")]
        public string OptoSensor { get; set; }

        public override bool Equals(object obj)
        {
            var place = obj as KeyPlace;
            return place != null && base.Equals(place) && place.Block == Block && place.Place == Place && place.FixKey == FixKey && place.Error == Error && place.OptoSensor == OptoSensor;
        }

        public override int GetHashCode()
        {
            return HashCodeUtility.GetHashForObjects(base.GetHashCode(), Block, Place, FixKey, Error, OptoSensor);
        }
    }

    [XmlRoot("ROOT", IsNullable = false)]
    public class KeyPlaces
    {
        [XmlElement("KEYPLACE")]
        public KeyPlace[] Items { get; set; }
    }
}

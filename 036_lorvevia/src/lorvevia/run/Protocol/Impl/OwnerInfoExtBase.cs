/*
 * Adds address, phone and four extra info fields to the owner names. Equality and hashing extend
 * the name comparison with each of these fields, compared exactly. Owner and OwnerInfoExt build on
 * this class.
 */
using System;
using System.Xml.Serialization;

using lorvevia.run.Utility;

namespace lorvevia.run.Protocol.Impl
{
    public abstract class OwnerInfoExtBase : OwnerInfoBase
    {
        [XmlAttribute("EXTR_INFO1")]
        public string ExtrInfo1
        {
            get;
            set;
        }

        [XmlAttribute("EXTR_INFO2")]
        public string ExtrInfo2
        {
            get;
            set;
        }

        [XmlAttribute("EXTR_INFO3")]
        public string ExtrInfo3
        {
            get;
            set;
        }

        [XmlAttribute("EXTR_INFO4")]
        public string ExtrInfo4
        {
            get;
            set;
        }

        [XmlAttribute("ADDRESS")]
        public string Address
        {
            get;
            set;
        }

        [XmlAttribute("PHONE1")]
        public string Phone1
        {
            get;
            set;
        }

        [XmlAttribute("PHONE2")]
        public string Phone2
        {
            get;
            set;
        }

        /// <summary>
        /// Each extra field starts empty rather than null, so records missing an attribute compare
        /// equal to ones with it empty.
        /// </summary>
        public OwnerInfoExtBase()
        {
            Address = string.Empty;
            ExtrInfo1 = string.Empty;
            ExtrInfo2 = string.Empty;
            ExtrInfo3 = string.Empty;
            ExtrInfo4 = string.Empty;
            Phone1 = string.Empty;
            Phone2 = string.Empty;
        }

        public override bool Equals(object obj)
        {
            var owner = obj as OwnerInfoExtBase;
            if (owner != null)
                return Equals(owner);
            return base.Equals(obj);
        }

        /// <summary>
        /// The base call first checks the Id and names, including the blank first-name rule, before
        /// the fields here.
        /// </summary>
        public bool Equals(OwnerInfoExtBase owner)
        {
            return owner != null && base.Equals(owner) && owner.Address == Address && owner.ExtrInfo1 == ExtrInfo1 && owner.ExtrInfo2 == ExtrInfo2 && owner.ExtrInfo3 == ExtrInfo3 && owner.ExtrInfo4 == ExtrInfo4 &&
                owner.Phone1 == Phone1 && owner.Phone2 == Phone2;
        }

        /// <summary>
        /// The hash covers the same fields that Equals compares.
        /// </summary>
        public override int GetHashCode()
        {
            return HashCodeUtility.GetHashForObjects(base.GetHashCode(), Address, ExtrInfo1, ExtrInfo2, ExtrInfo3, ExtrInfo4, Phone1, Phone2);
        }
    }

}

using ITV.Misc;
using ITV.Serialization;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Serialization;

namespace QuadeDor.StorageObjects
{
    [Serializable]
    public class PINRepeatValidationData
    {
        /// <summary>Validation by using PinCode</summary>
        [XmlAttribute]
        public bool Use { get; set; }
        /// <summary>Count of attempt</summary>
        [XmlAttribute]
        public int Count { get; set; }
        /// <summary>Length of PinCode</summary>
        [XmlAttribute]
        public int Length { get; set; }
        /// <summary>Flag, that defines should leading zeros to be ignored in processing</summary>
        [XmlAttribute]
        public bool SkipLeadingZeros { get; set; }
        /// <summary>Flag, that defines which length to use, in or out</summary>
        [XmlAttribute]
        public bool Inside { get; set; }
    }
    [Serializable]
    public class PINMirrorValidationData
    {
        /// <summary>Validation by using PinCode</summary>
        [XmlAttribute]
        public bool Use { get; set; }
        /// <summary>Length of PinCode</summary>
        [XmlAttribute]
        public int Length { get; set; }
        /// <summary>Flag, that defines should leading zeros to be ignored in processing</summary>
        [XmlAttribute]
        public bool SkipLeadingZeros { get; set; }
        /// <summary>Flag, that defines which length to use, in or out</summary>
        [XmlAttribute]
        public bool Inside { get; set; }
    }
    [Serializable]
    public class PINIncrementValidationData
    {
        /// <summary>Validation by using PinCode</summary>
        [XmlAttribute]
        public bool Use { get; set; }
        /// <summary>Length of PinCode</summary>
        [XmlAttribute]
        public int Length { get; set; }
        /// <summary>Mode of increment</summary>
        [XmlAttribute]
        public IncrementModes Mode { get; set; }
        /// <summary>Flag, that defines should leading zeros to be ignored in processing</summary>
        [XmlAttribute]
        public bool SkipLeadingZeros { get; set; }
        /// <summary>Flag, that defines which length to use, in or out</summary>
        [XmlAttribute]
        public bool Inside { get; set; }
    }

    [Serializable]
    public class PINBlacklistValidationData
    {
        /// <summary>Validation by using PinCode</summary>
        [XmlAttribute]
        public bool Use { get; set; }
        /// <summary>Pin-codes, that forbidden</summary>
        [XmlElement(Type = typeof(string))]
        public HashSet<string> Blacklist { get; set; }

        public PINBlacklistValidationData()
        {
            // Never null after construction, even when the XML has no entries.
            this.Blacklist = new HashSet<string>();
        }
    }
    
    /// <summary>Data, connected with pin-code generator</summary>
    [Serializable]
    public class PINGeneratorData
    {
        /// <summary>Validation by using PinCode</summary>
        [XmlAttribute]
        public bool Use { get; set; }
        /// <summary>Since v5.13:GUID of g-l record, responsible for pin-generator hardware</summary>
        [XmlAttribute]
        public Guid GeneratorGuid { get; set; }
        /// <summary>Since v5.13: SIMPLE, RS, ETHERNET</summary>
        [XmlAttribute]
        public string GeneratorType { get; set; }
        ///<summary>Since v5.13: guid or port</summary>
        [XmlAttribute]
        public string GeneratorId { get; set; }
        /// <summary>Forbid manual pin code input</summary>
        [XmlAttribute]
        public bool GeneratorOnly { get; set; }
        /// <summary>Clear pincode, entered manually before receive acceptance result from device</summary>
        [XmlAttribute]
        public bool AllowClean { get; set; }
        /// <summary>Force PIN and bell buttons visibility (ignores user access level)</summary>
        [XmlAttribute]
        public bool ForceShow { get; set; }
    }

    [Serializable, XmlRoot("PINCodeSettings")]
    public class PINCodeSettings
    {
        /// <summary>Mode of input</summary>
        [XmlAttribute]
        public PINInputModes Mode { get; set; }
        /// <summary>Mode, responsible for handling leading zeros</summary>
        [XmlAttribute]
        public PINLeadingZerosModes LeadingZeros { get; set; }
        /// <summary>Meaning of range. Minimum</summary>
        [XmlAttribute]
        public uint RangeMin { get; set; }
        /// <summary>Meaning of range. Maximum</summary>
        [XmlAttribute]
        public uint RangeMax { get; set; }
        /// <summary>Repeat validation data</summary>
        [XmlElement("RepeatValidation", Type = typeof(PINRepeatValidationData))]
        public PINRepeatValidationData Repeat { get; set; }
        /// <summary>Mirror validation data</summary>
        [XmlElement("MirrorValidation", Type = typeof(PINMirrorValidationData))]
        public PINMirrorValidationData Mirror { get; set; }
        /// <summary>Increment validation data</summary>
        [XmlElement("IncrementValidation", Type = typeof(PINIncrementValidationData))]
        public PINIncrementValidationData Increment { get; set; }
        /// <summary>Blacklist validation data</summary>
        [XmlElement("BlacklistValidation", Type = typeof(PINBlacklistValidationData))]
        public PINBlacklistValidationData Blacklist { get; set; }
        /// <summary>Data, connected with pin-code generator</summary>
        [XmlElement("PinGenerator", Type = typeof(PINGeneratorData))]
        public PINGeneratorData PinGenerator { get; set; }

        /// <summary>Sets default values for properties</summary>
        private void setDefaults()
        {
            this.Mode = PINInputModes.Unlimited;
            this.LeadingZeros = PINLeadingZerosModes.Ignore;
            // Default range 1000..9999 gives four-digit codes.
            this.RangeMin = 1000;
            this.RangeMax = 9999;
            this.Repeat = new PINRepeatValidationData();
            this.Mirror = new PINMirrorValidationData();
            this.Increment = new PINIncrementValidationData();
            this.Blacklist = new PINBlacklistValidationData();
            this.PinGenerator = new PINGeneratorData();
        }

        /// <summary>Ctor</summary>
        public PINCodeSettings()
        {
            this.setDefaults();
        }

        /// <summary>Ctor</summary>
        internal PINCodeSettings(string param)
        {
            if (!this.Update(param))
                this.setDefaults();
        }

        /// <summary>
        /// Returns the allowed PIN length as (min, max) and whether only digits are allowed.
        /// </summary>
        internal Tuple<int, int> GetMinMaxLength(out bool isDigital)
        {
            switch (this.Mode)
            {
                case PINInputModes.Unlimited:
                    isDigital = false;
                    return Tuple.Create(0, 255);

                case PINInputModes.Length3:
                case PINInputModes.Length4:
                case PINInputModes.Length5:
                case PINInputModes.Length6:
                case PINInputModes.Length7:
                case PINInputModes.Length8:
                case PINInputModes.Length9:
                    isDigital = true;
                    // The digit modes' numeric values are taken as the length, so Length4 must
                    // stay equal to 4, and so on.
                    return Tuple.Create((int)this.Mode, (int)this.Mode);

                case PINInputModes.Range:
                    isDigital = true;
                    // Lengths come from the decimal text, e.g. range 500..12000 gives (3, 5).
                    return Tuple.Create(this.RangeMin.ToString().Length, this.RangeMax.ToString().Length);
            }

            // Reached only for a mode not handled above.
            throw new InvalidOperationException("Bad mode!");
        }

        internal bool Update(string param)
        {
            // Throws on text that is not valid base64; only a null result from the serializer
            // returns false.
            var pinSettings = new XmlStringSerializer<PINCodeSettings>(Encoding.Default.GetString(Convert.FromBase64String(param))).Deserialize();

            if (pinSettings == null)
                return false;
            
            this.Mode = pinSettings.Mode;
            this.LeadingZeros = pinSettings.LeadingZeros;
            // Min and max are swapped if stored in reverse, e.g. 9999 and 1000 become 1000..9999.
            this.RangeMin = Math.Min(pinSettings.RangeMin, pinSettings.RangeMax);
            this.RangeMax = Math.Max(pinSettings.RangeMin, pinSettings.RangeMax);

            // An empty range is widened by one, e.g. 5000..5000 becomes 5000..5001. At
            // uint.MaxValue the increment wraps to 0.
            if (this.RangeMin == this.RangeMax)
                this.RangeMax++;

            // Missing sections get fresh objects so callers never check for null.
            this.Repeat = pinSettings.Repeat ?? new PINRepeatValidationData();
            this.Mirror = pinSettings.Mirror ?? new PINMirrorValidationData();
            this.Increment = pinSettings.Increment ?? new PINIncrementValidationData();
            this.Blacklist = pinSettings.Blacklist ?? new PINBlacklistValidationData();
            this.PinGenerator = pinSettings.PinGenerator ?? new PINGeneratorData();
            return true;
        }
    }
}

/*
 * Holds the validation settings for the two card fields, facility and code, per card type, and
 * loads them from a Base64-encoded XML string. CardFieldSettings carries one field's mode, numeric
 * Min/Max and pattern, and can reset itself from a per-mode table. CardsSettings owns two such
 * objects plus the card type and amount limits. Construction first fills defaults through
 * setDefaults, then Update copies a decoded source into the existing field objects in place, so
 * callers keeping references to FacilitySettings or CodeSettings see the new values.
 */
using ITV.Misc;
using ITV.Serialization;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Serialization;

namespace QuadeDor.StorageObjects
{
    /// <summary>Settings of card fields</summary>
    [Serializable, XmlRoot("CardsSettings")]
    public class CardFieldSettings
    {
        [XmlAttribute]
        public CardFieldModes Mode { get; set; }
        [XmlAttribute]
        public decimal Min;
        [XmlAttribute]
        public decimal Max;
        [XmlAttribute]
        public string Pattern;

        /// <summary>
        /// Per-mode defaults used by SetDefaults; only the first row for a mode is consulted.
        /// Example: HEX gives Min 1, Max 8 and an empty pattern, while FixedChar gives Min 0, Max 0
        /// and pattern "A".
        /// </summary>
        private static readonly List<CardFieldSettings> _optionDefaults = new List<CardFieldSettings>
        {
            new CardFieldSettings(CardFieldModes.String, 1, 32, string.Empty),
            new CardFieldSettings(CardFieldModes.Digital, 0, 65535, string.Empty),
            new CardFieldSettings(CardFieldModes.HEX, 1, 8, string.Empty),
            new CardFieldSettings(CardFieldModes.FixedDigital, 100, 0xFFFFFFFF, string.Empty),
            new CardFieldSettings(CardFieldModes.FixedChar, 0, 0, "A"),
            new CardFieldSettings(CardFieldModes.RegexPattern, 0, 255, @"^.+$"),
        };

        /// <summary>Sets default values for properties, based on mode</summary>
        public void SetDefaults(CardFieldModes mode)
        {
            // A mode with no row falls back to the parameterless constructor's values (Min 0, Max
            // 255, empty pattern), while Mode is still set to the requested one.
            var defaultSettings = _optionDefaults.FirstOrDefault(f => f.Mode == mode) ?? new CardFieldSettings();
            this.Mode = mode;
            this.Min = defaultSettings.Min;
            this.Max = defaultSettings.Max;
            this.Pattern = defaultSettings.Pattern;
        }

        public CardFieldSettings(CardFieldModes mode, decimal min, decimal max, string pattern)
        {
            this.Mode = mode;
            this.Min = min;
            this.Max = max;
            this.Pattern = pattern;
        }

        public CardFieldSettings()
        {
            this.Min = 0;
            this.Max = 255;
            this.Pattern = string.Empty;
        }

        /// <summary>
        /// Copies all four values into this instance, keeping its identity; source is dereferenced,
        /// so it must not be null.
        /// </summary>
        internal void Update(CardFieldSettings source)
        {
            this.Mode = source.Mode;
            this.Min = source.Min;
            this.Max = source.Max;
            this.Pattern = source.Pattern;
        }
    }

    /// <summary>Root object in CardsSettings.xml</summary>
    [Serializable, XmlRoot("CardsSettings")]
    public class CardsSettings
    {
        private class FieldDefaults
        {
            internal readonly CardFields Field;
            internal readonly CardTypes CardType;
            internal readonly CardFieldSettings Settings;

            internal FieldDefaults(CardFields field, CardTypes cardType, CardFieldSettings settings)
            {
                this.Field = field;
                this.CardType = cardType;
                this.Settings = settings;
            }
        }

        /// <summary>
        /// Defaults keyed by field and card type; the first matching row wins, and a pair that is
        /// not listed falls back to a fresh CardFieldSettings.
        /// </summary>
        private static readonly List<FieldDefaults> _formatDefaults = new List<FieldDefaults>
        {
            new FieldDefaults(CardFields.Facility, CardTypes.Wiegand26, new CardFieldSettings(CardFieldModes.Digital, 0, 255, string.Empty)),
            new FieldDefaults(CardFields.Facility, CardTypes.Wiegand32, new CardFieldSettings(CardFieldModes.Digital, 0, 65535, string.Empty)),
            new FieldDefaults(CardFields.Facility, CardTypes.Wiegand26CardOnly, new CardFieldSettings(CardFieldModes.FixedDigital, 0, 0xFFFFFFFF, string.Empty)),
            new FieldDefaults(CardFields.Facility, CardTypes.Wiegand32CardOnly, new CardFieldSettings(CardFieldModes.FixedDigital, 0, 0xFFFFFFFF, string.Empty)),
            new FieldDefaults(CardFields.Facility, CardTypes.TouchMemory, new CardFieldSettings(CardFieldModes.FixedDigital, 0, 0, string.Empty)),
            new FieldDefaults(CardFields.Facility, CardTypes.Hikvision, new CardFieldSettings(CardFieldModes.FixedChar, 0, 0, "H")),
            new FieldDefaults(CardFields.Facility, CardTypes.Custom, new CardFieldSettings(CardFieldModes.Digital, 0, 0xFFFFFFFF, string.Empty)),

            new FieldDefaults(CardFields.Code, CardTypes.Wiegand26, new CardFieldSettings(CardFieldModes.Digital, 0, 65535, string.Empty)),
            new FieldDefaults(CardFields.Code, CardTypes.Wiegand32, new CardFieldSettings(CardFieldModes.Digital, 0, 65535, string.Empty)),
            new FieldDefaults(CardFields.Code, CardTypes.Wiegand26CardOnly, new CardFieldSettings(CardFieldModes.Digital, 0, 0xFFFFFF, string.Empty)),
            new FieldDefaults(CardFields.Code, CardTypes.Wiegand32CardOnly, new CardFieldSettings(CardFieldModes.Digital, 0, 0xFFFFFFFF, string.Empty)),
            new FieldDefaults(CardFields.Code, CardTypes.TouchMemory, new CardFieldSettings(CardFieldModes.HEX, 8, 8, string.Empty)),
            new FieldDefaults(CardFields.Code, CardTypes.Hikvision, new CardFieldSettings(CardFieldModes.String, 1, 32, string.Empty)),
            new FieldDefaults(CardFields.Code, CardTypes.Custom, new CardFieldSettings(CardFieldModes.Digital, 0, 0xFFFFFFFF, string.Empty)),
        };

        /// <summary>Get settings from predefined values</summary>
        public static CardFieldSettings GetPredefindeSettings(CardTypes type, CardFields field)
        {
            var defaultSettings = _formatDefaults.FirstOrDefault(f => f.Field == field && f.CardType == type);
            // For a listed pair this returns the table's own object, not a copy, so a caller that
            // changes it changes what later calls return; an unlisted pair yields a new object
            // each time.
            return defaultSettings == null ? new CardFieldSettings() : defaultSettings.Settings;
        }

        [XmlAttribute]
        public CardTypes CardType { get; set; }
        [XmlElement]
        public CardFieldSettings FacilitySettings;
        [XmlElement]
        public CardFieldSettings CodeSettings;
        [XmlAttribute]
        public CardCounts MinAmount;
        [XmlAttribute]
        public CardCounts MaxAmount;


        /// <summary>Sets default values for properties</summary>
        private void setDefaults()
        {
            // No row in the table names Undefined, so both field settings below come back as fresh
            // objects with Min 0 and Max 255, which Update may later change in place.
            this.CardType = CardTypes.Undefined;

            this.FacilitySettings = GetPredefindeSettings(this.CardType, CardFields.Facility);
            this.CodeSettings = GetPredefindeSettings(this.CardType, CardFields.Code);

            this.MinAmount = CardCounts.Unlimited;
            this.MaxAmount = CardCounts.Unlimited;
        }

        /// <summary>Ctor</summary>
        public CardsSettings()
        {
            this.setDefaults();
        }

        /// <summary>Ctor</summary>
        internal CardsSettings(string param)
        {
            this.setDefaults();

            // Only a null deserialization result resets to defaults; an exception from Base64
            // decoding or deserialization propagates out of this constructor instead.
            if (!this.Update(param))
                this.setDefaults();
        }

        /// <summary>Update</summary>
        internal bool Update(string param)
        {
            // param must be Base64; its bytes are turned into text with the system's default code
            // page before XML deserialization. Convert.FromBase64String throws FormatException on
            // malformed input, and a null param raises ArgumentNullException.
            var source = new XmlStringSerializer<CardsSettings>(Encoding.Default.GetString(Convert.FromBase64String(param))).Deserialize();

            if (source != null)
            {
                this.MinAmount = source.MinAmount;
                this.MaxAmount = source.MaxAmount;

                this.CardType = source.CardType;
                // Field settings are updated in place rather than replaced, so the source must
                // carry both elements.
                this.FacilitySettings.Update(source.FacilitySettings);
                this.CodeSettings.Update(source.CodeSettings);
            }
            // True means the values were copied; false means nothing changed.
            return source != null;
        }
    }
}

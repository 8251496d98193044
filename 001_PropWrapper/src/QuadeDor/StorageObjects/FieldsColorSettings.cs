/*
 * Holds three color-and-font styles, for begin, expired and locked states, read from the
 * "fields_color" parameter of a message as Base64-encoded JSON. applyConfiguration serves both the
 * message constructor and Update. It decodes and deserializes into a temporary
 * FieldsColorSettings, then copies its three styles, replacing any null with the shared
 * ColorSetting.Default. On an empty parameter or any exception it sets all three to that default
 * instead.
 */
using ITV.Extensions;
using ITV.Misc;
using ITV.Serialization;
using Newtonsoft.Json;
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;

namespace QuadeDor.StorageObjects
{
    /// <summary>Settings for colors, related to card</summary>
    internal sealed class FieldsColorSettings
    {
        /// <summary>Color settings, defining settings for event time begins</summary>
        [JsonProperty]
        internal ColorSetting Begin { get; private set; }

        /// <summary>Color settings, defining settings for event time expired</summary>
        [JsonProperty]
        internal ColorSetting Expired { get; private set; }

        /// <summary>Color settings, defining settings for ISLocked field</summary>
        [JsonProperty]
        internal ColorSetting ISLocked { get; private set; }

        /// <summary>
        /// Dereferences all three styles, so it needs them non-null, which applyConfiguration
        /// guarantees but the three-argument and private constructors do not.
        /// </summary>
        internal bool IsDefault { get { return this.Begin.IsDefault && this.Expired.IsDefault && this.ISLocked.IsDefault; } }

        /// <summary>Setting of color for one-possition</summary>
        internal sealed class ColorSetting
        {
            /// <summary>
            /// One shared instance fills every slot that has no configured style.
            /// </summary>
            [JsonIgnore]
            internal static readonly ColorSetting Default = new ColorSetting();

            [JsonProperty]
            internal readonly Color? ForeColor;

            [JsonProperty]
            internal readonly Color? BackColor;

            [JsonProperty]
            internal readonly FontStyle Style;

            [JsonProperty]
            internal readonly int Priority;

            /// <summary>
            /// Priority is not considered, so a style with no colors and a Regular font counts as
            /// default whatever its priority.
            /// </summary>
            internal bool IsDefault { get { return !this.ForeColor.HasValue && !this.BackColor.HasValue && this.Style == FontStyle.Regular; } }

            /// <summary>Failover ctor</summary>
            private ColorSetting()
            {
                this.ForeColor = null;
                this.BackColor = null;
                this.Style = FontStyle.Regular;
                this.Priority = 0;
            }
            internal ColorSetting(Color? foreColor, Color? backColor, FontStyle style, int priority)
            {
                this.ForeColor = foreColor;
                this.BackColor = backColor;
                this.Style = style;
                this.Priority = priority;
            }
        }

        /// <summary>Apply config from msg.</summary>
        private void applyConfiguration(Msg msg)
        {
            // Seems bad but it's really helpfull to work always after any errors
            try
            {
                var json = msg.GetParam("fields_color");

                // this is not an error
                if (!string.IsNullOrEmpty(json))
                {
                    // A parameter that decodes to empty text also ends in the failover below;
                    // malformed Base64 throws and is caught.
                    json = Encoding.Default.GetString(Convert.FromBase64String(json));

                    if (!string.IsNullOrEmpty(json))
                    {
                        // JsonProperty on the private-set properties lets the serializer assign
                        // Begin, Expired and ISLocked; a style absent from the JSON or given as
                        // null is replaced below.
                        var settings = JsonSerializer.Create().Deserialize(new StringReader(json), typeof(FieldsColorSettings)) as FieldsColorSettings;

                        if (settings != null)
                        {
                            this.Begin = settings.Begin ?? ColorSetting.Default;
                            this.Expired = settings.Expired ?? ColorSetting.Default;
                            this.ISLocked = settings.ISLocked ?? ColorSetting.Default;
                            return;
                        }
                    }
                }
            }
            catch (Exception)
            {
                // Any failure, including a null msg, is reported here and then handled by the
                // failover below.
                Trace.WriteLine("am prop: Unable to parse colors settings");
            }
            
            // failover. We need failover because if any error happend, we always must have an ability to continue
            this.Begin = ColorSetting.Default;
            this.Expired = ColorSetting.Default;
            this.ISLocked = ColorSetting.Default;
        }

        /// <summary>
        /// Stores the given styles as they are, nulls included.
        /// </summary>
        internal FieldsColorSettings(ColorSetting begin, ColorSetting expired, ColorSetting isLocked)
        {
            this.Begin = begin;
            this.Expired = expired;
            this.ISLocked = isLocked;
        }
        private FieldsColorSettings()
            :this(null, null, null)
        {
        }

        internal FieldsColorSettings(Msg msg)
        {
            applyConfiguration(msg);
        }

        internal void Update(Msg msg)
        {
            // Replaces all three styles; an unparsable parameter resets them to default rather
            // than keeping the previous ones.
            applyConfiguration(msg);
        }
    }
}

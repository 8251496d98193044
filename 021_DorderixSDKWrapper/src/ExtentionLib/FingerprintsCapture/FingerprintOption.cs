/*
 * Converts between the stored fingers value and a dictionary of prints keyed by finger number.
 * TryParseOptions decodes the Base64 and reads each template element into a FingerprintOption.
 * PackOptions writes the dictionary back with the same element and attribute names, so a packed
 * value can be parsed again. The setters are private, and only the constructor assigns them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using QuadeDor;

namespace ExtentionLib.FingerprintsCapture
{
    /// <summary>
    /// One stored print. The "dorderix_fingers" value is Base64 (same code page as the other stored params) of
    /// HikvisionFingerprintsBiometric holding one template element a finger: Base64 template as text, finger_number,
    /// quality, template_length and captureDateTime attributes, and a CaptureDevice element when the device is known.
    /// </summary>
    internal class FingerprintOption
    {
        internal byte[] Template { get; private set; }
        internal byte Quality { get; private set; }
        internal uint TemplateLength { get; private set; }
        internal byte FingerNumber { get; private set; }
        internal DateTime CaptureDateTime { get; private set; }
        internal CaptureDeviceInfo DeviceInfo { get; private set; }

        internal FingerprintOption(byte[] template, byte quality, uint templateLength, byte finger, DateTime dateTime, CaptureDeviceInfo deviceInfo)
        {
            Template = template;
            Quality = quality;
            TemplateLength = templateLength;
            FingerNumber = finger;
            CaptureDateTime = dateTime;
            DeviceInfo = deviceInfo;
        }

        /// <summary>
        /// Returns false with options null for a blank value, for a different root element or for
        /// any failure while reading; a root without templates returns true with an empty
        /// dictionary.
        /// </summary>
        internal static bool TryParseOptions(string packed, out Dictionary<byte, FingerprintOption> options)
        {
            options = null;
            if (String.IsNullOrWhiteSpace(packed))
                return false;
            try
            {
                XElement root = XElement.Parse(Encoding.Default.GetString(Convert.FromBase64String(packed)));
                if (root.Name != Consts.HIKVISION_FINGERPRINTS_ROOT)
                    return false;
                options = new Dictionary<byte, FingerprintOption>();
                foreach (XElement e in root.Elements(Consts.TEMPLATE))
                {
                    CaptureDeviceInfo info;
                    CaptureDeviceInfo.TryParse(e, out info);
                    // A missing attribute or bad Base64 throws here, so one broken template
                    // rejects the whole value. Quality and finger number are read as int and
                    // narrowed to byte.
                    var o = new FingerprintOption(Convert.FromBase64String(e.Value), (byte)(int)e.Attribute(Consts.QUALITY),
                        (uint)e.Attribute(Consts.TEMPLATE_LENGTH), (byte)(int)e.Attribute(Consts.FINGER_NUMBER), (DateTime)e.Attribute(Consts.CAPTURE_DATETIME), info);
                    // When a finger number repeats, the last element wins.
                    options[o.FingerNumber] = o;
                }
                return true;
            }
            catch (Exception)
            {
                options = null;
                return false;
            }
        }

        internal static string PackOptions(Dictionary<byte, FingerprintOption> options)
        {
            XElement root = new XElement(Consts.HIKVISION_FINGERPRINTS_ROOT, options.Values.Select(o =>
            {
                // A null template is written as empty text; elements follow the dictionary's
                // enumeration order.
                XElement e = new XElement(Consts.TEMPLATE, Convert.ToBase64String(o.Template ?? new byte[0]),
                    new XAttribute(Consts.FINGER_NUMBER, o.FingerNumber), new XAttribute(Consts.QUALITY, o.Quality),
                    new XAttribute(Consts.TEMPLATE_LENGTH, o.TemplateLength), new XAttribute(Consts.CAPTURE_DATETIME, o.CaptureDateTime));
                o.DeviceInfo?.InjectToXml(e);
                return e;
            }));
            return Convert.ToBase64String(Encoding.Default.GetBytes(root.ToString()));
        }
    }
}

/*
 * Static routines that turn raw numeric readings into display text, each returning true on success
 * and leaving null in the out string on failure. Each has the (value, out string) shape of
 * EventIOParamsConvert<T>.ConvertDelegate for int, ushort or ulong.
 */
using System.Text;
using System.Linq;

namespace Protocol
{
    internal static class Converters
    {
        #region Dallas Temperature

        internal static bool TryConvertToDallasTemperature(int digits, out string result)
        {
            switch (digits)
            {
                // Listed codes are matched before the range check; 850 lies inside -550..1150, so
                // without this case it would print as "85.0°C".
                case 850:
                case 5000:
                    result = "Sensor not ready";
                    break;

                case 2000:
                    result = "Value read error";
                    break;

                case 3000:
                    result = "Not connected";
                    break;

                case 4000:
                    result = "ID failed";
                    break;

                default:
                    {
                        // The value is in tenths of a degree, so 215 gives "21.5°C"; accepted span
                        // is -55.0 to 115.0, and anything else unlisted yields null.
                        if (digits >= -550 && digits <= 1150)
                            result = string.Format("{0:F1}°C", digits / 10.0);
                        else result = null;

                        break;
                    }
            }

            // Success follows from whether any branch set a string.
            return result != null;
        }

        #endregion

        #region Alco in blood

        internal static bool TryConvertsToAlcoInBlood(ushort digits, out string result)
        {
            // The low 14 bits carry the reading and the top 2 bits a state; 14 bits reach 16383,
            // so readings above 9999 are rejected.
            ushort value = (ushort)(digits & 0x3FFF);
            if (value > 9999)
            {
                result = null;
                return false;
            }

            ushort state = (ushort)(digits >> 14);

            var sb = new StringBuilder();
            // Example: 0x4000 | 1234 gives value 1234 and state 1, producing "1.234 perlims.
            // (Active test)" with two spaces, since both pieces contribute one.
            sb.AppendFormat("{0:F3} perlims. ", value / 1000.0);

            switch (state)
            {
                case 0:  sb.Append( " (Passive test)"); break;
                case 1:  sb.Append( " (Active test)" ); break;
                default: sb.Append(" (*Reserved*)"); break;
            }

            result = sb.ToString();
            return true;
        }

        #endregion

        #region Ecometer mixed axis

        internal static bool TryConvertToEcoMixedAxis(ulong digits, out string result)
        {
            // Three 16-bit fields: z in bits 0-15, y in 16-31, x in 32-47; bits 48-63 are ignored,
            // and the short cast turns 0xFFFF into -1.
            var z = (short)(digits & 0xFFFF);
            var y = (short)((digits >> 16) & 0xFFFF);
            var x = (short)((digits >> 32) & 0xFFFF);

            if (new[] {x, y, z}.Any(v => v < -8000 || v > 8000))
            {
                result = null;
                return false;
            }

            result = string.Format("Axis X: {0}, Axis Y: {1}, Axis Z: {2}", x, y, z);
            return true;
        }

        #endregion
    }
}

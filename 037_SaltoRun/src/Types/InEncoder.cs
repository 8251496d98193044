/*
 * Holds the operator id, encoder id and timeout of an encoder request, and GetParams renders them
 * as a run of SHIP parameter elements for the inner XML of a Params node.
 */
using System.Text;

namespace Salto.Run.Types
{
    /// <summary>
    /// Encoder object for encoding cards
    /// </summary>
    public class InEncoder
    {
        /// <summary>
        /// Operator ID
        /// </summary>
        public const string TAG_EXT_USER_ID = "ExtUserID";

        /// <summary>
        /// Encoder ID
        /// </summary>
        public const string TAG_ENCODER_ID = "EncoderID";

        /// <summary>
        /// Timeout(sec.)
        /// </summary>
        public const string TAG_TIMEOUT = "Timeout";

        private string _extUserId;

        /// <summary>
        /// Operator ID
        /// </summary>
        public string ExtUserId
        {
            get { return _extUserId; }
            set { _extUserId = value; }
        }

        private string _encoderId;

        /// <summary>
        /// Encoder ID
        /// </summary>
        public string EncoderId
        {
            get { return _encoderId; }
            set { _encoderId = value; }
        }

        private int _timeout;

        /// <summary>
        /// Timeout(sec.)
        /// </summary>
        public int Timeout
        {
            get { return _timeout; }
            set { _timeout = value; }
        }


        public string GetParams()
        {
            // The operator id is always written. The encoder id is left out when it equals
            // Default, and the timeout is left out when it is 0 or negative. Example: operator
            // op1, encoder Default and timeout 30 give ExtUserID op1 followed by Timeout 30.
            StringBuilder builder = new StringBuilder();
            builder.AppendFormat("<{0}>{1}</{0}>", TAG_EXT_USER_ID, _extUserId);
            if (_encoderId != "Default")
            {
                builder.AppendFormat("<{0}>{1}</{0}>", TAG_ENCODER_ID, _encoderId);
            }
            if (_timeout > 0)
            {
                builder.AppendFormat("<{0}>{1}</{0}>", TAG_TIMEOUT, _timeout);
            }
            return builder.ToString();
        }
    }
}

/*
 * Holds the settings of one card encoder, together with the command and tag names used for key
 * operations. A new encoder carries the Default id, and HasDefaultId stays true until EncoderId is
 * given another value.
 */
using System.Text;

namespace Salto.Run.Types
{
	class SaltoEncoder
	{
		internal const string CMD_ASSIGN_KEY = "Encoder.SaltoDBuser.AssignNewKey";
		internal const string CMD_UPDATE_KEY = "Encoder.SaltoDBuser.UpdateCurrentKey";
		internal const string CMD_CANCEL_KEY = "SaltoDBuser.CancelKey";

		internal const string DEFAULT_ENCODER_ID = "Default";

		internal const string TAG_ENCODER_ID = "EncoderID";
		internal const string TAG_IP_ADDRESS = "IPAddress";

		internal string IntellectId { get; set; }

		internal int Timeout { get; set; }

		internal string EncoderId { get; set; }
		internal string IpAddress { get; set; }

		internal bool HasDefaultId { get { return EncoderId == DEFAULT_ENCODER_ID; } }

		internal SaltoEncoder()
		{
			EncoderId = DEFAULT_ENCODER_ID;
		}
	}
}

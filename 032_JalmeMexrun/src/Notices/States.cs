/*
 * Fixed state strings, each equal to its constant name, of the kind SendStateMessage passes on to
 * the core.
 */
namespace JalmeMex.run.Notices
{
	internal class States
	{
		public const string DISCONNECTED = "DISCONNECTED";
		public const string CONNECTED = "CONNECTED";
		public const string PROVIDE_ACCESS = "PROVIDE_ACCESS";
		public const string UNLOCKED = "UNLOCKED";
		public const string LOCKED = "LOCKED";
		public const string NORMAL = "NORMAL";
		public const string ALARM = "ALARM";
	}
}

/*
 * Holds state name strings, each equal to its constant's name. NORMAL, LOCKED, ON and POWER_ACCU
 * repeat values found in Events or Reacts.
 */
namespace QuadeDor
{
    abstract class States
    {
        public const string HELD = @"HELD";
        public const string LOST = @"LOST";
        public const string FIRE = @"FIRE";
        public const string NORMAL = @"NORMAL";
        public const string LOCKED = @"LOCKED";
        public const string UNLOCKED = @"UNLOCKED";
        public const string CRACKED = @"CRACKED";
        public const string ON = @"ON";
        public const string OFF = @"OFF";
        public const string POWER_ACCU = "POWER_ACCU";
    }
}

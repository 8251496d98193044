/*
 * Empty internal class with no members, fields or behaviour.
 */
using CSharpMisc.Misc;

namespace CamMonitorNativeLibrary
{
    internal class UserDataDummy { }
}

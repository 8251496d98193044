/*
 * STR marks both the start and the end of a frame; Connector.tryParseBuffer splits received bytes
 * on it.
 */
namespace QuadeDor
{
    abstract class ControlSymbols
    {
        internal const byte STR = 0xFE;
        internal const byte NTF = 0xFD;
    }
}

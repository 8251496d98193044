/*
 * Describes one extra parameter: its name, its identifier type and an identifier flag.
 */
namespace dralaria.brivirio.module.config
{
    public class ExtParam
    {
        public string IdentifierType { get; set; } = default!;
        public bool IsIdentifier { get; set; }
        public string ParamName { get; set; } = default!;
    }
}

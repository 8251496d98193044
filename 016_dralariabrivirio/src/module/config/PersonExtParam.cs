/*
 * Groups an array of extra parameter descriptions under one root id string.
 */
namespace dralaria.brivirio.module.config
{
    public class PersonExtParam
    {
        public string RootId { get; set; } = default!;
        public ExtParam[] ExtParams { get; set; } = default!;
    }
}

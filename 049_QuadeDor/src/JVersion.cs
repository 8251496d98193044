/*
 * Shape of the version reply; onReconnect puts APIVersion.Version into its system message.
 */
using Newtonsoft.Json;

namespace QuadeDor
{
	internal class JVersion
	{
		[JsonProperty( PropertyName = "APIVersion" )]
		internal VersionField ApiVersionField { get; set; }

		internal class VersionField
		{
			[JsonProperty( PropertyName = "Version" )]
			internal string Value { get; private set; }
		}
	}
}

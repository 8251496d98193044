/*
 * Immutable value records map JSON nodes with uid, objid and objtype keys, grouped under an
 * objects array.
 */
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace dralaria.brivirio.module.services.handlers
{
	/// <summary>
	/// ShouldSave defaults to false when omitted.
	/// </summary>
	readonly record struct BrivirioNodeUpdate(BrivirioNode Node, bool ShouldSave = false);
	readonly record struct BrivirioNode(
		[property: JsonPropertyName("uid")] string Uid,
		[property: JsonPropertyName("objid")] string ObjId,
		[property: JsonPropertyName("objtype")] string ObjType);
	/// <summary>
	/// Record equality compares Objects by list reference, not by contents.
	/// </summary>
	readonly record struct BrivirioNodes([property: JsonPropertyName("objects")] List<BrivirioNode> Objects);
}

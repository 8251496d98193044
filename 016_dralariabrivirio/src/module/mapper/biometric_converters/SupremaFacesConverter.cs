/*
 * Converts face identifiers into Suprema face data records and writes them to a Msg through
 * SupremaFacesMsgConverter. The check accepts an array if any face is marked "suprema".
 */
using dralaria.boilerplate.data.model;
using dralaria.brivirio.module.brivirio_api.models;
using dralaria.brivirio.module.interfaces;
using AutoMapper;
using ITV.Misc;

namespace dralaria.brivirio.module.mapper.biometric_converters;

/// <summary>
/// Конвертер лиц Suprema
/// </summary>
internal sealed class SupremaFacesConverter : IBrivirioMsgConverter<Identifier<Face>[]>
{
	public bool CanBeConverted(Identifier<Face>[] source)
	{
		return source.Any(x => x.Id.Id == "suprema");
	}

	public Msg Convert(Identifier<Face>[] source, Msg destination, ResolutionContext context)
	{
		// Every face in the array is converted, whatever its Id, and the empty array fills only
		// the destination parameter.
		var oFaces = new SupremaFacesDataConverter()
			.Convert(source, [], context);
		return new SupremaFacesMsgConverter().Convert(oFaces, destination, context);
	}
}

/// <summary>
/// Конвертер в МСЖищного Suprema фейспинтов
/// </summary>
internal sealed class SupremaFacesDataConverter
	: ITypeConverter<Identifier<Face>[], SupremaFaceData[]>
{
	public SupremaFaceData[] Convert(Identifier<Face>[] source,
		SupremaFaceData[] destination,
		ResolutionContext context)
	{
		return source.Select(
			             x =>
			             {
				             // Only the Base64 text is kept, as a one-element array; the other
				             // arguments are zero, empty or false.
				             return new SupremaFaceData
				                    (0, "",
				                    0, "", 0,
				                    [x.Id.Base64],
				                    false, []);
			             })
		             .ToArray();
	}
}

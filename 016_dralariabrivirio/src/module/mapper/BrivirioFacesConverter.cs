/*
 * Filters face identifiers out of a mixed identifier list and passes the resulting array to each
 * converter in _faceConverters that accepts it. Every accepting converter writes into the same
 * destination Msg, which is then returned.
 */
using dralaria.boilerplate.data.model;
using dralaria.brivirio.module.interfaces;
using dralaria.brivirio.module.mapper.biometric_converters;

using AutoMapper;
using ITV.Misc;

namespace dralaria.brivirio.module.mapper;

/// <summary>
/// Конвертер для объекта faceпинтов в МСЖ ИДК
/// </summary>
internal sealed class BrivirioFacesConverter : IBrivirioMsgConverter<IEnumerable<IIdentifier>>
{
	private IBrivirioMsgConverter<Identifier<Face>[]>[] _faceConverters;

	public BrivirioFacesConverter()
	{
		_faceConverters =
			[new SupremaFacesConverter()];
	}

	public bool CanBeConverted(IEnumerable<IIdentifier> source)
	{
		// Returns false for an empty source, so callers skip face handling.
		return source.Any(x => x is Identifier<Face>);
	}

	public Msg Convert(IEnumerable<IIdentifier> source, Msg destination, ResolutionContext context)
	{
		// The filter runs once here, so every sub-converter checks and converts the same array.
		var collection = source.OfType<Identifier<Face>>().ToArray();
		foreach (var faceConverter in _faceConverters)
		{
			if (faceConverter.CanBeConverted(collection))
			{
				faceConverter
					.Convert(collection, destination, context);
			}
		}

		return destination;
	}
}

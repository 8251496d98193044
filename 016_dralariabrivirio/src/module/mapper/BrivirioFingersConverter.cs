/*
 * Picks fingerprint identifiers out of a mixed identifier list and hands them, as one array, to
 * each converter in _fingerConverters whose check accepts them. Each such converter adds its
 * parameters to the shared destination Msg, which is then returned.
 */
using dralaria.boilerplate.data.model;
using dralaria.brivirio.module.interfaces;
using dralaria.brivirio.module.mapper.biometric_converters;

using AutoMapper;
using ITV.Misc;

namespace dralaria.brivirio.module.mapper;

/// <summary>
/// Конвертер для объекта финерпинтов в МСЖ ИДК
/// </summary>
internal sealed class BrivirioFingersConverter : IBrivirioMsgConverter<IEnumerable<IIdentifier>>
{
	private IBrivirioMsgConverter<Identifier<Finger>[]>[] _fingerConverters;

	public BrivirioFingersConverter()
	{
		_fingerConverters =
			[new SupremaFingersConverter()];
	}

	public bool CanBeConverted(IEnumerable<IIdentifier> source)
	{
		// Returns false for an empty source or one without fingerprints.
		return source.Any(x => x is Identifier<Finger>);
	}

	public Msg Convert(IEnumerable<IIdentifier> source, Msg destination, ResolutionContext context)
	{
		// The filter runs once here, so every sub-converter checks and converts the same array.
		var collection = source.OfType<Identifier<Finger>>().ToArray();
		foreach (var fingerConverter in _fingerConverters)
		{
			if (fingerConverter.CanBeConverted(collection))
			{
				fingerConverter
					.Convert(collection, destination, context);
			}
		}

		return destination;
	}
}

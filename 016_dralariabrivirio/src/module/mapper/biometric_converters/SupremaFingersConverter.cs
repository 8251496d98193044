/*
 * Converts fingerprint identifiers into Suprema fingerprint records and stores them in a Msg as
 * one JSON parameter plus a count. When any fingerprint is marked "suprema",
 * SupremaFingersConverter runs the data converter first and then the Msg converter.
 */
using dralaria.boilerplate.data.model;
using dralaria.brivirio.module.brivirio_api.models;
using dralaria.brivirio.module.interfaces;
using AutoMapper;
using ITV.Misc;

namespace dralaria.brivirio.module.mapper.biometric_converters;

/// <summary>
/// Конвертер отпечатков пальцев Suprema
/// </summary>
internal sealed class SupremaFingersConverter : IBrivirioMsgConverter<Identifier<Finger>[]>
{
	public bool CanBeConverted(Identifier<Finger>[] source)
	{
		return source.Any(x => x.Id.Id == "suprema");
	}

	public Msg Convert(Identifier<Finger>[] source, Msg destination, ResolutionContext context)
	{
		// All fingerprints in the array are converted, not only those marked "suprema".
		var oFingers = new SupremaFingersDataConverter()
				    .Convert(source, [], context);
		return new SupremaFingersMsgConverter().Convert(oFingers, destination, context);
	}
}

/// <summary>
/// Конвертер в МСЖищного Suprema финерпинтов
/// </summary>
internal sealed class SupremaFingersDataConverter :
	ITypeConverter<IEnumerable<Identifier<Finger>>, SupremaFingerprintData[]>
{
	public SupremaFingerprintData[] Convert(IEnumerable<Identifier<Finger>> source,
		SupremaFingerprintData[] destination,
		ResolutionContext context)
	{
		return source.Select(
			             x =>
			             {
				             // Base64 holds space-separated parts, and the first and second become
				             // the last two constructor arguments, with missing parts becoming
				             // empty. For example, "AAA BBB" gives "AAA" and "BBB", while "AAA"
				             // gives "AAA" and "". Each record gets a new guid.
				             var arr = x.Id.Base64.Split(' ');
				             return new SupremaFingerprintData(Guid.NewGuid().ToString(),
					             (byte)0,
					             (byte)0,
					             arr.FirstOrDefault(""),
					             arr.Skip(1).FirstOrDefault(""));
			             })
		             .ToArray();
	}
}

/// <summary>
/// Конвертер для записи в Msg SupremaFingersData
/// </summary>
internal sealed class SupremaFingersMsgConverter :
	ITypeConverter<SupremaFingerprintData[], Msg>
{
	internal const string SUPREMA_FINGERPRINTS = "suprema_fingerprints";
	internal const string SUPREMA_FINGERPRINTS_COUNT = "suprema_fingerprints_count";

	/// <summary>
	/// Checks a mixed identifier list for a fingerprint identifier whose Id is "suprema".
	/// </summary>
	public bool CanBeConverted(IEnumerable<IIdentifier> source)
	{
		return source.Any(x => x is Identifier<Finger> y && y.Id.Id == "suprema");
	}

	public Msg Convert(SupremaFingerprintData[] source, Msg destination,
		ResolutionContext context)
	{
		// The whole array is serialized with System.Text.Json, and the count stored beside it is
		// the array length.
		destination.SetParam(SUPREMA_FINGERPRINTS, System.Text.Json.JsonSerializer.Serialize(source));
		destination.SetParam(SUPREMA_FINGERPRINTS_COUNT, source.Length);

		return destination;
	}
}

/*
 * Turns domain models into Msg objects and converts Msg to and from text. Each model overload
 * builds a parameter dictionary with a fresh guid and wraps it, through CoreMessageHelper, in a
 * create message, or an update message for a person already known to exist. The timezone overload
 * reuses the interval overload to fill its INTERVAL lists. The person overload lets the injected
 * biometric converter add its data to the finished message, and the level overload resolves reader
 * ids and types through the injected parser.
 */
using System.Diagnostics.CodeAnalysis;
using dralaria.boilerplate.data.model;
using dralaria.brivirio.module.interfaces;
using dralaria.brivirio.module.services;
using dralaria.brivirio.module.services.handlers;

using AutoMapper;

using ITV.Misc;

using SharpUtils;
using Timezone = dralaria.boilerplate.data.model.Timezone;

namespace dralaria.brivirio.module.mapper;

/// <summary>
/// Конвертер для конвертирования объектов домена в объекты и обратно для модуля Интелект
/// </summary>
internal class MsgConverter :
	ITypeConverter<string, Msg>,
	ITypeConverter<Msg, string>,
	ITypeConverter<Level, Msg>,
	ITypeConverter<Person, Msg>,
	ITypeConverter<Timezone, Msg>,
	ITypeConverter<Department, Msg>,
	ITypeConverter<IEnumerable<TimezoneInterval>, Msg>
{
	/// <summary>
	/// The level overload uses this to look up a reader id and type by access point uid.
	/// </summary>
	private readonly SprParser _spr;
	private readonly IBrivirioMsgConverter<IEnumerable<IIdentifier>> _biometricsMsgConverter;

	public MsgConverter(DataService spr, IBrivirioMsgConverter<IEnumerable<IIdentifier>> biometricMsgConverter)
	{
		_spr = spr;
		_biometricsMsgConverter = biometricMsgConverter;
	}

	public Msg Convert(string source, Msg destination,
		ResolutionContext context)
	{
		// The destination argument is ignored. A fresh Msg is filled from the text, and an
		// Exception is thrown when StringToMsg reports failure.
		Msg msg = new();

		if (msg.StringToMsg(source))
		{
			return msg;
		}

		throw new Exception();
	}

	public string Convert(Msg source, string destination,
		ResolutionContext context)
	{
		return source.ToString();
	}

	public Msg Convert(Department source, Msg destination,
		ResolutionContext context)
	{
		// Each call gets a new guid, so mapping the same department twice yields two different
		// guids.
		var guid = Guid.NewGuid().ToString();
		Dictionary<string, object> parameter = new()
		                                       {
			                                       ["external_id"] = new { },
			                                       ["name"] = source.Name,
			                                       ["guid"] = guid
		                                       };

		return CoreMessageHelper.GetCreateObjectMessage(
			"DEPARTMENT",
			string.Empty,
			parameter);
	}

	public Msg Convert(Person source, Msg destination,
		ResolutionContext context)
	{
		var guid = Guid.NewGuid().ToString();
		Identifier<Pin>? pin = source.AccessData.Identifiers.OfType<Identifier<Pin>>().FirstOrDefault();
		Identifier<Picture>? picture = source.AccessData.Identifiers.OfType<Identifier<Picture>>().FirstOrDefault();

		// Each card-type identifier becomes a (Card, FacilityCode) pair: smart cards use facility
		// code "m", touch memory uses "t", and Wiegand uses its numeric facility. Other
		// identifiers give (null, null) and are filtered out, and Distinct drops repeated pairs.
		var facilityCodeCard = source.AccessData.Identifiers
		                             .Select(x => x switch
		                                          {
			                                          Identifier<SmartCard> c =>
				                                          (Card: c.Id.Card, FacilityCode: "m"),
			                                          Identifier<TouchMemory> t =>
				                                          (Card: t.Id.Id, FacilityCode: "t"),
			                                          Identifier<Wiegand> w =>
				                                          (Card: w.Id.Card.ToString(),
				                                          FacilityCode: w.Id.Facility.ToString()),
			                                          _ => (Card: null, FacilityCode: null)
		                                          })
		                             .Where(x => !(x.FacilityCode == null && x.Card == null))
		                             .Distinct()
		                             .ToList();
		var parameter = new Dictionary<string, object>
		                {
			                ["guid"] = guid
		                };
		parameter.Add("external_id",
			source.AdditionalParams.TryGetValue("external_id", out var e) ? e : string.Empty);
		parameter.Add("name", source.Bio.Surname);
		parameter.Add("surname", source.Bio.Name);
		parameter.Add("patronymic", source.Bio.Patronymic);
		parameter.Add("begin", source.Properties.Begin);
		parameter.Add("expired", source.Properties.Expired);
		// A null flag counts as 0; only an explicit true gives 1.
		parameter.Add("is_apb", source.Properties.Antipassback == true ? 1 : 0);
		parameter.Add("is_locked", source.Properties.IsBlocked == true ? 1 : 0);
		parameter.Add("pin", pin?.Id.Code ?? string.Empty);
		parameter.Add("service_photo", picture?.Id.Base64 ?? string.Empty);
		// Cards and facility codes are joined with single spaces in the same order, so their
		// positions match. For example, Wiegand 12/345 followed by smart card AB gives card "345
		// AB" and facility_code "12 m". With no card identifiers, both are empty strings.
		parameter.Add("card", string.Join(' ', facilityCodeCard.Select(x => x.Card)));
		parameter.Add("facility_code",
			string.Join(' ', facilityCodeCard.Select(x => x.FacilityCode)));
		// Only a context item "person_exist" holding boolean true selects the update message. A
		// missing item or any other value creates the person.
		var createObjectMessage = context.Items.TryGetValue("person_exist", out var r) && r is true
			? CoreMessageHelper.GetUpdateObjectMessage(
				"PERSON",
				string.Empty,
				parameter)
			: CoreMessageHelper.GetCreateObjectMessage(
				"PERSON",
				string.Empty,
				parameter);

		// Biometric data is added after the message is built, so it lands in the same create or
		// update message.
		if (_biometricsMsgConverter.CanBeConverted(source.AccessData.Identifiers))
		{
			_biometricsMsgConverter.Convert(source.AccessData.Identifiers, createObjectMessage,
				context);
		}

		return createObjectMessage;
	}

	public Msg Convert(Level source, Msg destination,
		ResolutionContext context)
	{
		var guid = Guid.NewGuid().ToString();
		Dictionary<string, object>
			parameter = new()
			            {
				            ["external_id"] = new { },
				            ["name"] = source.Name,
				            ["guid"] = guid,
				            ["READER.reader_id.count"] = source.AccessPoints.Count,
				            ["READER.not_download_cards.count"] = source.AccessPoints.Count,
				            ["READER.reader_type.count"] = source.AccessPoints.Count,
				            ["READER.time_zone.count"] = source.AccessPoints.Count
			            };

		for (var i = 0; i < source.AccessPoints.Count; i++)
		{
			var accessPoint = source.AccessPoints.ElementAt(i);
			// Reader id and type are written only when the lookup returns both values. Arm, disarm
			// and not_download_cards are set for every index.
			if (_spr.GetACR(accessPoint.Uid) is var (UID, ReaderType) && UID != null &&
			    ReaderType != null)
			{
				parameter.Add($"READER.reader_id.{i}", UID);
				parameter.Add($"READER.reader_type.{i}", ReaderType);
			}

			parameter.Add($"READER.arm.{i}", "-");
			parameter.Add($"READER.disarm.{i}", "-");
			parameter.Add($"READER.not_download_cards.{i}", "1");
		}

		return CoreMessageHelper.GetCreateObjectMessage(
			"LEVEL",
			string.Empty,
			parameter);
	}

	public Msg Convert(Timezone source, Msg destination,
		ResolutionContext context)
	{
		var guid = Guid.NewGuid().ToString();
		Dictionary<string, object>
			parameter = new()
			            {
				            ["external_id"] = new { },
				            ["name"] = source.Name,
				            ["guid"] = guid,
			            };

		// Interval parameters are built in a scratch Msg and then copied over key by key.
		var additionalParameter = Convert(source.Intervals, destination, context);
		foreach (var (key, value) in additionalParameter)
		{
			parameter[key] = value;
		}

		// IsAlways is checked first, so it wins if both hold. Either case sets time_zone to a
		// fixed code after the intervals are copied.
		if (source.IsAlways())
		{
			parameter["time_zone"] = -1;
		}
		else if (source.IsNever())
		{
			parameter["time_zone"] = -2;
		}

		return CoreMessageHelper.GetCreateObjectMessage(
			"TIME_ZONE",
			string.Empty,
			parameter);
	}

	public Msg Convert(IEnumerable<TimezoneInterval> source, Msg destination,
		ResolutionContext context)
	{
		var count = source.Count();

		Msg result = new();
		// Three parallel lists share one count, so an empty source yields counts of 0 and no
		// indexed entries.
		result.SetParam("INTERVAL.days.count", count);
		result.SetParam("INTERVAL.time1.count", count);
		result.SetParam("INTERVAL.time2.count", count);

		for (var i = 0; i < count; i++)
		{
			var ti = source.ElementAt(i);
			// Times use 24-hour HH:mm:ss; for example, an interval from 08:00 to 17:30 gives
			// time1.0 "08:00:00" and time2.0 "17:30:00". Days is stored as the integer value of
			// ti.Days.
			result.SetParam($"INTERVAL.time1.{i}", ti.Begin.ToString("HH:mm:ss"));
			result.SetParam($"INTERVAL.time2.{i}", ti.End.ToString("HH:mm:ss"));
			result.SetParam($"INTERVAL.days.{i}", (int)ti.Days);
		}

		return result;
	}
}

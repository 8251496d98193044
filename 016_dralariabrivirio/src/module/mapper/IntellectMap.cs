/*
 * Registers AutoMapper maps from text to Msg and back, and from the department, person, level,
 * timezone and timezone-interval models to Msg. MsgConverter handles all of them, and AutoMapper
 * picks its matching ITypeConverter implementation by source and destination type.
 */
using AutoMapper;

namespace dralaria.brivirio.module.mapper;

/// <summary>
/// Описание профиля конвертации моделей для модуля Интелект
/// </summary>
internal class IntellectMap : Profile
{
	/// <summary>
	/// Конструктор
	/// </summary>
	public IntellectMap()
	{
		CreateMap<string, ITV.Misc.Msg>()
			.ConvertUsing<MsgConverter>();
		CreateMap<ITV.Misc.Msg, string>()
			.ConvertUsing<MsgConverter>();

		CreateMap<boilerplate.data.model.Department, ITV.Misc.Msg>()
			.ConvertUsing<MsgConverter>();

		CreateMap<boilerplate.data.model.Person, ITV.Misc.Msg>()
			.ConvertUsing<MsgConverter>();

		CreateMap<boilerplate.data.model.Level, ITV.Misc.Msg>()
			.ConvertUsing<MsgConverter>();

		CreateMap<boilerplate.data.model.Timezone, ITV.Misc.Msg>()
			.ConvertUsing<MsgConverter>();

		CreateMap<IEnumerable<boilerplate.data.model.TimezoneInterval>, ITV.Misc.Msg>()
			.ConvertUsing<MsgConverter>();
	}
}

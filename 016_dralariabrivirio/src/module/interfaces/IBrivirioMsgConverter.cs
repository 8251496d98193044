namespace dralaria.brivirio.module.interfaces;

/// <summary>
/// Конвертер объекта в сообщение BRIVIRIO: дописывает параметры в переданное сообщение
/// </summary>
/// <typeparam name="TIn">Тип входного объекта</typeparam>
internal interface IBrivirioMsgConverter<TIn> : IBrivirioConverter<TIn, Msg>
{
}

using AutoMapper;

namespace dralaria.brivirio.module.interfaces;

/// <summary>
/// Конвертер для произвольного типа в BRIVIRIO из BRIVIRIO
/// </summary>
/// <typeparam name="TIn">Тип входного объекта</typeparam>
/// <typeparam name="TOut">Тип выходного объекта</typeparam>
internal interface IBrivirioConverter<TIn, TOut> : ITypeConverter<TIn, TOut>
{
    /// <summary>
    /// Проверка конвертируемости входного объекта
    /// </summary>
    /// <param name="source">Объект на конвертирование</param>
    /// <returns>Признак конвертирования</returns>
    public bool CanBeConverted(TIn source);
}

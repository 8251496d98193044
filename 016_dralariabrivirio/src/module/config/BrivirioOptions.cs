namespace dralaria.brivirio.module.config;

/// <summary>
/// Настройки для Brivirio-Pro SDK.
/// </summary>
/// <seealso cref="int DynamicChangesBufferSize"/>
/// <seealso cref="int DynamicAttemts"/>
/// <seealso cref="TimeSpan AttemtsTimeout"/>
/// <seealso cref="TimeSpan CoreTimeout"/>
public record BrivirioOptions
{
    /// <summary>
    /// Длина буфера с изменениями списка/статусами устройств.<br/>
    /// Коллекция с данными о суммарных изменениях в списке устройств системы содержит до 500-та записей.
    /// </summary>
    public int DynamicChangesBufferSize { get; init; } = 500;
    /// <summary>
    /// Количество попыток к получению данных о последних добавлениях в <see cref="DynamicChangesBufferSize"/>.
    /// </summary>
    public int DynamicAttemts { get; init; } = 3;
    /// <summary>
    /// Период ожидания в секундах между попытками к получению данных о последних добавлениях в <see cref="DynamicChangesBufferSize"/>.
    /// </summary>
    public TimeSpan AttemtsTimeout { get; init; } = TimeSpan.FromMilliseconds(5_000);
    /// <summary>
    /// Таймаут ожидания в секундах до очереди для получения идентификатора среднего уровня.
    /// </summary>
    public TimeSpan CoreTimeout { get; init; } = TimeSpan.FromMilliseconds(5_000);
}

namespace dralaria.brivirio.module.services.validation;

/// <summary>
/// Представляет пороговые значения, используемые для корректировки времени.
/// </summary>
public record TimeCorrectionThresholds()
{
    /// <summary>
    /// Предупреждающий порог - если время отклоняется от текущего на эту величину или больше, 
    /// но не достигает ErrorThreshold, устанавливается предупреждающий статус.
    /// </summary>
    public TimeSpan WarningThreshold { get; init; } = TimeSpan.FromMinutes(3);
    /// <summary>
    /// Пороговое значение ошибки - если время отличается от текущего на это значение или больше, 
    /// устанавливается статус ошибки.
    /// </summary>
    public TimeSpan ErrorThreshold { get; init; } = TimeSpan.FromMinutes(45);
    /// <summary>
    /// Пороговое значение нижней границы - если данное время ниже этой величины, 
    /// время считается ошибочным и заменяется текущим временем.
    /// </summary>
    public DateTime LowerThreshold { get; init; } = new DateTime(1900, 1, 1);
}

/// <summary>
/// Сервис для контроля и корректировки времени
/// </summary>
public class TimeCorrectionService : ITimeCorrectionService
{
    private readonly ILogger<ITimeCorrectionService> _logger;
    private readonly TimeCorrectionThresholds _thresholds = new();

    public TimeCorrectionService(ILogger<ITimeCorrectionService> logger)
    {
        _logger = logger;
    }

    /// <summary>
    /// A past time after LowerThreshold is returned unchanged, converted to UTC. Any future time,
    /// or a time at or before the lower bound, is replaced by the current UTC time. Only the log
    /// level depends on how far ahead the value is.
    /// </summary>
    public DateTime CorrectTime(DateTime time)
    {
        var utcNow = DateTime.UtcNow;

        var utcTime = time.ToUniversalTime();

        // время в прошлом - верим этому значению, если оно не слишком близко к 1900-01-01 00:00
        if (utcTime < utcNow && utcTime > _thresholds.LowerThreshold)
        {
            return utcTime;
        }

        // For example, a value 10 minutes ahead logs a warning and one 60 minutes ahead logs an
        // error. A value 1 minute ahead is replaced without any log entry.
        var diff = utcTime - utcNow;

        /// если разница между текущим временем и предоставленным временем в пределах допустимых отклонений, возвращаем текущее время
        if (diff > _thresholds.WarningThreshold && diff < _thresholds.ErrorThreshold)
        {
            _logger.LogWarning("Time value corrected. Was: {0} became: {1}", time.ToLocalTime(), utcNow.ToLocalTime());
        }
        else if (diff > _thresholds.ErrorThreshold || time < _thresholds.LowerThreshold)
        {
            _logger.LogError("Time value corrected. Was: {0} became: {1}", time.ToLocalTime(), utcNow.ToLocalTime());
        }

        return utcNow;
    }
}

namespace dralaria.brivirio.module.services.validation;

/// <summary>
/// Сервис корректировки времени для синхронизации со шлюзом SAOC
/// </summary>
public interface ITimeCorrectionService
{
    /// <summary>
    /// Скорректировать время
    /// </summary>
    /// <param name="time">Исходное время</param>
    /// <returns>Скорректированное время</returns>
    public DateTime CorrectTime(DateTime time);
}

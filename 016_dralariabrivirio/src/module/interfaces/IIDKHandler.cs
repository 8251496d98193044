using ITV.Misc;

namespace dralaria.brivirio.module.interfaces;

/// <summary>
/// Обработчик сообщений от клиентов
/// </summary>
public interface IIDKHandler
{
    /// <summary>
    /// Обработать сообщение
    /// </summary>
    /// <param name="context">Контекст сообщения</param>
    /// <param name="message">Сообщение на обработку</param>
    /// <param name="token">CancellationToken</param>
    public ValueTask Handle(IContextBRIVIRIO context, Msg message, CancellationToken token);

    /// <summary>
    /// Обработка событий из сервера карт
    /// </summary>
    /// <param name="context">Контекст сообщения</param>
    public Task ProcessEvents(IContextBRIVIRIO context, CancellationToken token);
}

using ITV.Misc;

namespace dralaria.brivirio.module.interfaces;

/// <summary>
/// Обработчик сообщений от клиентов
/// </summary>
internal interface IBrivirioMiddleware
{
    /// <summary>
    /// Требуется ли предобработка сообщения перед отправкой на сервер карт
    /// </summary>
    /// <param name="msg">Сообщение</param>
    public bool NeedProcessed(Msg msg);

    /// <summary>
    /// Предобработанное сообщение для сервера карт
    /// </summary>
    /// <param name="msg">Сообщение</param>
    public void Processed(ref Msg msg);
}

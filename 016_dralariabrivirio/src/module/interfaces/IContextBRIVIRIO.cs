using ITV.Misc;

namespace dralaria.brivirio.module.interfaces;

/// <summary>
/// Контекст обработчика сообщений
/// </summary>
public interface IContextBRIVIRIO
{
    /// <summary>
    /// Отправить сообщение с результатом обработки запроса
    /// </summary>
    /// <param name="msg">Оригинальное сообщение</param>
    public ValueTask Send(Msg msg);

    /// <summary>
    /// Отправить сообщение с запросом и ожидать ответ
    /// </summary>
    /// <param name="msg">Сообщение с запросом</param>
    /// <param name="predicate">Предикат для фильтрация ответного сообщения</param>
    /// <param name="token">CancellationToken</param>
    public ValueTask<Msg> Push(Msg msg, Predicate<Msg> predicate, CancellationToken token);
}

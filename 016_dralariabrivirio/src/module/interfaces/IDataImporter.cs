using ITV.Misc;

namespace dralaria.brivirio.module.interfaces;

/// <summary>
/// Интерфейс для импорта данных в сервер карт
/// </summary>
/// <typeparam name="TIn">Тип исходных данных</typeparam>
/// <typeparam name="TOut">Тип конвертированных данных</typeparam>
internal interface IDataImporter<in TIn, TOut>
{
    /// <summary>
    /// Конвертировать и отправить объекты на сервер карт
    /// </summary>
    /// <param name="asmName">Имя обработчика сообщений</param>
    /// <param name="data">Данные</param>
    /// <param name="context">Контекст сообщения</param>
    /// <param name="token">CancellationToken</param>
    public ValueTask<TOut> Import(string asmName, TIn data, IContextBRIVIRIO context, CancellationToken token);
}

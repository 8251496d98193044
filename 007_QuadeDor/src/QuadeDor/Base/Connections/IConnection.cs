using System.Collections.Generic;
namespace QuadeDor.Base.Connections
{
    /// <summary>
    /// Описывает интерфейс для взаимодействия с оборудованием
    /// </summary>
    internal interface IConnection<Request, Answer> where Request : class where Answer : class
    {
        /// <summary>
        /// Установка соединения с оборудованием
        /// </summary>
        void Connect();
        /// <summary>
        /// Разрыв соединения с оборудованием
        /// </summary>
        void Disconnect();
        /// <summary>
        /// Была ли успешно выполнена операция Соединения
        /// </summary>
        bool IsConnect { get; }
        /// <summary>
        /// Отправить посылку в оборудование
        /// </summary>
        /// <param name="packet">Посылка</param>
        Answer Send(Request packet);
    }
    /// <summary>
    /// Преобразование посылок в сырые данные и обратно
    /// </summary>
    internal interface IPacketConverter<RequestPacket, AnswerPacket>
    {
        /// <summary>
        /// Построить посылку
        /// </summary>
        /// <param name="packet">Посылка запроса</param>
        /// <returns>Сырые данные посылки</returns>
        List<byte> Build(RequestPacket packet);
        /// <summary>
        /// Распарсить ответ посылки
        /// </summary>
        /// <param name="data">Сырые данные ответа посылки</param>
        /// <returns>Посылка ответа</returns>
        AnswerPacket Parse(ref List<byte> data);
    }
}

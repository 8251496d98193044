namespace lorvevia.GARROLIA
{
    using System;
    using System.CodeDom.Compiler;
    using System.ServiceModel;
    using System.Threading.Tasks;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://keyservice.example/GARROLIA_Service/", ConfigurationName="GARROLIA.IQKEY_ServiceSoap")]
    public interface IQKEY_ServiceSoap {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://keyservice.example/GARROLIA_Service/GetVersion", ReplyAction="*")]
        GetVersionResponse GetVersion(GetVersionRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://keyservice.example/GARROLIA_Service/GetVersion", ReplyAction="*")]
        System.Threading.Tasks.Task<GetVersionResponse> GetVersionAsync(GetVersionRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://keyservice.example/GARROLIA_Service/StartSession", ReplyAction="*")]
        StartSessionResponse StartSession(StartSessionRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://keyservice.example/GARROLIA_Service/StartSession", ReplyAction="*")]
        System.Threading.Tasks.Task<StartSessionResponse> StartSessionAsync(StartSessionRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://keyservice.example/GARROLIA_Service/GetKeyList", ReplyAction="*")]
        GetKeyListResponse GetKeyList(GetKeyListRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://keyservice.example/GARROLIA_Service/GetKeyList", ReplyAction="*")]
        System.Threading.Tasks.Task<GetKeyListResponse> GetKeyListAsync(GetKeyListRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://keyservice.example/GARROLIA_Service/SetKeyName", ReplyAction="*")]
        SetKeyNameResponse SetKeyName(SetKeyNameRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://keyservice.example/GARROLIA_Service/SetKeyName", ReplyAction="*")]
        System.Threading.Tasks.Task<SetKeyNameResponse> SetKeyNameAsync(SetKeyNameRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://keyservice.example/GARROLIA_Service/GetOwnerList", ReplyAction="*")]
        GetOwnerListResponse GetOwnerList(GetOwnerListRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://keyservice.example/GARROLIA_Service/GetOwnerList", ReplyAction="*")]
        System.Threading.Tasks.Task<GetOwnerListResponse> GetOwnerListAsync(GetOwnerListRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://keyservice.example/GARROLIA_Service/GetOwnerListExt", ReplyAction="*")]
        GetOwnerListExtResponse GetOwnerListExt(GetOwnerListExtRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://keyservice.example/GARROLIA_Service/GetOwnerListExt", ReplyAction="*")]
        System.Threading.Tasks.Task<GetOwnerListExtResponse> GetOwnerListExtAsync(GetOwnerListExtRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://keyservice.example/GARROLIA_Service/AddOwner", ReplyAction="*")]
        AddOwnerResponse AddOwner(AddOwnerRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://keyservice.example/GARROLIA_Service/AddOwner", ReplyAction="*")]
        System.Threading.Tasks.Task<AddOwnerResponse> AddOwnerAsync(AddOwnerRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://keyservice.example/GARROLIA_Service/ResetOwnerLoginCount", ReplyAction="*")]
        ResetOwnerLoginCountResponse ResetOwnerLoginCount(ResetOwnerLoginCountRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://keyservice.example/GARROLIA_Service/ResetOwnerLoginCount", ReplyAction="*")]
        System.Threading.Tasks.Task<ResetOwnerLoginCountResponse> ResetOwnerLoginCountAsync(ResetOwnerLoginCountRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://keyservice.example/GARROLIA_Service/DelOwner", ReplyAction="*")]
        DelOwnerResponse DelOwner(DelOwnerRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://keyservice.example/GARROLIA_Service/DelOwner", ReplyAction="*")]
        System.Threading.Tasks.Task<DelOwnerResponse> DelOwnerAsync(DelOwnerRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://keyservice.example/GARROLIA_Service/GetOwnerInfo", ReplyAction="*")]
        GetOwnerInfoResponse GetOwnerInfo(GetOwnerInfoRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://keyservice.example/GARROLIA_Service/GetOwnerInfo", ReplyAction="*")]
        System.Threading.Tasks.Task<GetOwnerInfoResponse> GetOwnerInfoAsync(GetOwnerInfoRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://keyservice.example/GARROLIA_Service/GetOwnerPickedUpKeys", ReplyAction="*")]
        GetOwnerPickedUpKeysResponse GetOwnerPickedUpKeys(GetOwnerPickedUpKeysRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://keyservice.example/GARROLIA_Service/GetOwnerPickedUpKeys", ReplyAction="*")]
        System.Threading.Tasks.Task<GetOwnerPickedUpKeysResponse> GetOwnerPickedUpKeysAsync(GetOwnerPickedUpKeysRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://keyservice.example/GARROLIA_Service/GetLogList", ReplyAction="*")]
        GetLogListResponse GetLogList(GetLogListRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://keyservice.example/GARROLIA_Service/GetLogList", ReplyAction="*")]
        System.Threading.Tasks.Task<GetLogListResponse> GetLogListAsync(GetLogListRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://keyservice.example/GARROLIA_Service/GetKeyPlaceStatusList", ReplyAction="*")]
        GetKeyPlaceStatusListResponse GetKeyPlaceStatusList(GetKeyPlaceStatusListRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://keyservice.example/GARROLIA_Service/GetKeyPlaceStatusList", ReplyAction="*")]
        System.Threading.Tasks.Task<GetKeyPlaceStatusListResponse> GetKeyPlaceStatusListAsync(GetKeyPlaceStatusListRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://keyservice.example/GARROLIA_Service/GetKeyPlaceStatus", ReplyAction="*")]
        GetKeyPlaceStatusResponse GetKeyPlaceStatus(GetKeyPlaceStatusRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://keyservice.example/GARROLIA_Service/GetKeyPlaceStatus", ReplyAction="*")]
        System.Threading.Tasks.Task<GetKeyPlaceStatusResponse> GetKeyPlaceStatusAsync(GetKeyPlaceStatusRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://keyservice.example/GARROLIA_Service/GetKeyStatusList", ReplyAction="*")]
        GetKeyStatusListResponse GetKeyStatusList(GetKeyStatusListRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://keyservice.example/GARROLIA_Service/GetKeyStatusList", ReplyAction="*")]
        System.Threading.Tasks.Task<GetKeyStatusListResponse> GetKeyStatusListAsync(GetKeyStatusListRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://keyservice.example/GARROLIA_Service/GetKeyStatus", ReplyAction="*")]
        GetKeyStatusResponse GetKeyStatus(GetKeyStatusRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://keyservice.example/GARROLIA_Service/GetKeyStatus", ReplyAction="*")]
        System.Threading.Tasks.Task<GetKeyStatusResponse> GetKeyStatusAsync(GetKeyStatusRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://keyservice.example/GARROLIA_Service/GetKeyHistrory", ReplyAction="*")]
        GetKeyHistroryResponse GetKeyHistrory(GetKeyHistroryRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://keyservice.example/GARROLIA_Service/GetKeyHistrory", ReplyAction="*")]
        System.Threading.Tasks.Task<GetKeyHistroryResponse> GetKeyHistroryAsync(GetKeyHistroryRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://keyservice.example/GARROLIA_Service/GetBookingList", ReplyAction="*")]
        GetBookingListResponse GetBookingList(GetBookingListRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://keyservice.example/GARROLIA_Service/GetBookingList", ReplyAction="*")]
        System.Threading.Tasks.Task<GetBookingListResponse> GetBookingListAsync(GetBookingListRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://keyservice.example/GARROLIA_Service/DelBooking", ReplyAction="*")]
        DelBookingResponse DelBooking(DelBookingRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://keyservice.example/GARROLIA_Service/DelBooking", ReplyAction="*")]
        System.Threading.Tasks.Task<DelBookingResponse> DelBookingAsync(DelBookingRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://keyservice.example/GARROLIA_Service/AddBooking", ReplyAction="*")]
        AddBookingResponse AddBooking(AddBookingRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://keyservice.example/GARROLIA_Service/AddBooking", ReplyAction="*")]
        System.Threading.Tasks.Task<AddBookingResponse> AddBookingAsync(AddBookingRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://keyservice.example/GARROLIA_Service/GetGroupList", ReplyAction="*")]
        GetGroupListResponse GetGroupList(GetGroupListRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://keyservice.example/GARROLIA_Service/GetGroupList", ReplyAction="*")]
        System.Threading.Tasks.Task<GetGroupListResponse> GetGroupListAsync(GetGroupListRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://keyservice.example/GARROLIA_Service/AddGroup", ReplyAction="*")]
        AddGroupResponse AddGroup(AddGroupRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://keyservice.example/GARROLIA_Service/AddGroup", ReplyAction="*")]
        System.Threading.Tasks.Task<AddGroupResponse> AddGroupAsync(AddGroupRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://keyservice.example/GARROLIA_Service/GetGroupInfo", ReplyAction="*")]
        GetGroupInfoResponse GetGroupInfo(GetGroupInfoRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://keyservice.example/GARROLIA_Service/GetGroupInfo", ReplyAction="*")]
        System.Threading.Tasks.Task<GetGroupInfoResponse> GetGroupInfoAsync(GetGroupInfoRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://keyservice.example/GARROLIA_Service/DelGroup", ReplyAction="*")]
        DelGroupResponse DelGroup(DelGroupRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://keyservice.example/GARROLIA_Service/DelGroup", ReplyAction="*")]
        System.Threading.Tasks.Task<DelGroupResponse> DelGroupAsync(DelGroupRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://keyservice.example/GARROLIA_Service/AddMemberToGroup", ReplyAction="*")]
        AddMemberToGroupResponse AddMemberToGroup(AddMemberToGroupRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://keyservice.example/GARROLIA_Service/AddMemberToGroup", ReplyAction="*")]
        System.Threading.Tasks.Task<AddMemberToGroupResponse> AddMemberToGroupAsync(AddMemberToGroupRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://keyservice.example/GARROLIA_Service/DelMemberFromGroup", ReplyAction="*")]
        DelMemberFromGroupResponse DelMemberFromGroup(DelMemberFromGroupRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://keyservice.example/GARROLIA_Service/DelMemberFromGroup", ReplyAction="*")]
        System.Threading.Tasks.Task<DelMemberFromGroupResponse> DelMemberFromGroupAsync(DelMemberFromGroupRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://keyservice.example/GARROLIA_Service/AddKeyToGroup", ReplyAction="*")]
        AddKeyToGroupResponse AddKeyToGroup(AddKeyToGroupRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://keyservice.example/GARROLIA_Service/AddKeyToGroup", ReplyAction="*")]
        System.Threading.Tasks.Task<AddKeyToGroupResponse> AddKeyToGroupAsync(AddKeyToGroupRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://keyservice.example/GARROLIA_Service/DelKeyFromGroup", ReplyAction="*")]
        DelKeyFromGroupResponse DelKeyFromGroup(DelKeyFromGroupRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://keyservice.example/GARROLIA_Service/DelKeyFromGroup", ReplyAction="*")]
        System.Threading.Tasks.Task<DelKeyFromGroupResponse> DelKeyFromGroupAsync(DelKeyFromGroupRequest request);
    }
}
namespace lorvevia.run.Contracts.Protocol {
    /// <summary>
    /// Интерфейс, используемый для обозначение класса, который будет использоваться для расчета CRC.
    /// </summary>
    public interface ICrcCalculator
    {
        /// <summary>
        /// Метод, возвращающий CRC, расчитанное для данного массива.
        /// </summary>
        /// <param name="data">Массив входных данных.</param>
        /// <returns>Значение, полученное в результате CRC.</returns>
        uint Calculate(System.Collections.Generic.IEnumerable<byte> data);
    }
    
    /// <summary>
    /// Интерфейс, используемый для сериализации и десериализации данных.
    /// </summary>
    public interface ISerializer
    {
        /// <summary>
        /// Сериализует объект в строку.
        /// </summary>
        /// <typeparam name="T">Тип сериализуемого объекта.</typeparam>
        /// <param name="data">Сериализуемый объект.</param>
        /// <returns>Строковое представление объекта.</returns>
        string Serialize<T>(T data);
        
        /// <summary>
        /// Десериализует объект из строки.
        /// </summary>
        /// <typeparam name="T">Тип десериализуемого объекта.</typeparam>
        /// <param name="data">Строка с данными.</param>
        /// <returns>Результат десериализации.</returns>
        lorvevia.run.Protocol.Result<T> Deserialize<T>(string data);
    }
}
namespace lorvevia.run.Contracts.Transport {
    
    
    /// <summary>
    /// Предоставляет необходимые методы для получения информации из базы данных.
    /// </summary>
    public interface IKeyProvider
    {
        /// <summary>
        /// Получает список присутствующих в базе данных ключей.
        /// </summary>
        /// <returns>Задача, могущая привести к ключам</returns>
        System.Threading.Tasks.Task<System.Collections.Generic.IEnumerable<lorvevia.run.Protocol.Impl.NamedKey>> GetKeysAsync();
        
        /// <summary>
        /// Получает статус мест, содержащихся в базе данных.
        /// </summary>
        /// <returns>Задача, могущая привести к статусам мест</returns>
        System.Threading.Tasks.Task<System.Collections.Generic.IEnumerable<lorvevia.run.Protocol.Impl.KeyPlace>> GetPlacesStatusAsync();
        
        /// <summary>
        /// Получает статус ключей, содержащихся в базе данных.
        /// </summary>
        /// <returns>Задача, могущая привести к статусам ключей</returns>
        System.Threading.Tasks.Task<System.Collections.Generic.IEnumerable<lorvevia.run.Protocol.Impl.KeyState>> GetKeysStatusAsync();
        
        /// <summary>
        /// Получает историю ключей
        /// </summary>
        System.Threading.Tasks.Task GetKeyHistroryAsync(string DataXML);
    }
    
    /// <summary>
    /// Предоставляет необходимые методы для получения информации о владельцах.
    /// </summary>
    public interface IOwnerProvider
    {
        /// <summary>
        /// Создает задачу для получения информации о владельце с заданными параметрами.
        /// </summary>
        /// <param name="param">Параметры запрашиваемого владельца.</param>
        /// <returns>Задача, могущая привести к объекту ответа с информацией о владельце.</returns>
        System.Threading.Tasks.Task<lorvevia.run.Protocol.Impl.Owner> GetOwnerAsync(lorvevia.run.Protocol.Impl.OwnerParam param);
        
        /// <summary>
        /// Создает задачу для получения информации о владельцах.
        /// </summary>
        /// <returns>Задача, могущая привести к объекту ответа с информацией о владельцах.</returns>
        System.Threading.Tasks.Task<System.Collections.Generic.IEnumerable<lorvevia.run.Protocol.Impl.OwnerInfo>> GetOwnersAsync();
        
        /// <summary>
        /// Создает задачу для добавления информации о владельце.
        /// </summary>
        /// <returns>Задача, могущая привести к объекту ответа с информацией об успешном добавлении.</returns>
        System.Threading.Tasks.Task<lorvevia.run.Protocol.Result<lorvevia.run.Protocol.Impl.SuccessfulExtr>> AddOwnerAsync(lorvevia.run.Protocol.Impl.Owner owner);
        
        /// <summary>
        /// Создает задачу для удаления владельца.
        /// </summary>
        /// <returns>Задача, могущая привести к логическому значению.</returns>
        System.Threading.Tasks.Task<bool> DelOwnerAsync(lorvevia.run.Protocol.Impl.OwnerParam param);
    }
    
    /// <summary>
    /// Предоставляет методы для работы с сервисом: ключи, владельцы, журнал событий и настройки подключения.
    /// </summary>
    public interface IServiceDataProvider : IKeyProvider, IOwnerProvider
    {
        /// <summary>
        /// Пароль для подключения к сервису.
        /// </summary>
        string Password { get; set; }
        
        /// <summary>
        /// Задает адрес сервиса.
        /// </summary>
        /// <param name="address">Адрес сервиса.</param>
        /// <returns>Логическое значение, указывающее, принят ли адрес.</returns>
        bool SetAddress(string address);
        
        /// <summary>
        /// Создает задачу для проверки подключения к сервису.
        /// </summary>
        /// <returns>Задача, могущая привести к логическому значению.</returns>
        System.Threading.Tasks.Task<bool> CheckConnection();
        
        /// <summary>
        /// Создает задачу для получения журнала событий.
        /// </summary>
        /// <returns>Задача, могущая привести к записям журнала.</returns>
        System.Threading.Tasks.Task<System.Collections.Generic.IEnumerable<lorvevia.run.Protocol.Impl.Log>> GetLogListAsync();
    }
}
namespace lorvevia.run.Intellect.Notices {
    
    
    /// <summary>
    /// Typedef static class for protocol's constants.
    /// </summary>
    internal static class Consts
    {
        /// <summary>
        /// Protocol's constant for Access IN event.
        /// </summary>
        internal const System.String PROTOCOL_ACCESS_IN_EVENT = "KEYEVNT_0";
        
        /// <summary>
        /// Protocol's constant for Access OUT event.
        /// </summary>
        internal const System.String PROTOCOL_ACCESS_OUT_EVENT = "KEYEVNT_1";
        
        /// <summary>
        /// Protocol's constant for PICKUP key state.
        /// </summary>
        internal const System.String PROTOCOL_KEY_PICKUP_STATE = "PICKED UP";
        
        /// <summary>
        /// Protocol's constant for PUTBACK key state.
        /// </summary>
        internal const System.String PROTOCOL_KEY_PUTBACK_STATE = "PUT BACK";
        
        /// <summary>
        /// Protocol's constant for YES state.
        /// </summary>
        internal const System.String PROTOCOL_YES_STATE = "YES";
        
        /// <summary>
        /// Protocol's constant for ON state.
        /// </summary>
        internal const System.String PROTOCOL_ON_STATE = "ON";
    }
    
    
    /// <summary>
    /// Provide static class with constants for event types.
    /// </summary>
    internal static class Events
    {
        /// <summary>
        /// Start connection event.
        /// </summary>
        internal const System.String CONNECTING = "CONNECTING";
        
        /// <summary>
        /// Connection error event.
        /// </summary>
        internal const System.String CONNECTION_ERROR = "CONNECTION_ERROR";
        
        /// <summary>
        /// Connect to LorveVia server event.
        /// </summary>
        internal const System.String CONNECTED = "CONNECTED";
        
        /// <summary>
        /// Disconnect event.
        /// </summary>
        internal const System.String DISCONNECTED = "DISCONNECTED";
        
        /// <summary>
        /// Begin synchronization.
        /// </summary>
        internal const System.String SYNC_BEGIN = "SYNC_BEGIN";
        
        /// <summary>
        /// End of synchronization.
        /// </summary>
        internal const System.String SYNC_END = "SYNC_END";
        
        /// <summary>
        /// Synchronization error.
        /// </summary>
        internal const System.String SYNC_ERROR = "SYNC_ERROR";
        
        /// <summary>
        /// Begin sending static user fields.
        /// </summary>
        internal const System.String USERS_STATIC_BEGIN = "USERS_STATIC_BEGIN";
        
        /// <summary>
        /// End Send static user fields.
        /// </summary>
        internal const System.String USERS_STATIC_END = "USERS_STATIC_END";
        
        /// <summary>
        /// Error of Send static user fields.
        /// </summary>
        internal const System.String USERS_STATIC_ERROR = "USERS_STATIC_ERROR";
        
        /// <summary>
        /// Error of Send dinamic user fields.
        /// </summary>
        internal const System.String USER_DYNAMIC_ERROR = "USER_DYNAMIC_ERROR";
        
        /// <summary>
        /// Success of Send dinamic user fields.
        /// </summary>
        internal const System.String USER_DYNAMIC_COMPLETE = "USER_DYNAMIC_COMPLETE";
        
        /// <summary>
        /// Duplicated PIN code on server event.
        /// </summary>
        internal const System.String USER_DUPLICATE_PIN = "USER_DUPLICATE_PIN";
        
        /// <summary>
        /// LorveVia requires a name for user event.
        /// </summary>
        internal const System.String USER_REQUIRED_NAME = "USER_REQUIRED_NAME";
        
        /// <summary>
        /// Error user event.
        /// </summary>
        internal const System.String USER_ERROR = "USER_ERROR";
    }
    
    
    /// <summary>
    /// Provide static class with constants for objects of notice.
    /// </summary>
    internal static class Objects
    {
        /// <summary>
        /// Intellect's connect parameter ROOT.
        /// </summary>
        internal const System.String ROOT = "LORVEVIA";
        
        /// <summary>
        /// Object keys.
        /// </summary>
        internal const System.String KEY = "LORVEVIA_KEY";
        
        /// <summary>
        /// Object blocks.
        /// </summary>
        internal const System.String BLOCK = "LORVEVIA_BLOCK";
        
        /// <summary>
        /// Object places.
        /// </summary>
        internal const System.String PLACE = "LORVEVIA_PLACE";
    }
    
    
    /// <summary>
    /// Typedef static class for params of notices.
    /// </summary>
    internal static class Params
    {
        /// <summary>
        /// Param name for MAX_LOGIN in Intellect.
        /// </summary>
        internal const System.String MAX_LOGIN = "lorvevia_max_login";
        
        /// <summary>
        /// Param name for MAX_PICKUP in Intellect.
        /// </summary>
        internal const System.String MAX_PICKUP = "lorvevia_max_pickup";
        
        /// <summary>
        /// Param name for ADDRESS in Intellect.
        /// </summary>
        internal const System.String ADDRESS = "visit_reg";
        
        /// <summary>
        /// Param name for SURNAME in Intellect.
        /// </summary>
        internal const System.String SURNAME = "surname";
        
        /// <summary>
        /// Param name for PATRONYMIC in Intellect.
        /// </summary>
        internal const System.String PATRONYMIC = "patronymic";
        
        /// <summary>
        /// Param name for PHONE in Intellect.
        /// </summary>
        internal const System.String PHONE = "phone";
        
        /// <summary>
        /// Param name for PHONE_WORK in Intellect.
        /// </summary>
        internal const System.String PHONE_WORK = "teleph_work";
        
        /// <summary>
        /// Param name for EMAIL in Intellect.
        /// </summary>
        internal const System.String EMAIL = "email";
        
        /// <summary>
        /// Param name for COMPANY in Intellect.
        /// </summary>
        internal const System.String COMPANY = "lorvevia_company";
        
        /// <summary>
        /// Param name for DIVISION in Intellect.
        /// </summary>
        internal const System.String DIVISION = "lorvevia_division";
        
        /// <summary>
        /// Param name for ANY_INFO in Intellect.
        /// </summary>
        internal const System.String ANY_INFO = "lorvevia_any_info";
        
        /// <summary>
        /// Param name for internal dinamic information.
        /// </summary>
        internal const System.String INTERNAL_DYNAMIC = "_internal_dynamic";
        
        /// <summary>
        /// Param name for internal cabinet ip-address information.
        /// </summary>
        internal const System.String CABINET_IP = "_cabinet_ip";
        
        /// <summary>
        /// Param name for internal cabinet port information.
        /// </summary>
        internal const System.String CABINET_PORT = "_cabinet_port";
        
        /// <summary>
        /// Param name for internal password information.
        /// </summary>
        internal const System.String PASSWORD = "_password";
        
        /// <summary>
        /// Param name for internal ID information.
        /// </summary>
        internal const System.String ID = "_id";
        
        /// <summary>
        /// Param name for internal "is force show required form".
        /// </summary>
        internal const System.String FORCE_SPR = "_force_spr";
        
        /// <summary>
        /// Param name for Key ID.
        /// </summary>
        internal const System.String KEY_ID = "_key_id";
        
        /// <summary>
        /// Param name for Key name.
        /// </summary>
        internal const System.String KEY_NAME = "_key_name";
        
        /// <summary>
        /// Param name for Last name of user.
        /// </summary>
        internal const System.String LAST_NAME = "_last_name";
        
        /// <summary>
        /// Param name for Middle name of user.
        /// </summary>
        internal const System.String MID_NAME = "_mid_name";
        
        /// <summary>
        /// Param name for First name of user.
        /// </summary>
        internal const System.String FIRST_NAME = "_first_name";
    }
    
    /// <summary>
    /// Provide static class with constants for reacts of notice.
    /// </summary>
    internal static class Reacts
    {
        /// <summary>
        /// Reaction on SYNC command.
        /// </summary>
        internal const System.String SYNC = "SYNC";
        
        /// <summary>
        /// Reaction on SEND_USERS command.
        /// </summary>
        internal const System.String SEND_USERS = "SEND_USERS";
        
        /// <summary>
        /// Reaction on REFRESH command.
        /// </summary>
        internal const System.String REFRESH = "REFRESH";
    }
    
    /// <summary>
    /// Provide static class with constants for state of objects of notice.
    /// </summary>
    internal static class States
    {
        /// <summary>
        /// FIX state.
        /// </summary>
        internal const System.String FIX = "FIX";
        
        /// <summary>
        /// ERROR state.
        /// </summary>
        internal const System.String ERROR = "ERROR";
        
        /// <summary>
        /// HOLD state.
        /// </summary>
        internal const System.String HOLD = "HOLD";
        
        /// <summary>
        /// ON state.
        /// </summary>
        internal const System.String ON = "ON";
        
        /// <summary>
        /// OFF state.
        /// </summary>
        internal const System.String OFF = "OFF";
        
        /// <summary>
        /// PICKUP state.
        /// </summary>
        internal const System.String PICKUP = "PICKUP";
        
        /// <summary>
        /// PUTBACK state.
        /// </summary>
        internal const System.String PUTBACK = "PUTBACK";
        
        /// <summary>
        /// UNKNOWN state.
        /// </summary>
        internal const System.String UNKNOWN = "UNKNOWN";
    }
}
namespace lorvevia.run.Protocol {
    
    
    /// <summary>
    /// Типизированное перечисление, содержащее информацию о типах исключений.
    /// </summary>
    public enum ErrorType : byte {
        
        /// <summary>
        /// Неизвестная ошибка.
        /// </summary>
        Unknown = 0,
        
        /// <summary>
        /// Истекший срок сессии.
        /// </summary>
        SessionExpired = 1,
        
        /// <summary>
        /// Нет данных в запросе.
        /// </summary>
        NoData = 2,
        
        /// <summary>
        /// Заданная сумма не является допустимой.
        /// </summary>
        CrcNotValid = 3,
        
        /// <summary>
        /// <para>
        /// Заданный код уже присутствует.
        /// </para>
        /// <para>
        /// Исключение со значением перечисления CodeExists используется в случае, когда заданный код, который будет применен при добавлении какого-либо объекта, уже присутствует в базе данных. Это возможно, к примеру, при попытке добавления владельца с уже существующим VID.
        /// </para>
        /// </summary>
        CodeExists = 4,
        
        /// <summary>
        /// Ошибок нет.
        /// </summary>
        NoError = 5,
    }
}
namespace lorvevia.run.Transport {
    
    
    /// <summary>
    /// Интерфейс, используемый для обозначения асинхронной команды.
    /// </summary>
    /// <typeparam name="TResult">Тип результата действия, выполняемого командой.</typeparam>
    public interface IAsyncCommand<TResult>
    {
        /// <summary>
        /// Создает задачу для выполнения действия, описанного командой.
        /// </summary>
        /// <returns>Задача, могущая привести к результату выполнения действия, описанного командой, соответствующего определенному типу.</returns>
        System.Threading.Tasks.Task<TResult> ExecuteAsync();
    }
}

namespace lorvevia.GARROLIA {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System.ComponentModel;
    using System.CodeDom.Compiler;
    
    
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThroughAttribute()]
    public class QKEY_ServiceSoapClient : System.ServiceModel.ClientBase<IQKEY_ServiceSoap>, IQKEY_ServiceSoap {
        public QKEY_ServiceSoapClient() {
        }
        
        public QKEY_ServiceSoapClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public QKEY_ServiceSoapClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public QKEY_ServiceSoapClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public QKEY_ServiceSoapClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        GetVersionResponse IQKEY_ServiceSoap.GetVersion(GetVersionRequest request) {
            return base.Channel.GetVersion(request);
        }
        
        public string GetVersion() {
            GetVersionRequest inValue = new GetVersionRequest();
            inValue.Body = new GetVersionRequestBody();
            GetVersionResponse retVal = ((IQKEY_ServiceSoap)(this)).GetVersion(inValue);
            return retVal.Body.GetVersionResult;
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetVersionResponse> IQKEY_ServiceSoap.GetVersionAsync(GetVersionRequest request) {
            return base.Channel.GetVersionAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetVersionResponse> GetVersionAsync() {
            GetVersionRequest inValue = new GetVersionRequest();
            inValue.Body = new GetVersionRequestBody();
            return ((IQKEY_ServiceSoap)(this)).GetVersionAsync(inValue);
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        StartSessionResponse IQKEY_ServiceSoap.StartSession(StartSessionRequest request) {
            return base.Channel.StartSession(request);
        }
        
        public string StartSession() {
            StartSessionRequest inValue = new StartSessionRequest();
            inValue.Body = new StartSessionRequestBody();
            StartSessionResponse retVal = ((IQKEY_ServiceSoap)(this)).StartSession(inValue);
            return retVal.Body.StartSessionResult;
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<StartSessionResponse> IQKEY_ServiceSoap.StartSessionAsync(StartSessionRequest request) {
            return base.Channel.StartSessionAsync(request);
        }
        
        public System.Threading.Tasks.Task<StartSessionResponse> StartSessionAsync() {
            StartSessionRequest inValue = new StartSessionRequest();
            inValue.Body = new StartSessionRequestBody();
            return ((IQKEY_ServiceSoap)(this)).StartSessionAsync(inValue);
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        GetKeyListResponse IQKEY_ServiceSoap.GetKeyList(GetKeyListRequest request) {
            return base.Channel.GetKeyList(request);
        }
        
        public string GetKeyList(string ParamXML, uint ParamCRC) {
            GetKeyListRequest inValue = new GetKeyListRequest();
            inValue.Body = new GetKeyListRequestBody();
            inValue.Body.ParamXML = ParamXML;
            inValue.Body.ParamCRC = ParamCRC;
            GetKeyListResponse retVal = ((IQKEY_ServiceSoap)(this)).GetKeyList(inValue);
            return retVal.Body.GetKeyListResult;
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetKeyListResponse> IQKEY_ServiceSoap.GetKeyListAsync(GetKeyListRequest request) {
            return base.Channel.GetKeyListAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetKeyListResponse> GetKeyListAsync(string ParamXML, uint ParamCRC) {
            GetKeyListRequest inValue = new GetKeyListRequest();
            inValue.Body = new GetKeyListRequestBody();
            inValue.Body.ParamXML = ParamXML;
            inValue.Body.ParamCRC = ParamCRC;
            return ((IQKEY_ServiceSoap)(this)).GetKeyListAsync(inValue);
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        SetKeyNameResponse IQKEY_ServiceSoap.SetKeyName(SetKeyNameRequest request) {
            return base.Channel.SetKeyName(request);
        }
        
        public string SetKeyName(string DataXML, string ParamXML, uint ParamCRC) {
            SetKeyNameRequest inValue = new SetKeyNameRequest();
            inValue.Body = new SetKeyNameRequestBody();
            inValue.Body.DataXML = DataXML;
            inValue.Body.ParamXML = ParamXML;
            inValue.Body.ParamCRC = ParamCRC;
            SetKeyNameResponse retVal = ((IQKEY_ServiceSoap)(this)).SetKeyName(inValue);
            return retVal.Body.SetKeyNameResult;
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<SetKeyNameResponse> IQKEY_ServiceSoap.SetKeyNameAsync(SetKeyNameRequest request) {
            return base.Channel.SetKeyNameAsync(request);
        }
        
        public System.Threading.Tasks.Task<SetKeyNameResponse> SetKeyNameAsync(string DataXML, string ParamXML, uint ParamCRC) {
            SetKeyNameRequest inValue = new SetKeyNameRequest();
            inValue.Body = new SetKeyNameRequestBody();
            inValue.Body.DataXML = DataXML;
            inValue.Body.ParamXML = ParamXML;
            inValue.Body.ParamCRC = ParamCRC;
            return ((IQKEY_ServiceSoap)(this)).SetKeyNameAsync(inValue);
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        GetOwnerListResponse IQKEY_ServiceSoap.GetOwnerList(GetOwnerListRequest request) {
            return base.Channel.GetOwnerList(request);
        }
        
        public string GetOwnerList(string ParamXML, uint ParamCRC) {
            GetOwnerListRequest inValue = new GetOwnerListRequest();
            inValue.Body = new GetOwnerListRequestBody();
            inValue.Body.ParamXML = ParamXML;
            inValue.Body.ParamCRC = ParamCRC;
            GetOwnerListResponse retVal = ((IQKEY_ServiceSoap)(this)).GetOwnerList(inValue);
            return retVal.Body.GetOwnerListResult;
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetOwnerListResponse> IQKEY_ServiceSoap.GetOwnerListAsync(GetOwnerListRequest request) {
            return base.Channel.GetOwnerListAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetOwnerListResponse> GetOwnerListAsync(string ParamXML, uint ParamCRC) {
            GetOwnerListRequest inValue = new GetOwnerListRequest();
            inValue.Body = new GetOwnerListRequestBody();
            inValue.Body.ParamXML = ParamXML;
            inValue.Body.ParamCRC = ParamCRC;
            return ((IQKEY_ServiceSoap)(this)).GetOwnerListAsync(inValue);
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        GetOwnerListExtResponse IQKEY_ServiceSoap.GetOwnerListExt(GetOwnerListExtRequest request) {
            return base.Channel.GetOwnerListExt(request);
        }
        
        public string GetOwnerListExt(string ParamXML, uint ParamCRC) {
            GetOwnerListExtRequest inValue = new GetOwnerListExtRequest();
            inValue.Body = new GetOwnerListExtRequestBody();
            inValue.Body.ParamXML = ParamXML;
            inValue.Body.ParamCRC = ParamCRC;
            GetOwnerListExtResponse retVal = ((IQKEY_ServiceSoap)(this)).GetOwnerListExt(inValue);
            return retVal.Body.GetOwnerListExtResult;
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetOwnerListExtResponse> IQKEY_ServiceSoap.GetOwnerListExtAsync(GetOwnerListExtRequest request) {
            return base.Channel.GetOwnerListExtAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetOwnerListExtResponse> GetOwnerListExtAsync(string ParamXML, uint ParamCRC) {
            GetOwnerListExtRequest inValue = new GetOwnerListExtRequest();
            inValue.Body = new GetOwnerListExtRequestBody();
            inValue.Body.ParamXML = ParamXML;
            inValue.Body.ParamCRC = ParamCRC;
            return ((IQKEY_ServiceSoap)(this)).GetOwnerListExtAsync(inValue);
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        AddOwnerResponse IQKEY_ServiceSoap.AddOwner(AddOwnerRequest request) {
            return base.Channel.AddOwner(request);
        }
        
        public string AddOwner(string DataXML, string ParamXML, uint ParamCRC) {
            AddOwnerRequest inValue = new AddOwnerRequest();
            inValue.Body = new AddOwnerRequestBody();
            inValue.Body.DataXML = DataXML;
            inValue.Body.ParamXML = ParamXML;
            inValue.Body.ParamCRC = ParamCRC;
            AddOwnerResponse retVal = ((IQKEY_ServiceSoap)(this)).AddOwner(inValue);
            return retVal.Body.AddOwnerResult;
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AddOwnerResponse> IQKEY_ServiceSoap.AddOwnerAsync(AddOwnerRequest request) {
            return base.Channel.AddOwnerAsync(request);
        }
        
        public System.Threading.Tasks.Task<AddOwnerResponse> AddOwnerAsync(string DataXML, string ParamXML, uint ParamCRC) {
            AddOwnerRequest inValue = new AddOwnerRequest();
            inValue.Body = new AddOwnerRequestBody();
            inValue.Body.DataXML = DataXML;
            inValue.Body.ParamXML = ParamXML;
            inValue.Body.ParamCRC = ParamCRC;
            return ((IQKEY_ServiceSoap)(this)).AddOwnerAsync(inValue);
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        ResetOwnerLoginCountResponse IQKEY_ServiceSoap.ResetOwnerLoginCount(ResetOwnerLoginCountRequest request) {
            return base.Channel.ResetOwnerLoginCount(request);
        }
        
        public string ResetOwnerLoginCount(string DataXML, string ParamXML, uint ParamCRC) {
            ResetOwnerLoginCountRequest inValue = new ResetOwnerLoginCountRequest();
            inValue.Body = new ResetOwnerLoginCountRequestBody();
            inValue.Body.DataXML = DataXML;
            inValue.Body.ParamXML = ParamXML;
            inValue.Body.ParamCRC = ParamCRC;
            ResetOwnerLoginCountResponse retVal = ((IQKEY_ServiceSoap)(this)).ResetOwnerLoginCount(inValue);
            return retVal.Body.ResetOwnerLoginCountResult;
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<ResetOwnerLoginCountResponse> IQKEY_ServiceSoap.ResetOwnerLoginCountAsync(ResetOwnerLoginCountRequest request) {
            return base.Channel.ResetOwnerLoginCountAsync(request);
        }
        
        public System.Threading.Tasks.Task<ResetOwnerLoginCountResponse> ResetOwnerLoginCountAsync(string DataXML, string ParamXML, uint ParamCRC) {
            ResetOwnerLoginCountRequest inValue = new ResetOwnerLoginCountRequest();
            inValue.Body = new ResetOwnerLoginCountRequestBody();
            inValue.Body.DataXML = DataXML;
            inValue.Body.ParamXML = ParamXML;
            inValue.Body.ParamCRC = ParamCRC;
            return ((IQKEY_ServiceSoap)(this)).ResetOwnerLoginCountAsync(inValue);
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        DelOwnerResponse IQKEY_ServiceSoap.DelOwner(DelOwnerRequest request) {
            return base.Channel.DelOwner(request);
        }
        
        public string DelOwner(string DataXML, string ParamXML, uint ParamCRC) {
            DelOwnerRequest inValue = new DelOwnerRequest();
            inValue.Body = new DelOwnerRequestBody();
            inValue.Body.DataXML = DataXML;
            inValue.Body.ParamXML = ParamXML;
            inValue.Body.ParamCRC = ParamCRC;
            DelOwnerResponse retVal = ((IQKEY_ServiceSoap)(this)).DelOwner(inValue);
            return retVal.Body.DelOwnerResult;
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<DelOwnerResponse> IQKEY_ServiceSoap.DelOwnerAsync(DelOwnerRequest request) {
            return base.Channel.DelOwnerAsync(request);
        }
        
        public System.Threading.Tasks.Task<DelOwnerResponse> DelOwnerAsync(string DataXML, string ParamXML, uint ParamCRC) {
            DelOwnerRequest inValue = new DelOwnerRequest();
            inValue.Body = new DelOwnerRequestBody();
            inValue.Body.DataXML = DataXML;
            inValue.Body.ParamXML = ParamXML;
            inValue.Body.ParamCRC = ParamCRC;
            return ((IQKEY_ServiceSoap)(this)).DelOwnerAsync(inValue);
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        GetOwnerInfoResponse IQKEY_ServiceSoap.GetOwnerInfo(GetOwnerInfoRequest request) {
            return base.Channel.GetOwnerInfo(request);
        }
        
        public string GetOwnerInfo(string DataXML, string ParamXML, uint ParamCRC) {
            GetOwnerInfoRequest inValue = new GetOwnerInfoRequest();
            inValue.Body = new GetOwnerInfoRequestBody();
            inValue.Body.DataXML = DataXML;
            inValue.Body.ParamXML = ParamXML;
            inValue.Body.ParamCRC = ParamCRC;
            GetOwnerInfoResponse retVal = ((IQKEY_ServiceSoap)(this)).GetOwnerInfo(inValue);
            return retVal.Body.GetOwnerInfoResult;
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetOwnerInfoResponse> IQKEY_ServiceSoap.GetOwnerInfoAsync(GetOwnerInfoRequest request) {
            return base.Channel.GetOwnerInfoAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetOwnerInfoResponse> GetOwnerInfoAsync(string DataXML, string ParamXML, uint ParamCRC) {
            GetOwnerInfoRequest inValue = new GetOwnerInfoRequest();
            inValue.Body = new GetOwnerInfoRequestBody();
            inValue.Body.DataXML = DataXML;
            inValue.Body.ParamXML = ParamXML;
            inValue.Body.ParamCRC = ParamCRC;
            return ((IQKEY_ServiceSoap)(this)).GetOwnerInfoAsync(inValue);
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        GetOwnerPickedUpKeysResponse IQKEY_ServiceSoap.GetOwnerPickedUpKeys(GetOwnerPickedUpKeysRequest request) {
            return base.Channel.GetOwnerPickedUpKeys(request);
        }
        
        public string GetOwnerPickedUpKeys(string DataXML, string ParamXML, uint ParamCRC) {
            GetOwnerPickedUpKeysRequest inValue = new GetOwnerPickedUpKeysRequest();
            inValue.Body = new GetOwnerPickedUpKeysRequestBody();
            inValue.Body.DataXML = DataXML;
            inValue.Body.ParamXML = ParamXML;
            inValue.Body.ParamCRC = ParamCRC;
            GetOwnerPickedUpKeysResponse retVal = ((IQKEY_ServiceSoap)(this)).GetOwnerPickedUpKeys(inValue);
            return retVal.Body.GetOwnerPickedUpKeysResult;
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetOwnerPickedUpKeysResponse> IQKEY_ServiceSoap.GetOwnerPickedUpKeysAsync(GetOwnerPickedUpKeysRequest request) {
            return base.Channel.GetOwnerPickedUpKeysAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetOwnerPickedUpKeysResponse> GetOwnerPickedUpKeysAsync(string DataXML, string ParamXML, uint ParamCRC) {
            GetOwnerPickedUpKeysRequest inValue = new GetOwnerPickedUpKeysRequest();
            inValue.Body = new GetOwnerPickedUpKeysRequestBody();
            inValue.Body.DataXML = DataXML;
            inValue.Body.ParamXML = ParamXML;
            inValue.Body.ParamCRC = ParamCRC;
            return ((IQKEY_ServiceSoap)(this)).GetOwnerPickedUpKeysAsync(inValue);
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        GetLogListResponse IQKEY_ServiceSoap.GetLogList(GetLogListRequest request) {
            return base.Channel.GetLogList(request);
        }
        
        public string GetLogList(string DataXML, string ParamXML, uint ParamCRC) {
            GetLogListRequest inValue = new GetLogListRequest();
            inValue.Body = new GetLogListRequestBody();
            inValue.Body.DataXML = DataXML;
            inValue.Body.ParamXML = ParamXML;
            inValue.Body.ParamCRC = ParamCRC;
            GetLogListResponse retVal = ((IQKEY_ServiceSoap)(this)).GetLogList(inValue);
            return retVal.Body.GetLogListResult;
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetLogListResponse> IQKEY_ServiceSoap.GetLogListAsync(GetLogListRequest request) {
            return base.Channel.GetLogListAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetLogListResponse> GetLogListAsync(string DataXML, string ParamXML, uint ParamCRC) {
            GetLogListRequest inValue = new GetLogListRequest();
            inValue.Body = new GetLogListRequestBody();
            inValue.Body.DataXML = DataXML;
            inValue.Body.ParamXML = ParamXML;
            inValue.Body.ParamCRC = ParamCRC;
            return ((IQKEY_ServiceSoap)(this)).GetLogListAsync(inValue);
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        GetKeyPlaceStatusListResponse IQKEY_ServiceSoap.GetKeyPlaceStatusList(GetKeyPlaceStatusListRequest request) {
            return base.Channel.GetKeyPlaceStatusList(request);
        }
        
        public string GetKeyPlaceStatusList(string ParamXML, uint ParamCRC) {
            GetKeyPlaceStatusListRequest inValue = new GetKeyPlaceStatusListRequest();
            inValue.Body = new GetKeyPlaceStatusListRequestBody();
            inValue.Body.ParamXML = ParamXML;
            inValue.Body.ParamCRC = ParamCRC;
            GetKeyPlaceStatusListResponse retVal = ((IQKEY_ServiceSoap)(this)).GetKeyPlaceStatusList(inValue);
            return retVal.Body.GetKeyPlaceStatusListResult;
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetKeyPlaceStatusListResponse> IQKEY_ServiceSoap.GetKeyPlaceStatusListAsync(GetKeyPlaceStatusListRequest request) {
            return base.Channel.GetKeyPlaceStatusListAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetKeyPlaceStatusListResponse> GetKeyPlaceStatusListAsync(string ParamXML, uint ParamCRC) {
            GetKeyPlaceStatusListRequest inValue = new GetKeyPlaceStatusListRequest();
            inValue.Body = new GetKeyPlaceStatusListRequestBody();
            inValue.Body.ParamXML = ParamXML;
            inValue.Body.ParamCRC = ParamCRC;
            return ((IQKEY_ServiceSoap)(this)).GetKeyPlaceStatusListAsync(inValue);
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        GetKeyPlaceStatusResponse IQKEY_ServiceSoap.GetKeyPlaceStatus(GetKeyPlaceStatusRequest request) {
            return base.Channel.GetKeyPlaceStatus(request);
        }
        
        public string GetKeyPlaceStatus(string DataXML, string ParamXML, uint ParamCRC) {
            GetKeyPlaceStatusRequest inValue = new GetKeyPlaceStatusRequest();
            inValue.Body = new GetKeyPlaceStatusRequestBody();
            inValue.Body.DataXML = DataXML;
            inValue.Body.ParamXML = ParamXML;
            inValue.Body.ParamCRC = ParamCRC;
            GetKeyPlaceStatusResponse retVal = ((IQKEY_ServiceSoap)(this)).GetKeyPlaceStatus(inValue);
            return retVal.Body.GetKeyPlaceStatusResult;
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetKeyPlaceStatusResponse> IQKEY_ServiceSoap.GetKeyPlaceStatusAsync(GetKeyPlaceStatusRequest request) {
            return base.Channel.GetKeyPlaceStatusAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetKeyPlaceStatusResponse> GetKeyPlaceStatusAsync(string DataXML, string ParamXML, uint ParamCRC) {
            GetKeyPlaceStatusRequest inValue = new GetKeyPlaceStatusRequest();
            inValue.Body = new GetKeyPlaceStatusRequestBody();
            inValue.Body.DataXML = DataXML;
            inValue.Body.ParamXML = ParamXML;
            inValue.Body.ParamCRC = ParamCRC;
            return ((IQKEY_ServiceSoap)(this)).GetKeyPlaceStatusAsync(inValue);
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        GetKeyStatusListResponse IQKEY_ServiceSoap.GetKeyStatusList(GetKeyStatusListRequest request) {
            return base.Channel.GetKeyStatusList(request);
        }
        
        public string GetKeyStatusList(string ParamXML, uint ParamCRC) {
            GetKeyStatusListRequest inValue = new GetKeyStatusListRequest();
            inValue.Body = new GetKeyStatusListRequestBody();
            inValue.Body.ParamXML = ParamXML;
            inValue.Body.ParamCRC = ParamCRC;
            GetKeyStatusListResponse retVal = ((IQKEY_ServiceSoap)(this)).GetKeyStatusList(inValue);
            return retVal.Body.GetKeyStatusListResult;
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetKeyStatusListResponse> IQKEY_ServiceSoap.GetKeyStatusListAsync(GetKeyStatusListRequest request) {
            return base.Channel.GetKeyStatusListAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetKeyStatusListResponse> GetKeyStatusListAsync(string ParamXML, uint ParamCRC) {
            GetKeyStatusListRequest inValue = new GetKeyStatusListRequest();
            inValue.Body = new GetKeyStatusListRequestBody();
            inValue.Body.ParamXML = ParamXML;
            inValue.Body.ParamCRC = ParamCRC;
            return ((IQKEY_ServiceSoap)(this)).GetKeyStatusListAsync(inValue);
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        GetKeyStatusResponse IQKEY_ServiceSoap.GetKeyStatus(GetKeyStatusRequest request) {
            return base.Channel.GetKeyStatus(request);
        }
        
        public string GetKeyStatus(string DataXML, string ParamXML, uint ParamCRC) {
            GetKeyStatusRequest inValue = new GetKeyStatusRequest();
            inValue.Body = new GetKeyStatusRequestBody();
            inValue.Body.DataXML = DataXML;
            inValue.Body.ParamXML = ParamXML;
            inValue.Body.ParamCRC = ParamCRC;
            GetKeyStatusResponse retVal = ((IQKEY_ServiceSoap)(this)).GetKeyStatus(inValue);
            return retVal.Body.GetKeyStatusResult;
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetKeyStatusResponse> IQKEY_ServiceSoap.GetKeyStatusAsync(GetKeyStatusRequest request) {
            return base.Channel.GetKeyStatusAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetKeyStatusResponse> GetKeyStatusAsync(string DataXML, string ParamXML, uint ParamCRC) {
            GetKeyStatusRequest inValue = new GetKeyStatusRequest();
            inValue.Body = new GetKeyStatusRequestBody();
            inValue.Body.DataXML = DataXML;
            inValue.Body.ParamXML = ParamXML;
            inValue.Body.ParamCRC = ParamCRC;
            return ((IQKEY_ServiceSoap)(this)).GetKeyStatusAsync(inValue);
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        GetKeyHistroryResponse IQKEY_ServiceSoap.GetKeyHistrory(GetKeyHistroryRequest request) {
            return base.Channel.GetKeyHistrory(request);
        }
        
        public string GetKeyHistrory(string DataXML, string ParamXML, uint ParamCRC) {
            GetKeyHistroryRequest inValue = new GetKeyHistroryRequest();
            inValue.Body = new GetKeyHistroryRequestBody();
            inValue.Body.DataXML = DataXML;
            inValue.Body.ParamXML = ParamXML;
            inValue.Body.ParamCRC = ParamCRC;
            GetKeyHistroryResponse retVal = ((IQKEY_ServiceSoap)(this)).GetKeyHistrory(inValue);
            return retVal.Body.GetKeyHistroryResult;
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetKeyHistroryResponse> IQKEY_ServiceSoap.GetKeyHistroryAsync(GetKeyHistroryRequest request) {
            return base.Channel.GetKeyHistroryAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetKeyHistroryResponse> GetKeyHistroryAsync(string DataXML, string ParamXML, uint ParamCRC) {
            GetKeyHistroryRequest inValue = new GetKeyHistroryRequest();
            inValue.Body = new GetKeyHistroryRequestBody();
            inValue.Body.DataXML = DataXML;
            inValue.Body.ParamXML = ParamXML;
            inValue.Body.ParamCRC = ParamCRC;
            return ((IQKEY_ServiceSoap)(this)).GetKeyHistroryAsync(inValue);
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        GetBookingListResponse IQKEY_ServiceSoap.GetBookingList(GetBookingListRequest request) {
            return base.Channel.GetBookingList(request);
        }
        
        public string GetBookingList(string DataXML, string ParamXML, uint ParamCRC) {
            GetBookingListRequest inValue = new GetBookingListRequest();
            inValue.Body = new GetBookingListRequestBody();
            inValue.Body.DataXML = DataXML;
            inValue.Body.ParamXML = ParamXML;
            inValue.Body.ParamCRC = ParamCRC;
            GetBookingListResponse retVal = ((IQKEY_ServiceSoap)(this)).GetBookingList(inValue);
            return retVal.Body.GetBookingListResult;
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetBookingListResponse> IQKEY_ServiceSoap.GetBookingListAsync(GetBookingListRequest request) {
            return base.Channel.GetBookingListAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetBookingListResponse> GetBookingListAsync(string DataXML, string ParamXML, uint ParamCRC) {
            GetBookingListRequest inValue = new GetBookingListRequest();
            inValue.Body = new GetBookingListRequestBody();
            inValue.Body.DataXML = DataXML;
            inValue.Body.ParamXML = ParamXML;
            inValue.Body.ParamCRC = ParamCRC;
            return ((IQKEY_ServiceSoap)(this)).GetBookingListAsync(inValue);
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        DelBookingResponse IQKEY_ServiceSoap.DelBooking(DelBookingRequest request) {
            return base.Channel.DelBooking(request);
        }
        
        public string DelBooking(string DataXML, string ParamXML, uint ParamCRC) {
            DelBookingRequest inValue = new DelBookingRequest();
            inValue.Body = new DelBookingRequestBody();
            inValue.Body.DataXML = DataXML;
            inValue.Body.ParamXML = ParamXML;
            inValue.Body.ParamCRC = ParamCRC;
            DelBookingResponse retVal = ((IQKEY_ServiceSoap)(this)).DelBooking(inValue);
            return retVal.Body.DelBookingResult;
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<DelBookingResponse> IQKEY_ServiceSoap.DelBookingAsync(DelBookingRequest request) {
            return base.Channel.DelBookingAsync(request);
        }
        
        public System.Threading.Tasks.Task<DelBookingResponse> DelBookingAsync(string DataXML, string ParamXML, uint ParamCRC) {
            DelBookingRequest inValue = new DelBookingRequest();
            inValue.Body = new DelBookingRequestBody();
            inValue.Body.DataXML = DataXML;
            inValue.Body.ParamXML = ParamXML;
            inValue.Body.ParamCRC = ParamCRC;
            return ((IQKEY_ServiceSoap)(this)).DelBookingAsync(inValue);
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        AddBookingResponse IQKEY_ServiceSoap.AddBooking(AddBookingRequest request) {
            return base.Channel.AddBooking(request);
        }
        
        public string AddBooking(string DataXML, string ParamXML, uint ParamCRC) {
            AddBookingRequest inValue = new AddBookingRequest();
            inValue.Body = new AddBookingRequestBody();
            inValue.Body.DataXML = DataXML;
            inValue.Body.ParamXML = ParamXML;
            inValue.Body.ParamCRC = ParamCRC;
            AddBookingResponse retVal = ((IQKEY_ServiceSoap)(this)).AddBooking(inValue);
            return retVal.Body.AddBookingResult;
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AddBookingResponse> IQKEY_ServiceSoap.AddBookingAsync(AddBookingRequest request) {
            return base.Channel.AddBookingAsync(request);
        }
        
        public System.Threading.Tasks.Task<AddBookingResponse> AddBookingAsync(string DataXML, string ParamXML, uint ParamCRC) {
            AddBookingRequest inValue = new AddBookingRequest();
            inValue.Body = new AddBookingRequestBody();
            inValue.Body.DataXML = DataXML;
            inValue.Body.ParamXML = ParamXML;
            inValue.Body.ParamCRC = ParamCRC;
            return ((IQKEY_ServiceSoap)(this)).AddBookingAsync(inValue);
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        GetGroupListResponse IQKEY_ServiceSoap.GetGroupList(GetGroupListRequest request) {
            return base.Channel.GetGroupList(request);
        }
        
        public string GetGroupList(string ParamXML, uint ParamCRC) {
            GetGroupListRequest inValue = new GetGroupListRequest();
            inValue.Body = new GetGroupListRequestBody();
            inValue.Body.ParamXML = ParamXML;
            inValue.Body.ParamCRC = ParamCRC;
            GetGroupListResponse retVal = ((IQKEY_ServiceSoap)(this)).GetGroupList(inValue);
            return retVal.Body.GetGroupListResult;
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetGroupListResponse> IQKEY_ServiceSoap.GetGroupListAsync(GetGroupListRequest request) {
            return base.Channel.GetGroupListAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetGroupListResponse> GetGroupListAsync(string ParamXML, uint ParamCRC) {
            GetGroupListRequest inValue = new GetGroupListRequest();
            inValue.Body = new GetGroupListRequestBody();
            inValue.Body.ParamXML = ParamXML;
            inValue.Body.ParamCRC = ParamCRC;
            return ((IQKEY_ServiceSoap)(this)).GetGroupListAsync(inValue);
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        AddGroupResponse IQKEY_ServiceSoap.AddGroup(AddGroupRequest request) {
            return base.Channel.AddGroup(request);
        }
        
        public string AddGroup(string DataXML, string ParamXML, uint ParamCRC) {
            AddGroupRequest inValue = new AddGroupRequest();
            inValue.Body = new AddGroupRequestBody();
            inValue.Body.DataXML = DataXML;
            inValue.Body.ParamXML = ParamXML;
            inValue.Body.ParamCRC = ParamCRC;
            AddGroupResponse retVal = ((IQKEY_ServiceSoap)(this)).AddGroup(inValue);
            return retVal.Body.AddGroupResult;
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AddGroupResponse> IQKEY_ServiceSoap.AddGroupAsync(AddGroupRequest request) {
            return base.Channel.AddGroupAsync(request);
        }
        
        public System.Threading.Tasks.Task<AddGroupResponse> AddGroupAsync(string DataXML, string ParamXML, uint ParamCRC) {
            AddGroupRequest inValue = new AddGroupRequest();
            inValue.Body = new AddGroupRequestBody();
            inValue.Body.DataXML = DataXML;
            inValue.Body.ParamXML = ParamXML;
            inValue.Body.ParamCRC = ParamCRC;
            return ((IQKEY_ServiceSoap)(this)).AddGroupAsync(inValue);
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        GetGroupInfoResponse IQKEY_ServiceSoap.GetGroupInfo(GetGroupInfoRequest request) {
            return base.Channel.GetGroupInfo(request);
        }
        
        public string GetGroupInfo(string DataXML, string ParamXML, uint ParamCRC) {
            GetGroupInfoRequest inValue = new GetGroupInfoRequest();
            inValue.Body = new GetGroupInfoRequestBody();
            inValue.Body.DataXML = DataXML;
            inValue.Body.ParamXML = ParamXML;
            inValue.Body.ParamCRC = ParamCRC;
            GetGroupInfoResponse retVal = ((IQKEY_ServiceSoap)(this)).GetGroupInfo(inValue);
            return retVal.Body.GetGroupInfoResult;
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetGroupInfoResponse> IQKEY_ServiceSoap.GetGroupInfoAsync(GetGroupInfoRequest request) {
            return base.Channel.GetGroupInfoAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetGroupInfoResponse> GetGroupInfoAsync(string DataXML, string ParamXML, uint ParamCRC) {
            GetGroupInfoRequest inValue = new GetGroupInfoRequest();
            inValue.Body = new GetGroupInfoRequestBody();
            inValue.Body.DataXML = DataXML;
            inValue.Body.ParamXML = ParamXML;
            inValue.Body.ParamCRC = ParamCRC;
            return ((IQKEY_ServiceSoap)(this)).GetGroupInfoAsync(inValue);
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        DelGroupResponse IQKEY_ServiceSoap.DelGroup(DelGroupRequest request) {
            return base.Channel.DelGroup(request);
        }
        
        public string DelGroup(string DataXML, string ParamXML, uint ParamCRC) {
            DelGroupRequest inValue = new DelGroupRequest();
            inValue.Body = new DelGroupRequestBody();
            inValue.Body.DataXML = DataXML;
            inValue.Body.ParamXML = ParamXML;
            inValue.Body.ParamCRC = ParamCRC;
            DelGroupResponse retVal = ((IQKEY_ServiceSoap)(this)).DelGroup(inValue);
            return retVal.Body.DelGroupResult;
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<DelGroupResponse> IQKEY_ServiceSoap.DelGroupAsync(DelGroupRequest request) {
            return base.Channel.DelGroupAsync(request);
        }
        
        public System.Threading.Tasks.Task<DelGroupResponse> DelGroupAsync(string DataXML, string ParamXML, uint ParamCRC) {
            DelGroupRequest inValue = new DelGroupRequest();
            inValue.Body = new DelGroupRequestBody();
            inValue.Body.DataXML = DataXML;
            inValue.Body.ParamXML = ParamXML;
            inValue.Body.ParamCRC = ParamCRC;
            return ((IQKEY_ServiceSoap)(this)).DelGroupAsync(inValue);
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        AddMemberToGroupResponse IQKEY_ServiceSoap.AddMemberToGroup(AddMemberToGroupRequest request) {
            return base.Channel.AddMemberToGroup(request);
        }
        
        public string AddMemberToGroup(string DataXML, string ParamXML, uint ParamCRC) {
            AddMemberToGroupRequest inValue = new AddMemberToGroupRequest();
            inValue.Body = new AddMemberToGroupRequestBody();
            inValue.Body.DataXML = DataXML;
            inValue.Body.ParamXML = ParamXML;
            inValue.Body.ParamCRC = ParamCRC;
            AddMemberToGroupResponse retVal = ((IQKEY_ServiceSoap)(this)).AddMemberToGroup(inValue);
            return retVal.Body.AddMemberToGroupResult;
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AddMemberToGroupResponse> IQKEY_ServiceSoap.AddMemberToGroupAsync(AddMemberToGroupRequest request) {
            return base.Channel.AddMemberToGroupAsync(request);
        }
        
        public System.Threading.Tasks.Task<AddMemberToGroupResponse> AddMemberToGroupAsync(string DataXML, string ParamXML, uint ParamCRC) {
            AddMemberToGroupRequest inValue = new AddMemberToGroupRequest();
            inValue.Body = new AddMemberToGroupRequestBody();
            inValue.Body.DataXML = DataXML;
            inValue.Body.ParamXML = ParamXML;
            inValue.Body.ParamCRC = ParamCRC;
            return ((IQKEY_ServiceSoap)(this)).AddMemberToGroupAsync(inValue);
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        DelMemberFromGroupResponse IQKEY_ServiceSoap.DelMemberFromGroup(DelMemberFromGroupRequest request) {
            return base.Channel.DelMemberFromGroup(request);
        }
        
        public string DelMemberFromGroup(string DataXML, string ParamXML, uint ParamCRC) {
            DelMemberFromGroupRequest inValue = new DelMemberFromGroupRequest();
            inValue.Body = new DelMemberFromGroupRequestBody();
            inValue.Body.DataXML = DataXML;
            inValue.Body.ParamXML = ParamXML;
            inValue.Body.ParamCRC = ParamCRC;
            DelMemberFromGroupResponse retVal = ((IQKEY_ServiceSoap)(this)).DelMemberFromGroup(inValue);
            return retVal.Body.DelMemberFromGroupResult;
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<DelMemberFromGroupResponse> IQKEY_ServiceSoap.DelMemberFromGroupAsync(DelMemberFromGroupRequest request) {
            return base.Channel.DelMemberFromGroupAsync(request);
        }
        
        public System.Threading.Tasks.Task<DelMemberFromGroupResponse> DelMemberFromGroupAsync(string DataXML, string ParamXML, uint ParamCRC) {
            DelMemberFromGroupRequest inValue = new DelMemberFromGroupRequest();
            inValue.Body = new DelMemberFromGroupRequestBody();
            inValue.Body.DataXML = DataXML;
            inValue.Body.ParamXML = ParamXML;
            inValue.Body.ParamCRC = ParamCRC;
            return ((IQKEY_ServiceSoap)(this)).DelMemberFromGroupAsync(inValue);
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        AddKeyToGroupResponse IQKEY_ServiceSoap.AddKeyToGroup(AddKeyToGroupRequest request) {
            return base.Channel.AddKeyToGroup(request);
        }
        
        public string AddKeyToGroup(string DataXML, string ParamXML, uint ParamCRC) {
            AddKeyToGroupRequest inValue = new AddKeyToGroupRequest();
            inValue.Body = new AddKeyToGroupRequestBody();
            inValue.Body.DataXML = DataXML;
            inValue.Body.ParamXML = ParamXML;
            inValue.Body.ParamCRC = ParamCRC;
            AddKeyToGroupResponse retVal = ((IQKEY_ServiceSoap)(this)).AddKeyToGroup(inValue);
            return retVal.Body.AddKeyToGroupResult;
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AddKeyToGroupResponse> IQKEY_ServiceSoap.AddKeyToGroupAsync(AddKeyToGroupRequest request) {
            return base.Channel.AddKeyToGroupAsync(request);
        }
        
        public System.Threading.Tasks.Task<AddKeyToGroupResponse> AddKeyToGroupAsync(string DataXML, string ParamXML, uint ParamCRC) {
            AddKeyToGroupRequest inValue = new AddKeyToGroupRequest();
            inValue.Body = new AddKeyToGroupRequestBody();
            inValue.Body.DataXML = DataXML;
            inValue.Body.ParamXML = ParamXML;
            inValue.Body.ParamCRC = ParamCRC;
            return ((IQKEY_ServiceSoap)(this)).AddKeyToGroupAsync(inValue);
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        DelKeyFromGroupResponse IQKEY_ServiceSoap.DelKeyFromGroup(DelKeyFromGroupRequest request) {
            return base.Channel.DelKeyFromGroup(request);
        }
        
        public string DelKeyFromGroup(string DataXML, string ParamXML, uint ParamCRC) {
            DelKeyFromGroupRequest inValue = new DelKeyFromGroupRequest();
            inValue.Body = new DelKeyFromGroupRequestBody();
            inValue.Body.DataXML = DataXML;
            inValue.Body.ParamXML = ParamXML;
            inValue.Body.ParamCRC = ParamCRC;
            DelKeyFromGroupResponse retVal = ((IQKEY_ServiceSoap)(this)).DelKeyFromGroup(inValue);
            return retVal.Body.DelKeyFromGroupResult;
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<DelKeyFromGroupResponse> IQKEY_ServiceSoap.DelKeyFromGroupAsync(DelKeyFromGroupRequest request) {
            return base.Channel.DelKeyFromGroupAsync(request);
        }
        
        public System.Threading.Tasks.Task<DelKeyFromGroupResponse> DelKeyFromGroupAsync(string DataXML, string ParamXML, uint ParamCRC) {
            DelKeyFromGroupRequest inValue = new DelKeyFromGroupRequest();
            inValue.Body = new DelKeyFromGroupRequestBody();
            inValue.Body.DataXML = DataXML;
            inValue.Body.ParamXML = ParamXML;
            inValue.Body.ParamCRC = ParamCRC;
            return ((IQKEY_ServiceSoap)(this)).DelKeyFromGroupAsync(inValue);
        }
    }
}

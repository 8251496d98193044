/*
 * Exposes the operations of a WCF service client as pairs of members; this is one partial slice of
 * the AeosWebServiceType client class. For each operation, an explicit interface member takes the
 * request wrapper and hands it straight to base.Channel, the proxy that ClientBase builds from its
 * endpoint configuration. A public convenience member takes the bare argument, packs it into a
 * freshly created wrapper and calls the explicit member through a cast to the interface.
 * Synchronous convenience members then return a single field of the response wrapper, while the
 * task-returning ones hand back the whole response. No state is kept here beyond what ClientBase
 * itself holds.
 */
namespace JalmeMex.run
{
    using JalmeMex;
    
    
    public partial class AeosWebServiceTypeClient : System.ServiceModel.ClientBase<AeosWebServiceType>, AeosWebServiceType {
        
        /// <summary>
        /// Fills a new unblockToken request with the caller's IdentifierData and passes it to the
        /// interface's unblockTokenAsync. The task is returned without being awaited, so the caller
        /// receives the complete unblockTokenResponse and must read any result field from it.
        /// </summary>
        public System.Threading.Tasks.Task<unblockTokenResponse> unblockTokenAsync(IdentifierData IdentifierUnblock) {
            unblockToken inValue = new unblockToken();
            inValue.IdentifierUnblock = IdentifierUnblock;
            // The cast is required because members implemented explicitly cannot be called through
            // a class-typed reference. It routes the call to the interface member that forwards to
            // base.Channel, instead of back into a public overload.
            return ((AeosWebServiceType)(this)).unblockTokenAsync(inValue);
        }

        /// <summary>
        /// EditorBrowsable Advanced hides this wrapper-taking form from default IntelliSense
        /// listings, which leaves the id-taking overload as the visible entry point. This member
        /// can only be reached through an AeosWebServiceType reference, as the cast in the
        /// convenience methods does.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        findCarrierTokenResponse AeosWebServiceType.findCarrierToken(findCarrierToken request) {
            // base.Channel is the proxy that ClientBase creates on first use. A synchronous call
            // here blocks the calling thread until the reply arrives, and communication, timeout
            // or service faults surface as exceptions thrown from this line up through the
            // convenience method.
            return base.Channel.findCarrierToken(request);
        }
        
        /// <summary>
        /// Looks up identifiers for one carrier. The id is stored in CarrierIdToken of a new
        /// request, the request goes out through the explicit member, and the identifier array is
        /// taken from the reply.
        /// </summary>
        public IdentifierInfo[] findCarrierToken(long CarrierIdToken) {
            findCarrierToken inValue = new findCarrierToken();
            inValue.CarrierIdToken = CarrierIdToken;
            findCarrierTokenResponse retVal = ((AeosWebServiceType)(this)).findCarrierToken(inValue);
            // Only IdentifierList is passed back and the rest of the response wrapper is dropped.
            // The response is dereferenced without a check, so a null reply would raise
            // NullReferenceException here rather than yielding null.
            return retVal.IdentifierList;
        }
        
        /// <summary>
        /// Task-returning form of the carrier token lookup; it forwards the request wrapper
        /// unchanged to the channel's asynchronous operation.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<findCarrierTokenResponse> AeosWebServiceType.findCarrierTokenAsync(findCarrierToken request) {
            return base.Channel.findCarrierTokenAsync(request);
        }
        
        /// <summary>
        /// Example: findCarrierTokenAsync(7) builds a request with CarrierIdToken = 7 and returns
        /// the channel's task as is. The caller awaits it and reads IdentifierList from the
        /// findCarrierTokenResponse itself.
        /// </summary>
        public System.Threading.Tasks.Task<findCarrierTokenResponse> findCarrierTokenAsync(long CarrierIdToken) {
            findCarrierToken inValue = new findCarrierToken();
            inValue.CarrierIdToken = CarrierIdToken;
            return ((AeosWebServiceType)(this)).findCarrierTokenAsync(inValue);
        }
        
        /// <summary>
        /// Explicit form of area removal; it passes the wrapper through without inspecting AreaId.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        removeAreaResponse AeosWebServiceType.removeArea(removeArea request) {
            return base.Channel.removeArea(request);
        }
        
        /// <summary>
        /// Example: removeArea(42) sends a removeArea request whose AreaId is 42. It returns
        /// RemoveResult exactly as the reply carries it, typed only as object, so callers must cast
        /// or inspect it themselves.
        /// </summary>
        public object removeArea(long AreaId) {
            removeArea inValue = new removeArea();
            inValue.AreaId = AreaId;
            removeAreaResponse retVal = ((AeosWebServiceType)(this)).removeArea(inValue);
            return retVal.RemoveResult;
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<removeAreaResponse> AeosWebServiceType.removeAreaAsync(removeArea request) {
            return base.Channel.removeAreaAsync(request);
        }
        
        /// <summary>
        /// Builds the same request as the synchronous removeArea but does not unwrap it;
        /// RemoveResult has to be read from the awaited removeAreaResponse.
        /// </summary>
        public System.Threading.Tasks.Task<removeAreaResponse> removeAreaAsync(long AreaId) {
            removeArea inValue = new removeArea();
            inValue.AreaId = AreaId;
            return ((AeosWebServiceType)(this)).removeAreaAsync(inValue);
        }
        
        /// <summary>
        /// Forwards the count-group removal wrapper to the channel; the synchronous and
        /// task-returning convenience members below both end up at this pair of explicit members.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        removeCarrierCountGroupResponse AeosWebServiceType.removeCarrierCountGroup(removeCarrierCountGroup request) {
            return base.Channel.removeCarrierCountGroup(request);
        }
        
        /// <summary>
        /// Takes a CarrierIdRemoveCountGroup object rather than a plain id. It stores that object
        /// on the request and returns CarrierCountGroupResult, an array of long values from the
        /// reply, without copying or checking it.
        /// </summary>
        public long[] removeCarrierCountGroup(CarrierIdRemoveCountGroup CarrierIdRemoveCountGroup) {
            removeCarrierCountGroup inValue = new removeCarrierCountGroup();
            inValue.CarrierIdRemoveCountGroup = CarrierIdRemoveCountGroup;
            removeCarrierCountGroupResponse retVal = ((AeosWebServiceType)(this)).removeCarrierCountGroup(inValue);
            return retVal.CarrierCountGroupResult;
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<removeCarrierCountGroupResponse> AeosWebServiceType.removeCarrierCountGroupAsync(removeCarrierCountGroup request) {
            return base.Channel.removeCarrierCountGroupAsync(request);
        }
        
        /// <summary>
        /// Asynchronous count-group removal; the argument is placed on the request in the same way
        /// as in the synchronous form, and the caller unwraps CarrierCountGroupResult after
        /// awaiting.
        /// </summary>
        public System.Threading.Tasks.Task<removeCarrierCountGroupResponse> removeCarrierCountGroupAsync(CarrierIdRemoveCountGroup CarrierIdRemoveCountGroup) {
            removeCarrierCountGroup inValue = new removeCarrierCountGroup();
            inValue.CarrierIdRemoveCountGroup = CarrierIdRemoveCountGroup;
            return ((AeosWebServiceType)(this)).removeCarrierCountGroupAsync(inValue);
        }
        
        /// <summary>
        /// Car creation request, handed to the channel unchanged.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        addCarResponse AeosWebServiceType.addCar(addCar request) {
            return base.Channel.addCar(request);
        }
        
        /// <summary>
        /// Sends a CarInfo as CarAdd and returns the CarInfo that the reply carries in CarResult.
        /// The returned object comes from the reply, so any values the service fills in appear
        /// there and not on the argument.
        /// </summary>
        public CarInfo addCar(CarInfo CarAdd) {
            addCar inValue = new addCar();
            inValue.CarAdd = CarAdd;
            addCarResponse retVal = ((AeosWebServiceType)(this)).addCar(inValue);
            return retVal.CarResult;
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<addCarResponse> AeosWebServiceType.addCarAsync(addCar request) {
            return base.Channel.addCarAsync(request);
        }
        
        /// <summary>
        /// Task-returning car creation; the whole addCarResponse is returned, with the created car
        /// under CarResult.
        /// </summary>
        public System.Threading.Tasks.Task<addCarResponse> addCarAsync(CarInfo CarAdd) {
            addCar inValue = new addCar();
            inValue.CarAdd = CarAdd;
            return ((AeosWebServiceType)(this)).addCarAsync(inValue);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        removeCountZoneResponse AeosWebServiceType.removeCountZone(removeCountZone request) {
            return base.Channel.removeCountZone(request);
        }
        
        /// <summary>
        /// Example: removeCountZone(5) builds a request with CountZoneId = 5 and returns the
        /// reply's RemoveResult as a plain object, as removeArea does.
        /// </summary>
        public object removeCountZone(long CountZoneId) {
            removeCountZone inValue = new removeCountZone();
            inValue.CountZoneId = CountZoneId;
            removeCountZoneResponse retVal = ((AeosWebServiceType)(this)).removeCountZone(inValue);
            return retVal.RemoveResult;
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<removeCountZoneResponse> AeosWebServiceType.removeCountZoneAsync(removeCountZone request) {
            return base.Channel.removeCountZoneAsync(request);
        }
        
        /// <summary>
        /// Asynchronous count zone removal; the id is set before the task is started, so changing
        /// the caller's variable afterwards has no effect on the request.
        /// </summary>
        public System.Threading.Tasks.Task<removeCountZoneResponse> removeCountZoneAsync(long CountZoneId) {
            removeCountZone inValue = new removeCountZone();
            inValue.CountZoneId = CountZoneId;
            return ((AeosWebServiceType)(this)).removeCountZoneAsync(inValue);
        }
        
        /// <summary>
        /// Change operation for count zones; the wrapper is forwarded to the channel unchanged.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        changeCountZoneResponse AeosWebServiceType.changeCountZone(changeCountZone request) {
            return base.Channel.changeCountZone(request);
        }
        
        /// <summary>
        /// Sends the CountZoneInfo to be changed and returns the CountZoneResult of the reply. That
        /// result is a separate CountZoneInfo, so callers that want the server's view should use
        /// the return value rather than the object they passed in.
        /// </summary>
        public CountZoneInfo changeCountZone(CountZoneInfo CountZoneChange) {
            changeCountZone inValue = new changeCountZone();
            inValue.CountZoneChange = CountZoneChange;
            changeCountZoneResponse retVal = ((AeosWebServiceType)(this)).changeCountZone(inValue);
            return retVal.CountZoneResult;
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<changeCountZoneResponse> AeosWebServiceType.changeCountZoneAsync(changeCountZone request) {
            return base.Channel.changeCountZoneAsync(request);
        }
        
        /// <summary>
        /// Asynchronous count zone change; the awaited changeCountZoneResponse holds the updated
        /// zone in CountZoneResult.
        /// </summary>
        public System.Threading.Tasks.Task<changeCountZoneResponse> changeCountZoneAsync(CountZoneInfo CountZoneChange) {
            changeCountZone inValue = new changeCountZone();
            inValue.CountZoneChange = CountZoneChange;
            return ((AeosWebServiceType)(this)).changeCountZoneAsync(inValue);
        }
        
        /// <summary>
        /// Permit search wrapper, forwarded unchanged.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        findPermitResponse AeosWebServiceType.findPermit(findPermit request) {
            return base.Channel.findPermit(request);
        }
        
        /// <summary>
        /// Runs a permit search described by PermitSearchInfo and returns PermitList, the array of
        /// PermitInfo from the reply. No filtering or paging happens on this side.
        /// </summary>
        public PermitInfo[] findPermit(PermitSearchInfo PermitSearchInfo) {
            findPermit inValue = new findPermit();
            inValue.PermitSearchInfo = PermitSearchInfo;
            findPermitResponse retVal = ((AeosWebServiceType)(this)).findPermit(inValue);
            return retVal.PermitList;
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<findPermitResponse> AeosWebServiceType.findPermitAsync(findPermit request) {
            return base.Channel.findPermitAsync(request);
        }
        
        /// <summary>
        /// Asynchronous permit search; PermitList must be read from the awaited response.
        /// </summary>
        public System.Threading.Tasks.Task<findPermitResponse> findPermitAsync(PermitSearchInfo PermitSearchInfo) {
            findPermit inValue = new findPermit();
            inValue.PermitSearchInfo = PermitSearchInfo;
            return ((AeosWebServiceType)(this)).findPermitAsync(inValue);
        }
        
        /// <summary>
        /// Explicit form of the carrier authorization call.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        addCarrierAuthorizationsResponse AeosWebServiceType.addCarrierAuthorizations(addCarrierAuthorizations request) {
            return base.Channel.addCarrierAuthorizations(request);
        }
        
        /// <summary>
        /// The request carries a ProfileInfoBase, but the result read from ProfileResult is typed
        /// ProfileInfo, so what comes back is shaped differently from what was sent.
        /// </summary>
        public ProfileInfo addCarrierAuthorizations(ProfileInfoBase ProfileAdd) {
            addCarrierAuthorizations inValue = new addCarrierAuthorizations();
            inValue.ProfileAdd = ProfileAdd;
            addCarrierAuthorizationsResponse retVal = ((AeosWebServiceType)(this)).addCarrierAuthorizations(inValue);
            return retVal.ProfileResult;
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<addCarrierAuthorizationsResponse> AeosWebServiceType.addCarrierAuthorizationsAsync(addCarrierAuthorizations request) {
            return base.Channel.addCarrierAuthorizationsAsync(request);
        }
        
        /// <summary>
        /// Asynchronous form; the caller reads ProfileResult from the awaited
        /// addCarrierAuthorizationsResponse.
        /// </summary>
        public System.Threading.Tasks.Task<addCarrierAuthorizationsResponse> addCarrierAuthorizationsAsync(ProfileInfoBase ProfileAdd) {
            addCarrierAuthorizations inValue = new addCarrierAuthorizations();
            inValue.ProfileAdd = ProfileAdd;
            return ((AeosWebServiceType)(this)).addCarrierAuthorizationsAsync(inValue);
        }
        
        /// <summary>
        /// Country change wrapper, forwarded unchanged.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        changeCountryResponse AeosWebServiceType.changeCountry(changeCountry request) {
            return base.Channel.changeCountry(request);
        }
        
        /// <summary>
        /// Sends a CountryInfo as CountryChange and returns CountryResult from the reply, following
        /// the same in-and-out pattern as the count zone and template changes.
        /// </summary>
        public CountryInfo changeCountry(CountryInfo CountryChange) {
            changeCountry inValue = new changeCountry();
            inValue.CountryChange = CountryChange;
            changeCountryResponse retVal = ((AeosWebServiceType)(this)).changeCountry(inValue);
            return retVal.CountryResult;
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<changeCountryResponse> AeosWebServiceType.changeCountryAsync(changeCountry request) {
            return base.Channel.changeCountryAsync(request);
        }
        
        /// <summary>
        /// Asynchronous country change, returning the whole changeCountryResponse.
        /// </summary>
        public System.Threading.Tasks.Task<changeCountryResponse> changeCountryAsync(CountryInfo CountryChange) {
            changeCountry inValue = new changeCountry();
            inValue.CountryChange = CountryChange;
            return ((AeosWebServiceType)(this)).changeCountryAsync(inValue);
        }
        
        /// <summary>
        /// Entrance removal, forwarded like the other removals.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        removeEntranceResponse AeosWebServiceType.removeEntrance(removeEntrance request) {
            return base.Channel.removeEntrance(request);
        }
        
        /// <summary>
        /// Example: removeEntrance(12) sets EntranceId = 12 and returns the reply's RemoveResult as
        /// an untyped object.
        /// </summary>
        public object removeEntrance(long EntranceId) {
            removeEntrance inValue = new removeEntrance();
            inValue.EntranceId = EntranceId;
            removeEntranceResponse retVal = ((AeosWebServiceType)(this)).removeEntrance(inValue);
            return retVal.RemoveResult;
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<removeEntranceResponse> AeosWebServiceType.removeEntranceAsync(removeEntrance request) {
            return base.Channel.removeEntranceAsync(request);
        }
        
        /// <summary>
        /// Asynchronous entrance removal; RemoveResult stays inside the awaited
        /// removeEntranceResponse.
        /// </summary>
        public System.Threading.Tasks.Task<removeEntranceResponse> removeEntranceAsync(long EntranceId) {
            removeEntrance inValue = new removeEntrance();
            inValue.EntranceId = EntranceId;
            return ((AeosWebServiceType)(this)).removeEntranceAsync(inValue);
        }
        
        /// <summary>
        /// Token replacement wrapper, forwarded unchanged.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        replaceTokenResponse AeosWebServiceType.replaceToken(replaceToken request) {
            return base.Channel.replaceToken(request);
        }
        
        /// <summary>
        /// Takes an IdentifierReplaceData and returns a single IdentifierInfo from
        /// IdentifierResult; the replacement itself is carried out only by the service.
        /// </summary>
        public IdentifierInfo replaceToken(IdentifierReplaceData IdentifierReplace) {
            replaceToken inValue = new replaceToken();
            inValue.IdentifierReplace = IdentifierReplace;
            replaceTokenResponse retVal = ((AeosWebServiceType)(this)).replaceToken(inValue);
            return retVal.IdentifierResult;
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<replaceTokenResponse> AeosWebServiceType.replaceTokenAsync(replaceToken request) {
            return base.Channel.replaceTokenAsync(request);
        }
        
        /// <summary>
        /// Asynchronous token replacement; IdentifierResult is read by the caller after awaiting.
        /// </summary>
        public System.Threading.Tasks.Task<replaceTokenResponse> replaceTokenAsync(IdentifierReplaceData IdentifierReplace) {
            replaceToken inValue = new replaceToken();
            inValue.IdentifierReplace = IdentifierReplace;
            return ((AeosWebServiceType)(this)).replaceTokenAsync(inValue);
        }
        
        /// <summary>
        /// Token blocking wrapper, forwarded unchanged.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        blockTokenResponse AeosWebServiceType.blockToken(blockToken request) {
            return base.Channel.blockToken(request);
        }
        
        /// <summary>
        /// Sends IdentifierBlockData and returns the IdentifierInfo that the reply carries in
        /// IdentifierResult; it shares that result field name with replaceToken.
        /// </summary>
        public IdentifierInfo blockToken(IdentifierBlockData IdentifierBlock) {
            blockToken inValue = new blockToken();
            inValue.IdentifierBlock = IdentifierBlock;
            blockTokenResponse retVal = ((AeosWebServiceType)(this)).blockToken(inValue);
            return retVal.IdentifierResult;
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<blockTokenResponse> AeosWebServiceType.blockTokenAsync(blockToken request) {
            return base.Channel.blockTokenAsync(request);
        }
        
        /// <summary>
        /// Asynchronous token blocking; the returned task yields blockTokenResponse, not the
        /// IdentifierInfo.
        /// </summary>
        public System.Threading.Tasks.Task<blockTokenResponse> blockTokenAsync(IdentifierBlockData IdentifierBlock) {
            blockToken inValue = new blockToken();
            inValue.IdentifierBlock = IdentifierBlock;
            return ((AeosWebServiceType)(this)).blockTokenAsync(inValue);
        }
        
        /// <summary>
        /// Security level scenario creation wrapper, forwarded unchanged.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        addSecurityLevelScenarioResponse AeosWebServiceType.addSecurityLevelScenario(addSecurityLevelScenario request) {
            return base.Channel.addSecurityLevelScenario(request);
        }
        
        /// <summary>
        /// Sends a SecurityLevelScenarioInfo and returns SecurityLevelScenarioResult, a
        /// SecurityLevelScenarioInfo object taken from the reply.
        /// </summary>
        public SecurityLevelScenarioInfo addSecurityLevelScenario(SecurityLevelScenarioInfo SecurityLevelScenarioAdd) {
            addSecurityLevelScenario inValue = new addSecurityLevelScenario();
            inValue.SecurityLevelScenarioAdd = SecurityLevelScenarioAdd;
            addSecurityLevelScenarioResponse retVal = ((AeosWebServiceType)(this)).addSecurityLevelScenario(inValue);
            return retVal.SecurityLevelScenarioResult;
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<addSecurityLevelScenarioResponse> AeosWebServiceType.addSecurityLevelScenarioAsync(addSecurityLevelScenario request) {
            return base.Channel.addSecurityLevelScenarioAsync(request);
        }
        
        /// <summary>
        /// Asynchronous scenario creation, returning the full addSecurityLevelScenarioResponse.
        /// </summary>
        public System.Threading.Tasks.Task<addSecurityLevelScenarioResponse> addSecurityLevelScenarioAsync(SecurityLevelScenarioInfo SecurityLevelScenarioAdd) {
            addSecurityLevelScenario inValue = new addSecurityLevelScenario();
            inValue.SecurityLevelScenarioAdd = SecurityLevelScenarioAdd;
            return ((AeosWebServiceType)(this)).addSecurityLevelScenarioAsync(inValue);
        }
        
        /// <summary>
        /// Car search wrapper, forwarded unchanged.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        findCarResponse AeosWebServiceType.findCar(findCar request) {
            return base.Channel.findCar(request);
        }
        
        /// <summary>
        /// A search takes CarSearchInfo but returns CarInfoComplete entries from CarList, a richer
        /// type than the CarInfo used by addCar.
        /// </summary>
        public CarInfoComplete[] findCar(CarSearchInfo CarSearchInfo) {
            findCar inValue = new findCar();
            inValue.CarSearchInfo = CarSearchInfo;
            findCarResponse retVal = ((AeosWebServiceType)(this)).findCar(inValue);
            return retVal.CarList;
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<findCarResponse> AeosWebServiceType.findCarAsync(findCar request) {
            return base.Channel.findCarAsync(request);
        }
        
        /// <summary>
        /// Asynchronous car search; CarList is unwrapped by the caller.
        /// </summary>
        public System.Threading.Tasks.Task<findCarResponse> findCarAsync(CarSearchInfo CarSearchInfo) {
            findCar inValue = new findCar();
            inValue.CarSearchInfo = CarSearchInfo;
            return ((AeosWebServiceType)(this)).findCarAsync(inValue);
        }
        
        /// <summary>
        /// Employee creation wrapper, forwarded unchanged.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        addEmployeeResponse AeosWebServiceType.addEmployee(addEmployee request) {
            return base.Channel.addEmployee(request);
        }
        
        /// <summary>
        /// Sends an EmployeeInfo and returns EmployeeResult from the reply, using the same type for
        /// input and output.
        /// </summary>
        public EmployeeInfo addEmployee(EmployeeInfo EmployeeAdd) {
            addEmployee inValue = new addEmployee();
            inValue.EmployeeAdd = EmployeeAdd;
            addEmployeeResponse retVal = ((AeosWebServiceType)(this)).addEmployee(inValue);
            return retVal.EmployeeResult;
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<addEmployeeResponse> AeosWebServiceType.addEmployeeAsync(addEmployee request) {
            return base.Channel.addEmployeeAsync(request);
        }
        
        /// <summary>
        /// Asynchronous employee creation; the EmployeeInfo argument is only stored on the request
        /// before the task is started.
        /// </summary>
        public System.Threading.Tasks.Task<addEmployeeResponse> addEmployeeAsync(EmployeeInfo EmployeeAdd) {
            addEmployee inValue = new addEmployee();
            inValue.EmployeeAdd = EmployeeAdd;
            return ((AeosWebServiceType)(this)).addEmployeeAsync(inValue);
        }
        
        /// <summary>
        /// Template change wrapper, forwarded unchanged.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        changeTemplateResponse AeosWebServiceType.changeTemplate(changeTemplate request) {
            return base.Channel.changeTemplate(request);
        }
        
        /// <summary>
        /// Sends the TemplateInfo to be changed and returns TemplateResult from the reply.
        /// </summary>
        public TemplateInfo changeTemplate(TemplateInfo TemplateChange) {
            changeTemplate inValue = new changeTemplate();
            inValue.TemplateChange = TemplateChange;
            changeTemplateResponse retVal = ((AeosWebServiceType)(this)).changeTemplate(inValue);
            return retVal.TemplateResult;
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<changeTemplateResponse> AeosWebServiceType.changeTemplateAsync(changeTemplate request) {
            return base.Channel.changeTemplateAsync(request);
        }
        
        /// <summary>
        /// Asynchronous template change, returning the full changeTemplateResponse.
        /// </summary>
        public System.Threading.Tasks.Task<changeTemplateResponse> changeTemplateAsync(TemplateInfo TemplateChange) {
            changeTemplate inValue = new changeTemplate();
            inValue.TemplateChange = TemplateChange;
            return ((AeosWebServiceType)(this)).changeTemplateAsync(inValue);
        }
        
        /// <summary>
        /// Organization creation wrapper, forwarded unchanged.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        addOrganizationResponse AeosWebServiceType.addOrganization(addOrganization request) {
            return base.Channel.addOrganization(request);
        }
        
        /// <summary>
        /// Sends an OrganizationInfo and returns OrganizationResult as the reply carries it.
        /// </summary>
        public OrganizationInfo addOrganization(OrganizationInfo OrganizationAdd) {
            addOrganization inValue = new addOrganization();
            inValue.OrganizationAdd = OrganizationAdd;
            addOrganizationResponse retVal = ((AeosWebServiceType)(this)).addOrganization(inValue);
            return retVal.OrganizationResult;
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<addOrganizationResponse> AeosWebServiceType.addOrganizationAsync(addOrganization request) {
            return base.Channel.addOrganizationAsync(request);
        }
        
        /// <summary>
        /// Asynchronous organization creation; OrganizationResult is read after awaiting.
        /// </summary>
        public System.Threading.Tasks.Task<addOrganizationResponse> addOrganizationAsync(OrganizationInfo OrganizationAdd) {
            addOrganization inValue = new addOrganization();
            inValue.OrganizationAdd = OrganizationAdd;
            return ((AeosWebServiceType)(this)).addOrganizationAsync(inValue);
        }
        
        /// <summary>
        /// Carrier presence search wrapper, forwarded unchanged.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        findCarriersPresenceResponse AeosWebServiceType.findCarriersPresence(findCarriersPresence request) {
            return base.Channel.findCarriersPresence(request);
        }
        
        /// <summary>
        /// The parameter's type is CarrierPresenceSearchinfo with a lower-case i, while the
        /// parameter and request field use CarrierPresenceSearchInfo. The method returns the
        /// CarrierPresenceInfo array from CarrierPresenceList.
        /// </summary>
        public CarrierPresenceInfo[] findCarriersPresence(CarrierPresenceSearchinfo CarrierPresenceSearchInfo) {
            findCarriersPresence inValue = new findCarriersPresence();
            inValue.CarrierPresenceSearchInfo = CarrierPresenceSearchInfo;
            findCarriersPresenceResponse retVal = ((AeosWebServiceType)(this)).findCarriersPresence(inValue);
            return retVal.CarrierPresenceList;
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<findCarriersPresenceResponse> AeosWebServiceType.findCarriersPresenceAsync(findCarriersPresence request) {
            return base.Channel.findCarriersPresenceAsync(request);
        }
        
        /// <summary>
        /// Asynchronous presence search; CarrierPresenceList is read from the awaited response.
        /// </summary>
        public System.Threading.Tasks.Task<findCarriersPresenceResponse> findCarriersPresenceAsync(CarrierPresenceSearchinfo CarrierPresenceSearchInfo) {
            findCarriersPresence inValue = new findCarriersPresence();
            inValue.CarrierPresenceSearchInfo = CarrierPresenceSearchInfo;
            return ((AeosWebServiceType)(this)).findCarriersPresenceAsync(inValue);
        }
        
        /// <summary>
        /// Carrier state call, forwarded unchanged.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        setCarrierSpecialResponse AeosWebServiceType.setCarrierSpecial(setCarrierSpecial request) {
            return base.Channel.setCarrierSpecial(request);
        }
        
        /// <summary>
        /// Example: setCarrierSpecial(3) sends a request with CarrierIdSetSpecial = 3 and returns
        /// the CarrierStateInfo found in CarrierStateResult.
        /// </summary>
        public CarrierStateInfo setCarrierSpecial(long CarrierIdSetSpecial) {
            setCarrierSpecial inValue = new setCarrierSpecial();
            inValue.CarrierIdSetSpecial = CarrierIdSetSpecial;
            setCarrierSpecialResponse retVal = ((AeosWebServiceType)(this)).setCarrierSpecial(inValue);
            return retVal.CarrierStateResult;
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<setCarrierSpecialResponse> AeosWebServiceType.setCarrierSpecialAsync(setCarrierSpecial request) {
            return base.Channel.setCarrierSpecialAsync(request);
        }
        
        /// <summary>
        /// Asynchronous form that returns the full setCarrierSpecialResponse.
        /// </summary>
        public System.Threading.Tasks.Task<setCarrierSpecialResponse> setCarrierSpecialAsync(long CarrierIdSetSpecial) {
            setCarrierSpecial inValue = new setCarrierSpecial();
            inValue.CarrierIdSetSpecial = CarrierIdSetSpecial;
            return ((AeosWebServiceType)(this)).setCarrierSpecialAsync(inValue);
        }
        
        /// <summary>
        /// Country search wrapper, forwarded unchanged.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        findCountryResponse AeosWebServiceType.findCountry(findCountry request) {
            return base.Channel.findCountry(request);
        }
        
        /// <summary>
        /// Runs a search described by CountrySearchInfo and returns the CountryInfo array from
        /// CountryList.
        /// </summary>
        public CountryInfo[] findCountry(CountrySearchInfo CountrySearchInfo) {
            findCountry inValue = new findCountry();
            inValue.CountrySearchInfo = CountrySearchInfo;
            findCountryResponse retVal = ((AeosWebServiceType)(this)).findCountry(inValue);
            return retVal.CountryList;
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<findCountryResponse> AeosWebServiceType.findCountryAsync(findCountry request) {
            return base.Channel.findCountryAsync(request);
        }
        
        /// <summary>
        /// Asynchronous country search; CountryList stays inside the awaited response.
        /// </summary>
        public System.Threading.Tasks.Task<findCountryResponse> findCountryAsync(CountrySearchInfo CountrySearchInfo) {
            findCountry inValue = new findCountry();
            inValue.CountrySearchInfo = CountrySearchInfo;
            return ((AeosWebServiceType)(this)).findCountryAsync(inValue);
        }
        
        /// <summary>
        /// Carrier visibility call, forwarded unchanged.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        setCarrierInvisibleResponse AeosWebServiceType.setCarrierInvisible(setCarrierInvisible request) {
            return base.Channel.setCarrierInvisible(request);
        }
        
        /// <summary>
        /// Example: setCarrierInvisible(3) sets CarrierIdSetInvisible = 3 and returns
        /// CarrierStateResult. This is the same result field and type as setCarrierSpecial, so both
        /// report a CarrierStateInfo.
        /// </summary>
        public CarrierStateInfo setCarrierInvisible(long CarrierIdSetInvisible) {
            setCarrierInvisible inValue = new setCarrierInvisible();
            inValue.CarrierIdSetInvisible = CarrierIdSetInvisible;
            setCarrierInvisibleResponse retVal = ((AeosWebServiceType)(this)).setCarrierInvisible(inValue);
            return retVal.CarrierStateResult;
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<setCarrierInvisibleResponse> AeosWebServiceType.setCarrierInvisibleAsync(setCarrierInvisible request) {
            return base.Channel.setCarrierInvisibleAsync(request);
        }
        
        /// <summary>
        /// Asynchronous form, returning the full setCarrierInvisibleResponse.
        /// </summary>
        public System.Threading.Tasks.Task<setCarrierInvisibleResponse> setCarrierInvisibleAsync(long CarrierIdSetInvisible) {
            setCarrierInvisible inValue = new setCarrierInvisible();
            inValue.CarrierIdSetInvisible = CarrierIdSetInvisible;
            return ((AeosWebServiceType)(this)).setCarrierInvisibleAsync(inValue);
        }
        
        /// <summary>
        /// Entrance search wrapper, forwarded unchanged.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        findEntranceResponse AeosWebServiceType.findEntrance(findEntrance request) {
            return base.Channel.findEntrance(request);
        }
        
        /// <summary>
        /// Runs a search described by EntranceSearchInfo and returns the EntranceInfo array from
        /// EntranceList.
        /// </summary>
        public EntranceInfo[] findEntrance(EntranceSearchInfo EntranceSearchInfo) {
            findEntrance inValue = new findEntrance();
            inValue.EntranceSearchInfo = EntranceSearchInfo;
            findEntranceResponse retVal = ((AeosWebServiceType)(this)).findEntrance(inValue);
            return retVal.EntranceList;
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<findEntranceResponse> AeosWebServiceType.findEntranceAsync(findEntrance request) {
            return base.Channel.findEntranceAsync(request);
        }
        
        /// <summary>
        /// Asynchronous entrance search, unwrapped by the caller.
        /// </summary>
        public System.Threading.Tasks.Task<findEntranceResponse> findEntranceAsync(EntranceSearchInfo EntranceSearchInfo) {
            findEntrance inValue = new findEntrance();
            inValue.EntranceSearchInfo = EntranceSearchInfo;
            return ((AeosWebServiceType)(this)).findEntranceAsync(inValue);
        }
        
        /// <summary>
        /// Contact person withdrawal wrapper, forwarded unchanged.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        withdrawContactPersonsResponse AeosWebServiceType.withdrawContactPersons(withdrawContactPersons request) {
            return base.Channel.withdrawContactPersons(request);
        }
        
        /// <summary>
        /// Both the argument and the ContactPersonList field read from the reply are typed as a
        /// single ContactPersonInfo, not an array, despite the field's name.
        /// </summary>
        public ContactPersonInfo withdrawContactPersons(ContactPersonInfo ContactPersonsWithdrawn) {
            withdrawContactPersons inValue = new withdrawContactPersons();
            inValue.ContactPersonsWithdrawn = ContactPersonsWithdrawn;
            withdrawContactPersonsResponse retVal = ((AeosWebServiceType)(this)).withdrawContactPersons(inValue);
            return retVal.ContactPersonList;
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<withdrawContactPersonsResponse> AeosWebServiceType.withdrawContactPersonsAsync(withdrawContactPersons request) {
            return base.Channel.withdrawContactPersonsAsync(request);
        }
        
        /// <summary>
        /// Asynchronous withdrawal; ContactPersonList is read from the awaited
        /// withdrawContactPersonsResponse.
        /// </summary>
        public System.Threading.Tasks.Task<withdrawContactPersonsResponse> withdrawContactPersonsAsync(ContactPersonInfo ContactPersonsWithdrawn) {
            withdrawContactPersons inValue = new withdrawContactPersons();
            inValue.ContactPersonsWithdrawn = ContactPersonsWithdrawn;
            return ((AeosWebServiceType)(this)).withdrawContactPersonsAsync(inValue);
        }
        
        /// <summary>
        /// Entrance creation wrapper, forwarded unchanged.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        addEntranceResponse AeosWebServiceType.addEntrance(addEntrance request) {
            return base.Channel.addEntrance(request);
        }
        
        /// <summary>
        /// Sends an EntranceInfo and returns EntranceResult from the reply.
        /// </summary>
        public EntranceInfo addEntrance(EntranceInfo EntranceAdd) {
            addEntrance inValue = new addEntrance();
            inValue.EntranceAdd = EntranceAdd;
            addEntranceResponse retVal = ((AeosWebServiceType)(this)).addEntrance(inValue);
            return retVal.EntranceResult;
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<addEntranceResponse> AeosWebServiceType.addEntranceAsync(addEntrance request) {
            return base.Channel.addEntranceAsync(request);
        }
        
        /// <summary>
        /// Asynchronous entrance creation, returning the full addEntranceResponse.
        /// </summary>
        public System.Threading.Tasks.Task<addEntranceResponse> addEntranceAsync(EntranceInfo EntranceAdd) {
            addEntrance inValue = new addEntrance();
            inValue.EntranceAdd = EntranceAdd;
            return ((AeosWebServiceType)(this)).addEntranceAsync(inValue);
        }
        
        /// <summary>
        /// Version query wrapper, forwarded unchanged.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        getVersionResponse AeosWebServiceType.getVersion(getVersion request) {
            return base.Channel.getVersion(request);
        }
        
        /// <summary>
        /// The search argument is typed as plain object and is placed on the request without any
        /// check. The method returns the VersionInfo field of the reply.
        /// </summary>
        public VersionInfo getVersion(object VersionSearchInfo) {
            getVersion inValue = new getVersion();
            inValue.VersionSearchInfo = VersionSearchInfo;
            getVersionResponse retVal = ((AeosWebServiceType)(this)).getVersion(inValue);
            return retVal.VersionInfo;
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<getVersionResponse> AeosWebServiceType.getVersionAsync(getVersion request) {
            return base.Channel.getVersionAsync(request);
        }
        
        /// <summary>
        /// Asynchronous version query; VersionInfo is read by the caller after awaiting.
        /// </summary>
        public System.Threading.Tasks.Task<getVersionResponse> getVersionAsync(object VersionSearchInfo) {
            getVersion inValue = new getVersion();
            inValue.VersionSearchInfo = VersionSearchInfo;
            return ((AeosWebServiceType)(this)).getVersionAsync(inValue);
        }
        
        /// <summary>
        /// Country creation wrapper, forwarded unchanged.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        addCountryResponse AeosWebServiceType.addCountry(addCountry request) {
            return base.Channel.addCountry(request);
        }
        
        /// <summary>
        /// Sends a CountryInfo as CountryAdd and returns CountryResult. This is the same pair of
        /// types as changeCountry, but it goes through a different service operation.
        /// </summary>
        public CountryInfo addCountry(CountryInfo CountryAdd) {
            addCountry inValue = new addCountry();
            inValue.CountryAdd = CountryAdd;
            addCountryResponse retVal = ((AeosWebServiceType)(this)).addCountry(inValue);
            return retVal.CountryResult;
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<addCountryResponse> AeosWebServiceType.addCountryAsync(addCountry request) {
            return base.Channel.addCountryAsync(request);
        }
        
        /// <summary>
        /// Asynchronous country creation, returning the full addCountryResponse.
        /// </summary>
        public System.Threading.Tasks.Task<addCountryResponse> addCountryAsync(CountryInfo CountryAdd) {
            addCountry inValue = new addCountry();
            inValue.CountryAdd = CountryAdd;
            return ((AeosWebServiceType)(this)).addCountryAsync(inValue);
        }
        
        /// <summary>
        /// Token creation wrapper, forwarded unchanged.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        addTokenResponse AeosWebServiceType.addToken(addToken request) {
            return base.Channel.addToken(request);
        }
        
        /// <summary>
        /// Sends an IdentifierWithAuthenticationKeyAdd and returns the
        /// IdentifierWithAuthenticationKey found in IdentifierWithAuthenticationKeyResult; the
        /// input and output types differ.
        /// </summary>
        public IdentifierWithAuthenticationKey addToken(IdentifierWithAuthenticationKeyAdd IdentifierWithAuthenticationKeyAdd) {
            addToken inValue = new addToken();
            inValue.IdentifierWithAuthenticationKeyAdd = IdentifierWithAuthenticationKeyAdd;
            addTokenResponse retVal = ((AeosWebServiceType)(this)).addToken(inValue);
            return retVal.IdentifierWithAuthenticationKeyResult;
        }
        
        /// <summary>
        /// Task-returning explicit form of token creation; like the other explicit members, it is
        /// reachable only through an AeosWebServiceType reference.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<addTokenResponse> AeosWebServiceType.addTokenAsync(addToken request) {
            return base.Channel.addTokenAsync(request);
        }
    }
}

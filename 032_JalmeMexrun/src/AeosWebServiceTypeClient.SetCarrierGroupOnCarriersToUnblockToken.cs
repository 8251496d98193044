#pragma warning disable 1591

namespace JalmeMex.run {
    public partial class AeosWebServiceTypeClient : System.ServiceModel.ClientBase<AeosWebServiceType>, AeosWebServiceType {
        
        /// <summary>
        /// Synchronous entry point that takes the carrier id list object and returns only
        /// UpdateResult. The local's type, setCarrierGroupOnCarriers, is the request wrapper class,
        /// which has the same name as the operation, so creating it is not a recursive call.
        /// </summary>
        public object setCarrierGroupOnCarriers(CarrierIdListSetCarrierGroup CarrierIdListSetCarrierGroup) {
            // Each call builds its own wrapper, so concurrent calls never share a request object.
            // They still share the argument if callers pass the same CarrierIdListSetCarrierGroup
            // instance, because the wrapper holds a reference to it, not a copy.
            setCarrierGroupOnCarriers inValue = new setCarrierGroupOnCarriers();
            inValue.CarrierIdListSetCarrierGroup = CarrierIdListSetCarrierGroup;
            // Explicit interface members can be called only through the interface type, and this
            // method's own parameter type does not accept the wrapper, so this cast is what routes
            // the call to the channel-forwarding member. The call blocks until a reply arrives,
            // and service faults and communication errors come back as exceptions, not as a result
            // value.
            setCarrierGroupOnCarriersResponse retVal = ((AeosWebServiceType)(this)).setCarrierGroupOnCarriers(inValue);
            // Only UpdateResult is handed back, typed as object, so anything else the response
            // carries is dropped at this point. Callers who need the whole response can use the
            // async overload, which returns it intact.
            return retVal.UpdateResult;
        }
        
        /// <summary>
        /// Explicit async member, marked advanced so that IntelliSense can hide it from ordinary
        /// member lists. It passes the caller's wrapper unchanged to base.Channel and returns the
        /// channel's task with no await or continuation, so no code in this class runs once the
        /// reply arrives.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<setCarrierGroupOnCarriersResponse> AeosWebServiceType.setCarrierGroupOnCarriersAsync(setCarrierGroupOnCarriers request) {
            return base.Channel.setCarrierGroupOnCarriersAsync(request);
        }
        
        /// <summary>
        /// Builds the same wrapper as the synchronous overload but does not unwrap anything. The
        /// awaited task yields setCarrierGroupOnCarriersResponse, so the caller reads UpdateResult
        /// from it.
        /// </summary>
        public System.Threading.Tasks.Task<setCarrierGroupOnCarriersResponse> setCarrierGroupOnCarriersAsync(CarrierIdListSetCarrierGroup CarrierIdListSetCarrierGroup) {
            setCarrierGroupOnCarriers inValue = new setCarrierGroupOnCarriers();
            inValue.CarrierIdListSetCarrierGroup = CarrierIdListSetCarrierGroup;
            return ((AeosWebServiceType)(this)).setCarrierGroupOnCarriersAsync(inValue);
        }
        
        /// <summary>
        /// Synchronous explicit member, so the calling thread waits on base.Channel for the reply.
        /// ClientBase opens its channel on the first call if it has not been opened before, so no
        /// separate open step is needed before this runs.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        findFreeFieldCategoryResponse AeosWebServiceType.findFreeFieldCategory(findFreeFieldCategory request) {
            return base.Channel.findFreeFieldCategory(request);
        }
        
        /// <summary>
        /// One FreeFieldCategorySearchInfo goes out and the FreeFieldCategoryList array comes back
        /// without any filtering or sorting here. Whether a search with no matches yields an empty
        /// array or null depends on the service's reply, so callers should handle both.
        /// </summary>
        public FreeFieldCategoryInfo[] findFreeFieldCategory(FreeFieldCategorySearchInfo FreeFieldCategorySearchInfo) {
            findFreeFieldCategory inValue = new findFreeFieldCategory();
            inValue.FreeFieldCategorySearchInfo = FreeFieldCategorySearchInfo;
            findFreeFieldCategoryResponse retVal = ((AeosWebServiceType)(this)).findFreeFieldCategory(inValue);
            return retVal.FreeFieldCategoryList;
        }
        
        /// <summary>
        /// Async explicit member for the category search. It returns the channel's task directly,
        /// so cancellation, timeouts and faults follow whatever the channel and its binding
        /// configuration do.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<findFreeFieldCategoryResponse> AeosWebServiceType.findFreeFieldCategoryAsync(findFreeFieldCategory request) {
            return base.Channel.findFreeFieldCategoryAsync(request);
        }
        
        /// <summary>
        /// Returns the task from the interface member as it is. Unlike the synchronous overload, it
        /// leaves FreeFieldCategoryList inside the response for the caller to read after awaiting.
        /// </summary>
        public System.Threading.Tasks.Task<findFreeFieldCategoryResponse> findFreeFieldCategoryAsync(FreeFieldCategorySearchInfo FreeFieldCategorySearchInfo) {
            findFreeFieldCategory inValue = new findFreeFieldCategory();
            inValue.FreeFieldCategorySearchInfo = FreeFieldCategorySearchInfo;
            return ((AeosWebServiceType)(this)).findFreeFieldCategoryAsync(inValue);
        }
        
        /// <summary>
        /// Remove-by-id operation. This explicit member only relays the removeTemplate wrapper, and
        /// the public overload below is what packs the long id into it.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        removeTemplateResponse AeosWebServiceType.removeTemplate(removeTemplate request) {
            return base.Channel.removeTemplate(request);
        }
        
        /// <summary>
        /// TemplateId is a long value type, so it can never be null. Zero and negative ids are not
        /// checked here and go to the service unchanged. RemoveResult is typed as object, so its
        /// runtime type is whatever the reply deserializes to.
        /// </summary>
        public object removeTemplate(long TemplateId) {
            removeTemplate inValue = new removeTemplate();
            // Example: removeTemplate(17) sends a removeTemplate wrapper whose TemplateId is 17
            // and returns that reply's RemoveResult.
            inValue.TemplateId = TemplateId;
            removeTemplateResponse retVal = ((AeosWebServiceType)(this)).removeTemplate(inValue);
            return retVal.RemoveResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<removeTemplateResponse> AeosWebServiceType.removeTemplateAsync(removeTemplate request) {
            return base.Channel.removeTemplateAsync(request);
        }
        
        /// <summary>
        /// Async removal by id. The task completes with removeTemplateResponse, so RemoveResult is
        /// read after awaiting rather than returned directly.
        /// </summary>
        public System.Threading.Tasks.Task<removeTemplateResponse> removeTemplateAsync(long TemplateId) {
            removeTemplate inValue = new removeTemplate();
            inValue.TemplateId = TemplateId;
            return ((AeosWebServiceType)(this)).removeTemplateAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        findCarrierCountGroupResponse AeosWebServiceType.findCarrierCountGroup(findCarrierCountGroup request) {
            return base.Channel.findCarrierCountGroup(request);
        }
        
        /// <summary>
        /// Takes one carrier id and returns an array of longs. For example,
        /// findCarrierCountGroup(42) sends CarrierIdFindCountGroup set to 42 and returns the
        /// CarrierCountGroupResult array from the reply, the same array instance with no copy.
        /// </summary>
        public long[] findCarrierCountGroup(long CarrierIdFindCountGroup) {
            findCarrierCountGroup inValue = new findCarrierCountGroup();
            inValue.CarrierIdFindCountGroup = CarrierIdFindCountGroup;
            findCarrierCountGroupResponse retVal = ((AeosWebServiceType)(this)).findCarrierCountGroup(inValue);
            return retVal.CarrierCountGroupResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<findCarrierCountGroupResponse> AeosWebServiceType.findCarrierCountGroupAsync(findCarrierCountGroup request) {
            return base.Channel.findCarrierCountGroupAsync(request);
        }
        
        /// <summary>
        /// Async form of the count group lookup. The caller gets findCarrierCountGroupResponse and
        /// takes CarrierCountGroupResult from it after awaiting.
        /// </summary>
        public System.Threading.Tasks.Task<findCarrierCountGroupResponse> findCarrierCountGroupAsync(long CarrierIdFindCountGroup) {
            findCarrierCountGroup inValue = new findCarrierCountGroup();
            inValue.CarrierIdFindCountGroup = CarrierIdFindCountGroup;
            return ((AeosWebServiceType)(this)).findCarrierCountGroupAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        findPersonResponse AeosWebServiceType.findPerson(findPerson request) {
            return base.Channel.findPerson(request);
        }
        
        /// <summary>
        /// PersonSearchInfo is stored in the wrapper by reference. Changing that object later does
        /// not affect a synchronous call that has already returned, so it can be reused between
        /// searches. The matches come back as the PersonList array.
        /// </summary>
        public PersonInfo[] findPerson(PersonSearchInfo PersonSearchInfo) {
            findPerson inValue = new findPerson();
            inValue.PersonSearchInfo = PersonSearchInfo;
            findPersonResponse retVal = ((AeosWebServiceType)(this)).findPerson(inValue);
            return retVal.PersonList;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<findPersonResponse> AeosWebServiceType.findPersonAsync(findPerson request) {
            return base.Channel.findPersonAsync(request);
        }
        
        /// <summary>
        /// Because the wrapper holds a reference to PersonSearchInfo, that object should not be
        /// changed until the returned task completes.
        /// </summary>
        public System.Threading.Tasks.Task<findPersonResponse> findPersonAsync(PersonSearchInfo PersonSearchInfo) {
            findPerson inValue = new findPerson();
            inValue.PersonSearchInfo = PersonSearchInfo;
            return ((AeosWebServiceType)(this)).findPersonAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        findOrganizationResponse AeosWebServiceType.findOrganization(findOrganization request) {
            return base.Channel.findOrganization(request);
        }
        
        /// <summary>
        /// The search input is an OrganizationInfo, the same type as each element of the result
        /// array. It is sent as OrganizationSearchInfo, and the matches come back as
        /// OrganizationList.
        /// </summary>
        public OrganizationInfo[] findOrganization(OrganizationInfo OrganizationSearchInfo) {
            findOrganization inValue = new findOrganization();
            inValue.OrganizationSearchInfo = OrganizationSearchInfo;
            findOrganizationResponse retVal = ((AeosWebServiceType)(this)).findOrganization(inValue);
            return retVal.OrganizationList;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<findOrganizationResponse> AeosWebServiceType.findOrganizationAsync(findOrganization request) {
            return base.Channel.findOrganizationAsync(request);
        }
        
        /// <summary>
        /// Async organization search. It returns the whole findOrganizationResponse, with
        /// OrganizationList still inside it.
        /// </summary>
        public System.Threading.Tasks.Task<findOrganizationResponse> findOrganizationAsync(OrganizationInfo OrganizationSearchInfo) {
            findOrganization inValue = new findOrganization();
            inValue.OrganizationSearchInfo = OrganizationSearchInfo;
            return ((AeosWebServiceType)(this)).findOrganizationAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        changeCarrierGroupResponse AeosWebServiceType.changeCarrierGroup(changeCarrierGroup request) {
            return base.Channel.changeCarrierGroup(request);
        }
        
        /// <summary>
        /// Sends the changed CarrierGroupInfo and returns the CarrierGroupInfo held in the reply's
        /// CarrierGroupResult. Nothing here writes back to the argument, so callers should keep the
        /// returned object rather than expect theirs to be updated.
        /// </summary>
        public CarrierGroupInfo changeCarrierGroup(CarrierGroupInfo CarrierGroupChange) {
            changeCarrierGroup inValue = new changeCarrierGroup();
            inValue.CarrierGroupChange = CarrierGroupChange;
            changeCarrierGroupResponse retVal = ((AeosWebServiceType)(this)).changeCarrierGroup(inValue);
            return retVal.CarrierGroupResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<changeCarrierGroupResponse> AeosWebServiceType.changeCarrierGroupAsync(changeCarrierGroup request) {
            return base.Channel.changeCarrierGroupAsync(request);
        }
        
        /// <summary>
        /// Async change of a carrier group. The caller reads CarrierGroupResult from the awaited
        /// changeCarrierGroupResponse.
        /// </summary>
        public System.Threading.Tasks.Task<changeCarrierGroupResponse> changeCarrierGroupAsync(CarrierGroupInfo CarrierGroupChange) {
            changeCarrierGroup inValue = new changeCarrierGroup();
            inValue.CarrierGroupChange = CarrierGroupChange;
            return ((AeosWebServiceType)(this)).changeCarrierGroupAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        addDayTimeScheduleResponse AeosWebServiceType.addDayTimeSchedule(addDayTimeSchedule request) {
            return base.Channel.addDayTimeSchedule(request);
        }
        
        /// <summary>
        /// Add operations follow the same pattern as change operations. DayTimeScheduleAdd goes
        /// out, and DayTimeScheduleResult comes back as the object held by the response. Any values
        /// the service sets show up only on that result, not on the argument.
        /// </summary>
        public DayTimeScheduleInfo addDayTimeSchedule(DayTimeScheduleInfo DayTimeScheduleAdd) {
            addDayTimeSchedule inValue = new addDayTimeSchedule();
            inValue.DayTimeScheduleAdd = DayTimeScheduleAdd;
            addDayTimeScheduleResponse retVal = ((AeosWebServiceType)(this)).addDayTimeSchedule(inValue);
            return retVal.DayTimeScheduleResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<addDayTimeScheduleResponse> AeosWebServiceType.addDayTimeScheduleAsync(addDayTimeSchedule request) {
            return base.Channel.addDayTimeScheduleAsync(request);
        }
        
        /// <summary>
        /// Async add of a schedule. Without unwrapping, the caller must take DayTimeScheduleResult
        /// from the awaited response.
        /// </summary>
        public System.Threading.Tasks.Task<addDayTimeScheduleResponse> addDayTimeScheduleAsync(DayTimeScheduleInfo DayTimeScheduleAdd) {
            addDayTimeSchedule inValue = new addDayTimeSchedule();
            inValue.DayTimeScheduleAdd = DayTimeScheduleAdd;
            return ((AeosWebServiceType)(this)).addDayTimeScheduleAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        addSecurityLevelTypeResponse AeosWebServiceType.addSecurityLevelType(addSecurityLevelType request) {
            return base.Channel.addSecurityLevelType(request);
        }
        
        /// <summary>
        /// The argument and the result have the same type, SecurityLevelTypeInfo. The result is the
        /// reply's SecurityLevelTypeResult and can be a different instance from the one passed in.
        /// </summary>
        public SecurityLevelTypeInfo addSecurityLevelType(SecurityLevelTypeInfo SecurityLevelTypeAdd) {
            addSecurityLevelType inValue = new addSecurityLevelType();
            inValue.SecurityLevelTypeAdd = SecurityLevelTypeAdd;
            addSecurityLevelTypeResponse retVal = ((AeosWebServiceType)(this)).addSecurityLevelType(inValue);
            return retVal.SecurityLevelTypeResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<addSecurityLevelTypeResponse> AeosWebServiceType.addSecurityLevelTypeAsync(addSecurityLevelType request) {
            return base.Channel.addSecurityLevelTypeAsync(request);
        }
        
        /// <summary>
        /// Async add of a security level type. It returns the task for addSecurityLevelTypeResponse
        /// without waiting on it.
        /// </summary>
        public System.Threading.Tasks.Task<addSecurityLevelTypeResponse> addSecurityLevelTypeAsync(SecurityLevelTypeInfo SecurityLevelTypeAdd) {
            addSecurityLevelType inValue = new addSecurityLevelType();
            inValue.SecurityLevelTypeAdd = SecurityLevelTypeAdd;
            return ((AeosWebServiceType)(this)).addSecurityLevelTypeAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        findUnitResponse AeosWebServiceType.findUnit(findUnit request) {
            return base.Channel.findUnit(request);
        }
        
        /// <summary>
        /// UnitInfo is both the search input and the element type of the UnitList result, the same
        /// arrangement findOrganization uses, and addUnit also takes a UnitInfo.
        /// </summary>
        public UnitInfo[] findUnit(UnitInfo UnitSearchInfo) {
            findUnit inValue = new findUnit();
            inValue.UnitSearchInfo = UnitSearchInfo;
            findUnitResponse retVal = ((AeosWebServiceType)(this)).findUnit(inValue);
            return retVal.UnitList;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<findUnitResponse> AeosWebServiceType.findUnitAsync(findUnit request) {
            return base.Channel.findUnitAsync(request);
        }
        
        /// <summary>
        /// Async unit search. The task yields findUnitResponse, and UnitList is read from it after
        /// awaiting.
        /// </summary>
        public System.Threading.Tasks.Task<findUnitResponse> findUnitAsync(UnitInfo UnitSearchInfo) {
            findUnit inValue = new findUnit();
            inValue.UnitSearchInfo = UnitSearchInfo;
            return ((AeosWebServiceType)(this)).findUnitAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        removeSecurityLevelTemplateResponse AeosWebServiceType.removeSecurityLevelTemplate(removeSecurityLevelTemplate request) {
            return base.Channel.removeSecurityLevelTemplate(request);
        }
        
        /// <summary>
        /// This takes SecurityLevelTemplateId but returns RemoveResult, the same member that every
        /// remove-by-id overload here reads. The outcome therefore arrives as an untyped object
        /// that callers must inspect or cast themselves.
        /// </summary>
        public object removeSecurityLevelTemplate(long SecurityLevelTemplateId) {
            removeSecurityLevelTemplate inValue = new removeSecurityLevelTemplate();
            inValue.SecurityLevelTemplateId = SecurityLevelTemplateId;
            removeSecurityLevelTemplateResponse retVal = ((AeosWebServiceType)(this)).removeSecurityLevelTemplate(inValue);
            return retVal.RemoveResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<removeSecurityLevelTemplateResponse> AeosWebServiceType.removeSecurityLevelTemplateAsync(removeSecurityLevelTemplate request) {
            return base.Channel.removeSecurityLevelTemplateAsync(request);
        }
        
        /// <summary>
        /// Async counterpart. It hands back removeSecurityLevelTemplateResponse so that
        /// RemoveResult can be read after completion.
        /// </summary>
        public System.Threading.Tasks.Task<removeSecurityLevelTemplateResponse> removeSecurityLevelTemplateAsync(long SecurityLevelTemplateId) {
            removeSecurityLevelTemplate inValue = new removeSecurityLevelTemplate();
            inValue.SecurityLevelTemplateId = SecurityLevelTemplateId;
            return ((AeosWebServiceType)(this)).removeSecurityLevelTemplateAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        removeVisitorResponse AeosWebServiceType.removeVisitor(removeVisitor request) {
            return base.Channel.removeVisitor(request);
        }
        
        /// <summary>
        /// VisitorId travels as a long inside the removeVisitor wrapper, and the reply's
        /// RemoveResult is returned as object without any check here.
        /// </summary>
        public object removeVisitor(long VisitorId) {
            removeVisitor inValue = new removeVisitor();
            inValue.VisitorId = VisitorId;
            removeVisitorResponse retVal = ((AeosWebServiceType)(this)).removeVisitor(inValue);
            return retVal.RemoveResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<removeVisitorResponse> AeosWebServiceType.removeVisitorAsync(removeVisitor request) {
            return base.Channel.removeVisitorAsync(request);
        }
        
        /// <summary>
        /// Async visitor removal, returning the channel task from the explicit member unchanged.
        /// </summary>
        public System.Threading.Tasks.Task<removeVisitorResponse> removeVisitorAsync(long VisitorId) {
            removeVisitor inValue = new removeVisitor();
            inValue.VisitorId = VisitorId;
            return ((AeosWebServiceType)(this)).removeVisitorAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        removeCarrierGroupResponse AeosWebServiceType.removeCarrierGroup(removeCarrierGroup request) {
            return base.Channel.removeCarrierGroup(request);
        }
        
        /// <summary>
        /// Same removal shape for carrier groups: one long id in, RemoveResult out, and no
        /// validation of the id before it is sent.
        /// </summary>
        public object removeCarrierGroup(long CarrierGroupId) {
            removeCarrierGroup inValue = new removeCarrierGroup();
            inValue.CarrierGroupId = CarrierGroupId;
            removeCarrierGroupResponse retVal = ((AeosWebServiceType)(this)).removeCarrierGroup(inValue);
            return retVal.RemoveResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<removeCarrierGroupResponse> AeosWebServiceType.removeCarrierGroupAsync(removeCarrierGroup request) {
            return base.Channel.removeCarrierGroupAsync(request);
        }
        
        public System.Threading.Tasks.Task<removeCarrierGroupResponse> removeCarrierGroupAsync(long CarrierGroupId) {
            removeCarrierGroup inValue = new removeCarrierGroup();
            inValue.CarrierGroupId = CarrierGroupId;
            return ((AeosWebServiceType)(this)).removeCarrierGroupAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        findEmployeeResponse AeosWebServiceType.findEmployee(findEmployee request) {
            return base.Channel.findEmployee(request);
        }
        
        /// <summary>
        /// The criteria type is EmployeeSearchInfo, but the results come back as
        /// EmployeeInfoComplete elements taken from EmployeeList, so the input and output types do
        /// not match.
        /// </summary>
        public EmployeeInfoComplete[] findEmployee(EmployeeSearchInfo EmployeeSearchInfo) {
            findEmployee inValue = new findEmployee();
            inValue.EmployeeSearchInfo = EmployeeSearchInfo;
            findEmployeeResponse retVal = ((AeosWebServiceType)(this)).findEmployee(inValue);
            return retVal.EmployeeList;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<findEmployeeResponse> AeosWebServiceType.findEmployeeAsync(findEmployee request) {
            return base.Channel.findEmployeeAsync(request);
        }
        
        /// <summary>
        /// Async employee search. The caller reads EmployeeList from the awaited
        /// findEmployeeResponse.
        /// </summary>
        public System.Threading.Tasks.Task<findEmployeeResponse> findEmployeeAsync(EmployeeSearchInfo EmployeeSearchInfo) {
            findEmployee inValue = new findEmployee();
            inValue.EmployeeSearchInfo = EmployeeSearchInfo;
            return ((AeosWebServiceType)(this)).findEmployeeAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        withdrawTokenResponse AeosWebServiceType.withdrawToken(withdrawToken request) {
            return base.Channel.withdrawToken(request);
        }
        
        /// <summary>
        /// IdentifierWithdraw is passed through by reference without any checks. The result is read
        /// from a member named RemoveResult, so it comes back as object in the same way as the
        /// remove operations.
        /// </summary>
        public object withdrawToken(IdentifierWithdraw IdentifierWithdraw) {
            withdrawToken inValue = new withdrawToken();
            inValue.IdentifierWithdraw = IdentifierWithdraw;
            withdrawTokenResponse retVal = ((AeosWebServiceType)(this)).withdrawToken(inValue);
            return retVal.RemoveResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<withdrawTokenResponse> AeosWebServiceType.withdrawTokenAsync(withdrawToken request) {
            return base.Channel.withdrawTokenAsync(request);
        }
        
        /// <summary>
        /// Async withdraw. The task completes with withdrawTokenResponse, and RemoveResult is read
        /// from it afterwards.
        /// </summary>
        public System.Threading.Tasks.Task<withdrawTokenResponse> withdrawTokenAsync(IdentifierWithdraw IdentifierWithdraw) {
            withdrawToken inValue = new withdrawToken();
            inValue.IdentifierWithdraw = IdentifierWithdraw;
            return ((AeosWebServiceType)(this)).withdrawTokenAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        removeUnitResponse AeosWebServiceType.removeUnit(removeUnit request) {
            return base.Channel.removeUnit(request);
        }
        
        /// <summary>
        /// Example: removeUnit(5) sends a removeUnit wrapper whose UnitId is 5 and returns that
        /// reply's RemoveResult as object.
        /// </summary>
        public object removeUnit(long UnitId) {
            removeUnit inValue = new removeUnit();
            inValue.UnitId = UnitId;
            removeUnitResponse retVal = ((AeosWebServiceType)(this)).removeUnit(inValue);
            return retVal.RemoveResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<removeUnitResponse> AeosWebServiceType.removeUnitAsync(removeUnit request) {
            return base.Channel.removeUnitAsync(request);
        }
        
        public System.Threading.Tasks.Task<removeUnitResponse> removeUnitAsync(long UnitId) {
            removeUnit inValue = new removeUnit();
            inValue.UnitId = UnitId;
            return ((AeosWebServiceType)(this)).removeUnitAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        resetCarrierInvisibleResponse AeosWebServiceType.resetCarrierInvisible(resetCarrierInvisible request) {
            return base.Channel.resetCarrierInvisible(request);
        }
        
        /// <summary>
        /// Takes a long carrier id and returns CarrierStateResult typed as CarrierStateInfo, so
        /// unlike the remove operations the caller gets a typed result rather than an object.
        /// </summary>
        public CarrierStateInfo resetCarrierInvisible(long CarrierIdResetInvisible) {
            resetCarrierInvisible inValue = new resetCarrierInvisible();
            inValue.CarrierIdResetInvisible = CarrierIdResetInvisible;
            resetCarrierInvisibleResponse retVal = ((AeosWebServiceType)(this)).resetCarrierInvisible(inValue);
            return retVal.CarrierStateResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<resetCarrierInvisibleResponse> AeosWebServiceType.resetCarrierInvisibleAsync(resetCarrierInvisible request) {
            return base.Channel.resetCarrierInvisibleAsync(request);
        }
        
        /// <summary>
        /// Async reset. The caller reads CarrierStateResult from the awaited
        /// resetCarrierInvisibleResponse.
        /// </summary>
        public System.Threading.Tasks.Task<resetCarrierInvisibleResponse> resetCarrierInvisibleAsync(long CarrierIdResetInvisible) {
            resetCarrierInvisible inValue = new resetCarrierInvisible();
            inValue.CarrierIdResetInvisible = CarrierIdResetInvisible;
            return ((AeosWebServiceType)(this)).resetCarrierInvisibleAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        findEventResponse AeosWebServiceType.findEvent(findEvent request) {
            return base.Channel.findEvent(request);
        }
        
        /// <summary>
        /// EventSearchInfo goes out as the single criteria object, and the EventList array from the
        /// reply is returned as it is, with no paging or merging here.
        /// </summary>
        public EventInfo[] findEvent(EventSearchInfo EventSearchInfo) {
            findEvent inValue = new findEvent();
            inValue.EventSearchInfo = EventSearchInfo;
            findEventResponse retVal = ((AeosWebServiceType)(this)).findEvent(inValue);
            return retVal.EventList;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<findEventResponse> AeosWebServiceType.findEventAsync(findEvent request) {
            return base.Channel.findEventAsync(request);
        }
        
        /// <summary>
        /// Async event search, returning the full findEventResponse task.
        /// </summary>
        public System.Threading.Tasks.Task<findEventResponse> findEventAsync(EventSearchInfo EventSearchInfo) {
            findEvent inValue = new findEvent();
            inValue.EventSearchInfo = EventSearchInfo;
            return ((AeosWebServiceType)(this)).findEventAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        findCarrierProfileResponse AeosWebServiceType.findCarrierProfile(findCarrierProfile request) {
            return base.Channel.findCarrierProfile(request);
        }
        
        /// <summary>
        /// Looks up one ProfileInfo by CarrierIdProfile. ProfileInfo is also the type that
        /// changeCarrierProfile takes and returns, so a result from here can be modified and passed
        /// to that method.
        /// </summary>
        public ProfileInfo findCarrierProfile(long CarrierIdProfile) {
            findCarrierProfile inValue = new findCarrierProfile();
            inValue.CarrierIdProfile = CarrierIdProfile;
            findCarrierProfileResponse retVal = ((AeosWebServiceType)(this)).findCarrierProfile(inValue);
            return retVal.ProfileResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<findCarrierProfileResponse> AeosWebServiceType.findCarrierProfileAsync(findCarrierProfile request) {
            return base.Channel.findCarrierProfileAsync(request);
        }
        
        public System.Threading.Tasks.Task<findCarrierProfileResponse> findCarrierProfileAsync(long CarrierIdProfile) {
            findCarrierProfile inValue = new findCarrierProfile();
            inValue.CarrierIdProfile = CarrierIdProfile;
            return ((AeosWebServiceType)(this)).findCarrierProfileAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        removeEmployeeResponse AeosWebServiceType.removeEmployee(removeEmployee request) {
            return base.Channel.removeEmployee(request);
        }
        
        /// <summary>
        /// EmployeeId is wrapped and sent, and RemoveResult is returned untyped. No lookup of the
        /// employee takes place on the client side first.
        /// </summary>
        public object removeEmployee(long EmployeeId) {
            removeEmployee inValue = new removeEmployee();
            inValue.EmployeeId = EmployeeId;
            removeEmployeeResponse retVal = ((AeosWebServiceType)(this)).removeEmployee(inValue);
            return retVal.RemoveResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<removeEmployeeResponse> AeosWebServiceType.removeEmployeeAsync(removeEmployee request) {
            return base.Channel.removeEmployeeAsync(request);
        }
        
        public System.Threading.Tasks.Task<removeEmployeeResponse> removeEmployeeAsync(long EmployeeId) {
            removeEmployee inValue = new removeEmployee();
            inValue.EmployeeId = EmployeeId;
            return ((AeosWebServiceType)(this)).removeEmployeeAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        addAreaResponse AeosWebServiceType.addArea(addArea request) {
            return base.Channel.addArea(request);
        }
        
        /// <summary>
        /// Adds an area. AreaAdd is sent by reference, and the AreaInfo returned is the reply's
        /// AreaResult, not the argument.
        /// </summary>
        public AreaInfo addArea(AreaInfo AreaAdd) {
            addArea inValue = new addArea();
            inValue.AreaAdd = AreaAdd;
            addAreaResponse retVal = ((AeosWebServiceType)(this)).addArea(inValue);
            return retVal.AreaResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<addAreaResponse> AeosWebServiceType.addAreaAsync(addArea request) {
            return base.Channel.addAreaAsync(request);
        }
        
        public System.Threading.Tasks.Task<addAreaResponse> addAreaAsync(AreaInfo AreaAdd) {
            addArea inValue = new addArea();
            inValue.AreaAdd = AreaAdd;
            return ((AeosWebServiceType)(this)).addAreaAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        addUnitResponse AeosWebServiceType.addUnit(addUnit request) {
            return base.Channel.addUnit(request);
        }
        
        /// <summary>
        /// The UnitInfo returned from UnitResult is the version in the reply. The argument is not
        /// updated, so callers who need values the service set must use the return value.
        /// </summary>
        public UnitInfo addUnit(UnitInfo UnitAdd) {
            addUnit inValue = new addUnit();
            inValue.UnitAdd = UnitAdd;
            addUnitResponse retVal = ((AeosWebServiceType)(this)).addUnit(inValue);
            return retVal.UnitResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<addUnitResponse> AeosWebServiceType.addUnitAsync(addUnit request) {
            return base.Channel.addUnitAsync(request);
        }
        
        public System.Threading.Tasks.Task<addUnitResponse> addUnitAsync(UnitInfo UnitAdd) {
            addUnit inValue = new addUnit();
            inValue.UnitAdd = UnitAdd;
            return ((AeosWebServiceType)(this)).addUnitAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        resetCarrierGroupOnCarriersResponse AeosWebServiceType.resetCarrierGroupOnCarriers(resetCarrierGroupOnCarriers request) {
            return base.Channel.resetCarrierGroupOnCarriers(request);
        }
        
        /// <summary>
        /// Takes a plain long[] of carrier ids, whereas setCarrierGroupOnCarriers takes a
        /// CarrierIdListSetCarrierGroup object. The array is placed in the wrapper without copying
        /// or checks, so null, empty or duplicate ids go to the service as they are. The outcome is
        /// read from RemoveResult.
        /// </summary>
        public object resetCarrierGroupOnCarriers(long[] CarrierIdListResetCarrierGroup) {
            resetCarrierGroupOnCarriers inValue = new resetCarrierGroupOnCarriers();
            inValue.CarrierIdListResetCarrierGroup = CarrierIdListResetCarrierGroup;
            resetCarrierGroupOnCarriersResponse retVal = ((AeosWebServiceType)(this)).resetCarrierGroupOnCarriers(inValue);
            return retVal.RemoveResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<resetCarrierGroupOnCarriersResponse> AeosWebServiceType.resetCarrierGroupOnCarriersAsync(resetCarrierGroupOnCarriers request) {
            return base.Channel.resetCarrierGroupOnCarriersAsync(request);
        }
        
        /// <summary>
        /// The wrapper refers to the caller's array rather than a copy, so the array should stay
        /// unchanged until the returned task completes, or the request may carry the altered ids.
        /// </summary>
        public System.Threading.Tasks.Task<resetCarrierGroupOnCarriersResponse> resetCarrierGroupOnCarriersAsync(long[] CarrierIdListResetCarrierGroup) {
            resetCarrierGroupOnCarriers inValue = new resetCarrierGroupOnCarriers();
            inValue.CarrierIdListResetCarrierGroup = CarrierIdListResetCarrierGroup;
            return ((AeosWebServiceType)(this)).resetCarrierGroupOnCarriersAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        findCarrierImageResponse AeosWebServiceType.findCarrierImage(findCarrierImage request) {
            return base.Channel.findCarrierImage(request);
        }
        
        /// <summary>
        /// Returns a single CarrierImageInfo read from CarrierImagesResult. Despite the plural
        /// member name, the result is one object, not an array.
        /// </summary>
        public CarrierImageInfo findCarrierImage(long CarrierIdImage) {
            findCarrierImage inValue = new findCarrierImage();
            inValue.CarrierIdImage = CarrierIdImage;
            findCarrierImageResponse retVal = ((AeosWebServiceType)(this)).findCarrierImage(inValue);
            return retVal.CarrierImagesResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<findCarrierImageResponse> AeosWebServiceType.findCarrierImageAsync(findCarrierImage request) {
            return base.Channel.findCarrierImageAsync(request);
        }
        
        public System.Threading.Tasks.Task<findCarrierImageResponse> findCarrierImageAsync(long CarrierIdImage) {
            findCarrierImage inValue = new findCarrierImage();
            inValue.CarrierIdImage = CarrierIdImage;
            return ((AeosWebServiceType)(this)).findCarrierImageAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        changeCarrierProfileResponse AeosWebServiceType.changeCarrierProfile(changeCarrierProfile request) {
            return base.Channel.changeCarrierProfile(request);
        }
        
        /// <summary>
        /// Sends ProfileChange and returns the ProfileInfo from the reply's ProfileResult. This
        /// pairs with findCarrierProfile, which returns the same type.
        /// </summary>
        public ProfileInfo changeCarrierProfile(ProfileInfo ProfileChange) {
            changeCarrierProfile inValue = new changeCarrierProfile();
            inValue.ProfileChange = ProfileChange;
            changeCarrierProfileResponse retVal = ((AeosWebServiceType)(this)).changeCarrierProfile(inValue);
            return retVal.ProfileResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<changeCarrierProfileResponse> AeosWebServiceType.changeCarrierProfileAsync(changeCarrierProfile request) {
            return base.Channel.changeCarrierProfileAsync(request);
        }
        
        /// <summary>
        /// Async profile change. It returns the task for changeCarrierProfileResponse, so
        /// ProfileResult is read after awaiting.
        /// </summary>
        public System.Threading.Tasks.Task<changeCarrierProfileResponse> changeCarrierProfileAsync(ProfileInfo ProfileChange) {
            changeCarrierProfile inValue = new changeCarrierProfile();
            inValue.ProfileChange = ProfileChange;
            return ((AeosWebServiceType)(this)).changeCarrierProfileAsync(inValue);
        }
        
        /// <summary>
        /// Synchronous explicit member that unblocks a token. It relays the unblockToken wrapper to
        /// base.Channel and blocks until the reply or an exception arrives.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        unblockTokenResponse AeosWebServiceType.unblockToken(unblockToken request) {
            return base.Channel.unblockToken(request);
        }
        
        /// <summary>
        /// The input type is IdentifierData, carried as IdentifierUnblock, and the output type is
        /// IdentifierInfo, taken from IdentifierResult. The two are different types, so the
        /// argument cannot be reused as the result.
        /// </summary>
        public IdentifierInfo unblockToken(IdentifierData IdentifierUnblock) {
            unblockToken inValue = new unblockToken();
            inValue.IdentifierUnblock = IdentifierUnblock;
            unblockTokenResponse retVal = ((AeosWebServiceType)(this)).unblockToken(inValue);
            return retVal.IdentifierResult;
        }
        
        /// <summary>
        /// Async explicit member for unblocking. It returns the channel's task for the whole
        /// unblockTokenResponse, so IdentifierResult has to be read from it after awaiting.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<unblockTokenResponse> AeosWebServiceType.unblockTokenAsync(unblockToken request) {
            return base.Channel.unblockTokenAsync(request);
        }
    }
}
#pragma warning restore 1591

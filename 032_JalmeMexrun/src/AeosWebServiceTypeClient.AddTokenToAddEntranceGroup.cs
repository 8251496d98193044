/*
 * Wraps a service contract in a ClientBase-derived proxy, with most operations offered in four
 * forms. Explicit interface members are hidden from default code completion and pass a ready-made
 * request message straight to base.Channel, which sends it over the binding and endpoint the
 * client was built with. Public wrappers take one payload value, place it in a newly created
 * request message, and reach the matching interface member by casting this to the contract type.
 * Synchronous wrappers then return one property of the response. Asynchronous wrappers return the
 * task for the whole response message unchanged. These members keep no state of their own; the
 * only shared piece is the channel owned by the base class.
 */
namespace JalmeMex.run {
    public partial class AeosWebServiceTypeClient : System.ServiceModel.ClientBase<JalmeMex.run.AeosWebServiceType>, JalmeMex.run.AeosWebServiceType {
        /// <remarks/>
        public System.Threading.Tasks.Task<JalmeMex.run.addTokenResponse> addTokenAsync(JalmeMex.run.IdentifierWithAuthenticationKeyAdd IdentifierWithAuthenticationKeyAdd) {
            // A new addToken request is built on every call, so two concurrent calls never share a
            // request object. The argument goes in exactly as given: a null
            // IdentifierWithAuthenticationKeyAdd is not rejected here and is handed on to the
            // channel as it is.
            JalmeMex.run.addToken inValue = new JalmeMex.run.addToken();
            inValue.IdentifierWithAuthenticationKeyAdd = IdentifierWithAuthenticationKeyAdd;
            // The cast to the contract interface selects the interface's addTokenAsync(addToken)
            // member rather than this public overload. The task completes with the whole
            // addTokenResponse, and nothing is unwrapped, so the caller reads any result field
            // from the response after awaiting it.
            return ((JalmeMex.run.AeosWebServiceType)(this)).addTokenAsync(inValue);
        }

        /// <summary>
        /// EditorBrowsableState.Advanced keeps this explicit member out of default code completion,
        /// which points callers to the flattened removeHoliday(long) wrapper. This member is still
        /// the one place where a removeHoliday request actually leaves the client, and both the
        /// wrapper and any direct interface caller end up here.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        JalmeMex.run.removeHolidayResponse JalmeMex.run.AeosWebServiceType.removeHoliday(JalmeMex.run.removeHoliday request) {
            // base.Channel is the proxy for the contract that ClientBase provides. A transport
            // failure or a service fault comes back as an exception thrown from this call; it is
            // not reported through the response object.
            return base.Channel.removeHoliday(request);
        }

        /// <remarks/>
        public object removeHoliday(long HolidayId) {
            // The id is copied into a fresh request with no range check. Any long value, including
            // 0 or a negative number, is sent as given, and the service decides what an unknown id
            // means.
            JalmeMex.run.removeHoliday inValue = new JalmeMex.run.removeHoliday();
            inValue.HolidayId = HolidayId;
            // The cast is required. The explicit implementation above cannot be seen through the
            // class type, so without the cast the call could bind only to this public
            // removeHoliday(long) overload, and that overload does not accept a request message.
            JalmeMex.run.removeHolidayResponse retVal = ((JalmeMex.run.AeosWebServiceType)(this)).removeHoliday(inValue);
            // The return type is object because RemoveResult is typed that way on the response, so
            // a caller that needs a concrete type must cast the value. retVal is read directly,
            // which means this line assumes the channel returned a response object.
            return retVal.RemoveResult;
        }

        /// <summary>
        /// This async counterpart of the hidden member above also stays out of default code
        /// completion. It forwards the already built request and does not await it.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<JalmeMex.run.removeHolidayResponse> JalmeMex.run.AeosWebServiceType.removeHolidayAsync(JalmeMex.run.removeHoliday request) {
            // The channel's task is returned unchanged, with no continuation added. Completion,
            // cancellation and faults are therefore exactly what the channel task reports.
            return base.Channel.removeHolidayAsync(request);
        }

        /// <remarks/>
        public System.Threading.Tasks.Task<JalmeMex.run.removeHolidayResponse> removeHolidayAsync(long HolidayId) {
            // The async wrapper builds its own request instead of reusing the synchronous one, so
            // the two forms can be called at the same time without sharing state.
            JalmeMex.run.removeHoliday inValue = new JalmeMex.run.removeHoliday();
            inValue.HolidayId = HolidayId;
            // Unlike synchronous removeHoliday, this returns the whole removeHolidayResponse. For
            // example, removeHolidayAsync(42) builds a request with HolidayId 42 and routes it
            // through the interface to Channel.removeHolidayAsync. After awaiting the task, the
            // caller reads RemoveResult to get the value the synchronous form would have returned.
            return ((JalmeMex.run.AeosWebServiceType)(this)).removeHolidayAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        JalmeMex.run.changeEmployeeResponse JalmeMex.run.AeosWebServiceType.changeEmployee(JalmeMex.run.changeEmployee request) {
            // The request reaches the channel untouched. Any shaping of the EmployeeChange payload
            // must already have happened in the caller or in the public wrapper.
            return base.Channel.changeEmployee(request);
        }

        /// <remarks/>
        public JalmeMex.run.EmployeeInfo changeEmployee(JalmeMex.run.EmployeeInfo EmployeeChange) {
            // The EmployeeInfo argument is stored in the request's EmployeeChange property. The
            // wrapper neither inspects it nor checks it for null.
            JalmeMex.run.changeEmployee inValue = new JalmeMex.run.changeEmployee();
            inValue.EmployeeChange = EmployeeChange;
            JalmeMex.run.changeEmployeeResponse retVal = ((JalmeMex.run.AeosWebServiceType)(this)).changeEmployee(inValue);
            // The returned EmployeeInfo comes from the response's EmployeeResult, not from the
            // argument that was passed in. A caller that wants the state reported by the service
            // must use this return value.
            return retVal.EmployeeResult;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<JalmeMex.run.changeEmployeeResponse> JalmeMex.run.AeosWebServiceType.changeEmployeeAsync(JalmeMex.run.changeEmployee request) {
            // The explicit async member hands the request object to the channel as it is. The task
            // it returns is the one the public changeEmployeeAsync wrapper passes back to its
            // caller.
            return base.Channel.changeEmployeeAsync(request);
        }

        /// <remarks/>
        public System.Threading.Tasks.Task<JalmeMex.run.changeEmployeeResponse> changeEmployeeAsync(JalmeMex.run.EmployeeInfo EmployeeChange) {
            JalmeMex.run.changeEmployee inValue = new JalmeMex.run.changeEmployee();
            inValue.EmployeeChange = EmployeeChange;
            // The result is the full changeEmployeeResponse task. Its EmployeeResult holds the
            // same value that the synchronous wrapper unwraps.
            return ((JalmeMex.run.AeosWebServiceType)(this)).changeEmployeeAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        JalmeMex.run.confirmAccessPointsResponse JalmeMex.run.AeosWebServiceType.confirmAccessPoints(JalmeMex.run.confirmAccessPoints request) {
            // This is a direct pass-through, like every other hidden member here. Keeping it free
            // of extra logic means the synchronous wrapper and direct interface callers get
            // identical behaviour.
            return base.Channel.confirmAccessPoints(request);
        }

        /// <remarks/>
        public JalmeMex.run.AccessPointInfo[] confirmAccessPoints(JalmeMex.run.UnconfirmedAccessPointSearchInfo UnconfirmedAccessPointSearchInfo2) {
            JalmeMex.run.confirmAccessPoints inValue = new JalmeMex.run.confirmAccessPoints();
            // The request property is named UnconfirmedAccessPointSearchInfo2, matching the
            // parameter name including its suffix. A new request type for a different operation
            // has its own property name, so a copied wrapper must use that type's property.
            inValue.UnconfirmedAccessPointSearchInfo2 = UnconfirmedAccessPointSearchInfo2;
            JalmeMex.run.confirmAccessPointsResponse retVal = ((JalmeMex.run.AeosWebServiceType)(this)).confirmAccessPoints(inValue);
            // The AccessPointList array is returned as the response carries it. If the response
            // holds null instead of an empty array, the caller receives null, because no empty
            // array is substituted here.
            return retVal.AccessPointList;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<JalmeMex.run.confirmAccessPointsResponse> JalmeMex.run.AeosWebServiceType.confirmAccessPointsAsync(JalmeMex.run.confirmAccessPoints request) {
            // The channel's task for confirmAccessPoints is returned without awaiting, so no
            // synchronization context is captured at this level.
            return base.Channel.confirmAccessPointsAsync(request);
        }

        /// <remarks/>
        public System.Threading.Tasks.Task<JalmeMex.run.confirmAccessPointsResponse> confirmAccessPointsAsync(JalmeMex.run.UnconfirmedAccessPointSearchInfo UnconfirmedAccessPointSearchInfo2) {
            JalmeMex.run.confirmAccessPoints inValue = new JalmeMex.run.confirmAccessPoints();
            inValue.UnconfirmedAccessPointSearchInfo2 = UnconfirmedAccessPointSearchInfo2;
            // The caller gets a task of confirmAccessPointsResponse and must read AccessPointList
            // from it. Unlike the synchronous form, this path does not unwrap anything.
            return ((JalmeMex.run.AeosWebServiceType)(this)).confirmAccessPointsAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        JalmeMex.run.findEventTypeResponse JalmeMex.run.AeosWebServiceType.findEventType(JalmeMex.run.findEventType request) {
            // A search request passes straight through. Filtering is done entirely by the service
            // from the EventTypeSearchInfo that the wrapper placed in the message.
            return base.Channel.findEventType(request);
        }

        /// <remarks/>
        public JalmeMex.run.EventTypeInfo[] findEventType(JalmeMex.run.EventTypeSearchInfo EventTypeSearchInfo) {
            // A null EventTypeSearchInfo is not replaced with an empty search object. It goes out
            // as null inside the request, and the service decides how to treat it.
            JalmeMex.run.findEventType inValue = new JalmeMex.run.findEventType();
            inValue.EventTypeSearchInfo = EventTypeSearchInfo;
            JalmeMex.run.findEventTypeResponse retVal = ((JalmeMex.run.AeosWebServiceType)(this)).findEventType(inValue);
            // EventTypeList is returned as given. An empty match, a null list and a populated
            // array all reach the caller unchanged.
            return retVal.EventTypeList;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<JalmeMex.run.findEventTypeResponse> JalmeMex.run.AeosWebServiceType.findEventTypeAsync(JalmeMex.run.findEventType request) {
            // Forwarding only. The returned task is the same object the public findEventTypeAsync
            // wrapper returns.
            return base.Channel.findEventTypeAsync(request);
        }

        /// <remarks/>
        public System.Threading.Tasks.Task<JalmeMex.run.findEventTypeResponse> findEventTypeAsync(JalmeMex.run.EventTypeSearchInfo EventTypeSearchInfo) {
            JalmeMex.run.findEventType inValue = new JalmeMex.run.findEventType();
            inValue.EventTypeSearchInfo = EventTypeSearchInfo;
            // The awaited value is the whole findEventTypeResponse, and EventTypeList on it
            // matches what the synchronous wrapper would return for the same search.
            return ((JalmeMex.run.AeosWebServiceType)(this)).findEventTypeAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        JalmeMex.run.findCountZoneCountGroupAmountResponse JalmeMex.run.AeosWebServiceType.findCountZoneCountGroupAmount(JalmeMex.run.findCountZoneCountGroupAmount request) {
            // The request holds only a count-zone id, and this member sends it unchanged.
            return base.Channel.findCountZoneCountGroupAmount(request);
        }

        /// <remarks/>
        public JalmeMex.run.CountZoneCountGroupAmountInfo findCountZoneCountGroupAmount(long CountZoneIdAmount) {
            JalmeMex.run.findCountZoneCountGroupAmount inValue = new JalmeMex.run.findCountZoneCountGroupAmount();
            // This request type names its id property CountZoneIdAmount, while the configuration
            // lookup further down uses CountZoneIdConfiguration. The two request types are not
            // interchangeable even though both carry a single long.
            inValue.CountZoneIdAmount = CountZoneIdAmount;
            JalmeMex.run.findCountZoneCountGroupAmountResponse retVal = ((JalmeMex.run.AeosWebServiceType)(this)).findCountZoneCountGroupAmount(inValue);
            // A single CountZoneCountGroupAmountInfo is returned, not an array. Whatever the
            // response carries in CountZoneCountGroupAmountResult, including null, is passed back
            // as it is.
            return retVal.CountZoneCountGroupAmountResult;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<JalmeMex.run.findCountZoneCountGroupAmountResponse> JalmeMex.run.AeosWebServiceType.findCountZoneCountGroupAmountAsync(JalmeMex.run.findCountZoneCountGroupAmount request) {
            // The async form goes to the same channel as the synchronous form. Mixing the two on
            // one client is allowed by this code, because neither keeps any state of its own.
            return base.Channel.findCountZoneCountGroupAmountAsync(request);
        }

        /// <remarks/>
        public System.Threading.Tasks.Task<JalmeMex.run.findCountZoneCountGroupAmountResponse> findCountZoneCountGroupAmountAsync(long CountZoneIdAmount) {
            JalmeMex.run.findCountZoneCountGroupAmount inValue = new JalmeMex.run.findCountZoneCountGroupAmount();
            inValue.CountZoneIdAmount = CountZoneIdAmount;
            // Example: findCountZoneCountGroupAmountAsync(7) builds a request with
            // CountZoneIdAmount 7 and returns a task of the full response, from which the caller
            // reads CountZoneCountGroupAmountResult.
            return ((JalmeMex.run.AeosWebServiceType)(this)).findCountZoneCountGroupAmountAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        JalmeMex.run.removeDayTimeScheduleResponse JalmeMex.run.AeosWebServiceType.removeDayTimeSchedule(JalmeMex.run.removeDayTimeSchedule request) {
            // The hidden removeDayTimeSchedule member forwards the request as it is. Like the
            // other remove operations, its response exposes RemoveResult typed as object.
            return base.Channel.removeDayTimeSchedule(request);
        }

        /// <remarks/>
        public object removeDayTimeSchedule(long DayTimeScheduleId) {
            JalmeMex.run.removeDayTimeSchedule inValue = new JalmeMex.run.removeDayTimeSchedule();
            // The schedule id is sent without validation. A 0 or negative id reaches the service
            // unchanged.
            inValue.DayTimeScheduleId = DayTimeScheduleId;
            JalmeMex.run.removeDayTimeScheduleResponse retVal = ((JalmeMex.run.AeosWebServiceType)(this)).removeDayTimeSchedule(inValue);
            // Returning object mirrors RemoveResult's declared type, so callers cast it if they
            // depend on a concrete value.
            return retVal.RemoveResult;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<JalmeMex.run.removeDayTimeScheduleResponse> JalmeMex.run.AeosWebServiceType.removeDayTimeScheduleAsync(JalmeMex.run.removeDayTimeSchedule request) {
            // The task is returned directly from the channel. An exception raised by the channel
            // call, or a fault carried by its task, reaches the caller without being wrapped here.
            return base.Channel.removeDayTimeScheduleAsync(request);
        }

        /// <remarks/>
        public System.Threading.Tasks.Task<JalmeMex.run.removeDayTimeScheduleResponse> removeDayTimeScheduleAsync(long DayTimeScheduleId) {
            JalmeMex.run.removeDayTimeSchedule inValue = new JalmeMex.run.removeDayTimeSchedule();
            inValue.DayTimeScheduleId = DayTimeScheduleId;
            // The async wrapper returns removeDayTimeScheduleResponse rather than RemoveResult,
            // which differs from the synchronous form's return type.
            return ((JalmeMex.run.AeosWebServiceType)(this)).removeDayTimeScheduleAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        JalmeMex.run.changePermitResponse JalmeMex.run.AeosWebServiceType.changePermit(JalmeMex.run.changePermit request) {
            // This is a pass-through for permit changes, and the request is sent exactly as the
            // wrapper built it.
            return base.Channel.changePermit(request);
        }

        /// <remarks/>
        public JalmeMex.run.PermitInfo changePermit(JalmeMex.run.PermitInfo PermitChange) {
            JalmeMex.run.changePermit inValue = new JalmeMex.run.changePermit();
            // PermitChange carries the caller's PermitInfo into the request. No field of it is
            // read or altered by the wrapper.
            inValue.PermitChange = PermitChange;
            JalmeMex.run.changePermitResponse retVal = ((JalmeMex.run.AeosWebServiceType)(this)).changePermit(inValue);
            // The returned PermitInfo is the response's PermitResult and comes from the response,
            // not from the argument passed in.
            return retVal.PermitResult;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<JalmeMex.run.changePermitResponse> JalmeMex.run.AeosWebServiceType.changePermitAsync(JalmeMex.run.changePermit request) {
            // The channel task is handed back unchanged, so awaiting it yields
            // changePermitResponse.
            return base.Channel.changePermitAsync(request);
        }

        /// <remarks/>
        public System.Threading.Tasks.Task<JalmeMex.run.changePermitResponse> changePermitAsync(JalmeMex.run.PermitInfo PermitChange) {
            JalmeMex.run.changePermit inValue = new JalmeMex.run.changePermit();
            inValue.PermitChange = PermitChange;
            // Callers of this async form read PermitResult themselves; the synchronous
            // changePermit does that step for them.
            return ((JalmeMex.run.AeosWebServiceType)(this)).changePermitAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        JalmeMex.run.findSecurityLevelTypeResponse JalmeMex.run.AeosWebServiceType.findSecurityLevelType(JalmeMex.run.findSecurityLevelType request) {
            // This forwards the security-level-type search with nothing added around the channel
            // call.
            return base.Channel.findSecurityLevelType(request);
        }

        /// <remarks/>
        public JalmeMex.run.SecurityLevelTypeInfo[] findSecurityLevelType(JalmeMex.run.SecurityLevelTypeSearchInfo SecurityLevelTypeSearchInfo) {
            JalmeMex.run.findSecurityLevelType inValue = new JalmeMex.run.findSecurityLevelType();
            // The search object goes in as given, including null.
            inValue.SecurityLevelTypeSearchInfo = SecurityLevelTypeSearchInfo;
            JalmeMex.run.findSecurityLevelTypeResponse retVal = ((JalmeMex.run.AeosWebServiceType)(this)).findSecurityLevelType(inValue);
            // SecurityLevelTypeList may be null or empty, depending on the response, and is
            // returned without substitution.
            return retVal.SecurityLevelTypeList;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<JalmeMex.run.findSecurityLevelTypeResponse> JalmeMex.run.AeosWebServiceType.findSecurityLevelTypeAsync(JalmeMex.run.findSecurityLevelType request) {
            // Forwarding only; the task reports completion and faults exactly as the channel does.
            return base.Channel.findSecurityLevelTypeAsync(request);
        }

        /// <remarks/>
        public System.Threading.Tasks.Task<JalmeMex.run.findSecurityLevelTypeResponse> findSecurityLevelTypeAsync(JalmeMex.run.SecurityLevelTypeSearchInfo SecurityLevelTypeSearchInfo) {
            JalmeMex.run.findSecurityLevelType inValue = new JalmeMex.run.findSecurityLevelType();
            inValue.SecurityLevelTypeSearchInfo = SecurityLevelTypeSearchInfo;
            // The awaited response exposes SecurityLevelTypeList, the value the synchronous
            // wrapper returns directly.
            return ((JalmeMex.run.AeosWebServiceType)(this)).findSecurityLevelTypeAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        JalmeMex.run.findAreaResponse JalmeMex.run.AeosWebServiceType.findArea(JalmeMex.run.findArea request) {
            // The area search request is passed through unchanged.
            return base.Channel.findArea(request);
        }

        /// <remarks/>
        public JalmeMex.run.AreaInfo[] findArea(JalmeMex.run.AreaInfo AreaSearchInfo) {
            JalmeMex.run.findArea inValue = new JalmeMex.run.findArea();
            // The search criteria are given as an AreaInfo, the same type as the elements of the
            // returned array. The wrapper only places it in AreaSearchInfo and does nothing else
            // with it.
            inValue.AreaSearchInfo = AreaSearchInfo;
            JalmeMex.run.findAreaResponse retVal = ((JalmeMex.run.AeosWebServiceType)(this)).findArea(inValue);
            // AreaList is returned as an array of AreaInfo exactly as the response holds it.
            return retVal.AreaList;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<JalmeMex.run.findAreaResponse> JalmeMex.run.AeosWebServiceType.findAreaAsync(JalmeMex.run.findArea request) {
            // The async hidden member hands the findArea request to the channel and returns the
            // channel's task.
            return base.Channel.findAreaAsync(request);
        }

        /// <remarks/>
        public System.Threading.Tasks.Task<JalmeMex.run.findAreaResponse> findAreaAsync(JalmeMex.run.AreaInfo AreaSearchInfo) {
            JalmeMex.run.findArea inValue = new JalmeMex.run.findArea();
            inValue.AreaSearchInfo = AreaSearchInfo;
            // The result is the whole findAreaResponse; AreaList is read from it after awaiting.
            return ((JalmeMex.run.AeosWebServiceType)(this)).findAreaAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        JalmeMex.run.findCountZoneCountGroupConfigurationResponse JalmeMex.run.AeosWebServiceType.findCountZoneCountGroupConfiguration(JalmeMex.run.findCountZoneCountGroupConfiguration request) {
            // The configuration lookup is forwarded as it is, carrying only its own id property.
            return base.Channel.findCountZoneCountGroupConfiguration(request);
        }

        /// <remarks/>
        public JalmeMex.run.CountZoneCountGroupConfigurationInfo findCountZoneCountGroupConfiguration(long CountZoneIdConfiguration) {
            JalmeMex.run.findCountZoneCountGroupConfiguration inValue = new JalmeMex.run.findCountZoneCountGroupConfiguration();
            // CountZoneIdConfiguration is the id property for this request, distinct from
            // CountZoneIdAmount in the amount lookup above. The same zone id must be written into
            // the property that belongs to each request type.
            inValue.CountZoneIdConfiguration = CountZoneIdConfiguration;
            JalmeMex.run.findCountZoneCountGroupConfigurationResponse retVal = ((JalmeMex.run.AeosWebServiceType)(this)).findCountZoneCountGroupConfiguration(inValue);
            // A single CountZoneCountGroupConfigurationInfo is returned from the response without
            // any check.
            return retVal.CountZoneCountGroupConfigurationResult;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<JalmeMex.run.findCountZoneCountGroupConfigurationResponse> JalmeMex.run.AeosWebServiceType.findCountZoneCountGroupConfigurationAsync(JalmeMex.run.findCountZoneCountGroupConfiguration request) {
            // The channel's task is returned as it is.
            return base.Channel.findCountZoneCountGroupConfigurationAsync(request);
        }

        /// <remarks/>
        public System.Threading.Tasks.Task<JalmeMex.run.findCountZoneCountGroupConfigurationResponse> findCountZoneCountGroupConfigurationAsync(long CountZoneIdConfiguration) {
            JalmeMex.run.findCountZoneCountGroupConfiguration inValue = new JalmeMex.run.findCountZoneCountGroupConfiguration();
            inValue.CountZoneIdConfiguration = CountZoneIdConfiguration;
            // Example: findCountZoneCountGroupConfigurationAsync(7) sets CountZoneIdConfiguration
            // to 7 and yields a task whose result exposes CountZoneCountGroupConfigurationResult.
            return ((JalmeMex.run.AeosWebServiceType)(this)).findCountZoneCountGroupConfigurationAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        JalmeMex.run.findFreeFieldDefinitionResponse JalmeMex.run.AeosWebServiceType.findFreeFieldDefinition(JalmeMex.run.findFreeFieldDefinition request) {
            // The free-field definition search is passed straight to the channel.
            return base.Channel.findFreeFieldDefinition(request);
        }

        /// <remarks/>
        public JalmeMex.run.FreeFieldDefinitionInfo[] findFreeFieldDefinition(JalmeMex.run.FreeFieldDefinitionSearchInfo FreeFieldDefinitionSearchInfo) {
            JalmeMex.run.findFreeFieldDefinition inValue = new JalmeMex.run.findFreeFieldDefinition();
            // The wrapper only places the search object into the request, with no defaulting.
            inValue.FreeFieldDefinitionSearchInfo = FreeFieldDefinitionSearchInfo;
            JalmeMex.run.findFreeFieldDefinitionResponse retVal = ((JalmeMex.run.AeosWebServiceType)(this)).findFreeFieldDefinition(inValue);
            // FreeFieldDefinitionList is returned as the response provides it, whether null, empty
            // or filled.
            return retVal.FreeFieldDefinitionList;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<JalmeMex.run.findFreeFieldDefinitionResponse> JalmeMex.run.AeosWebServiceType.findFreeFieldDefinitionAsync(JalmeMex.run.findFreeFieldDefinition request) {
            return base.Channel.findFreeFieldDefinitionAsync(request);
        }

        /// <remarks/>
        public System.Threading.Tasks.Task<JalmeMex.run.findFreeFieldDefinitionResponse> findFreeFieldDefinitionAsync(JalmeMex.run.FreeFieldDefinitionSearchInfo FreeFieldDefinitionSearchInfo) {
            JalmeMex.run.findFreeFieldDefinition inValue = new JalmeMex.run.findFreeFieldDefinition();
            inValue.FreeFieldDefinitionSearchInfo = FreeFieldDefinitionSearchInfo;
            // The async form returns findFreeFieldDefinitionResponse; its FreeFieldDefinitionList
            // is the synchronous result.
            return ((JalmeMex.run.AeosWebServiceType)(this)).findFreeFieldDefinitionAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        JalmeMex.run.addContractorResponse JalmeMex.run.AeosWebServiceType.addContractor(JalmeMex.run.addContractor request) {
            // Adding a contractor goes through this single channel call. Calling it twice sends
            // two separate requests, and nothing here detects duplicates.
            return base.Channel.addContractor(request);
        }

        /// <remarks/>
        public JalmeMex.run.ContractorInfo addContractor(JalmeMex.run.ContractorInfo ContractorAdd) {
            JalmeMex.run.addContractor inValue = new JalmeMex.run.addContractor();
            // ContractorAdd carries the caller's ContractorInfo, unread by the wrapper.
            inValue.ContractorAdd = ContractorAdd;
            JalmeMex.run.addContractorResponse retVal = ((JalmeMex.run.AeosWebServiceType)(this)).addContractor(inValue);
            // ContractorResult is the response's ContractorInfo, and it is the object a caller
            // should use after the add, not the one passed in.
            return retVal.ContractorResult;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<JalmeMex.run.addContractorResponse> JalmeMex.run.AeosWebServiceType.addContractorAsync(JalmeMex.run.addContractor request) {
            return base.Channel.addContractorAsync(request);
        }

        /// <remarks/>
        public System.Threading.Tasks.Task<JalmeMex.run.addContractorResponse> addContractorAsync(JalmeMex.run.ContractorInfo ContractorAdd) {
            JalmeMex.run.addContractor inValue = new JalmeMex.run.addContractor();
            inValue.ContractorAdd = ContractorAdd;
            // Awaiting gives addContractorResponse; ContractorResult must be read from it.
            return ((JalmeMex.run.AeosWebServiceType)(this)).addContractorAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        JalmeMex.run.removePermitResponse JalmeMex.run.AeosWebServiceType.removePermit(JalmeMex.run.removePermit request) {
            // The permit removal is forwarded unchanged.
            return base.Channel.removePermit(request);
        }

        /// <remarks/>
        public object removePermit(long PermitId) {
            JalmeMex.run.removePermit inValue = new JalmeMex.run.removePermit();
            // Any long is accepted as PermitId, and no range check is made here.
            inValue.PermitId = PermitId;
            JalmeMex.run.removePermitResponse retVal = ((JalmeMex.run.AeosWebServiceType)(this)).removePermit(inValue);
            // RemoveResult is typed object and is returned as it is.
            return retVal.RemoveResult;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<JalmeMex.run.removePermitResponse> JalmeMex.run.AeosWebServiceType.removePermitAsync(JalmeMex.run.removePermit request) {
            return base.Channel.removePermitAsync(request);
        }

        /// <remarks/>
        public System.Threading.Tasks.Task<JalmeMex.run.removePermitResponse> removePermitAsync(long PermitId) {
            JalmeMex.run.removePermit inValue = new JalmeMex.run.removePermit();
            inValue.PermitId = PermitId;
            // The async form returns the full removePermitResponse rather than RemoveResult.
            return ((JalmeMex.run.AeosWebServiceType)(this)).removePermitAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        JalmeMex.run.resetCarrierSpecialResponse JalmeMex.run.AeosWebServiceType.resetCarrierSpecial(JalmeMex.run.resetCarrierSpecial request) {
            // The carrier reset request is sent as built by the wrapper.
            return base.Channel.resetCarrierSpecial(request);
        }

        /// <remarks/>
        public JalmeMex.run.CarrierStateInfo resetCarrierSpecial(long CarrierIdResetSpecial) {
            JalmeMex.run.resetCarrierSpecial inValue = new JalmeMex.run.resetCarrierSpecial();
            // The carrier id goes into CarrierIdResetSpecial, the property specific to this
            // request type.
            inValue.CarrierIdResetSpecial = CarrierIdResetSpecial;
            JalmeMex.run.resetCarrierSpecialResponse retVal = ((JalmeMex.run.AeosWebServiceType)(this)).resetCarrierSpecial(inValue);
            // The response's CarrierStateResult, a CarrierStateInfo, is what the caller receives.
            return retVal.CarrierStateResult;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<JalmeMex.run.resetCarrierSpecialResponse> JalmeMex.run.AeosWebServiceType.resetCarrierSpecialAsync(JalmeMex.run.resetCarrierSpecial request) {
            return base.Channel.resetCarrierSpecialAsync(request);
        }

        /// <remarks/>
        public System.Threading.Tasks.Task<JalmeMex.run.resetCarrierSpecialResponse> resetCarrierSpecialAsync(long CarrierIdResetSpecial) {
            JalmeMex.run.resetCarrierSpecial inValue = new JalmeMex.run.resetCarrierSpecial();
            inValue.CarrierIdResetSpecial = CarrierIdResetSpecial;
            // Callers of the async form read CarrierStateResult from the awaited
            // resetCarrierSpecialResponse.
            return ((JalmeMex.run.AeosWebServiceType)(this)).resetCarrierSpecialAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        JalmeMex.run.findSecurityLevelScenarioResponse JalmeMex.run.AeosWebServiceType.findSecurityLevelScenario(JalmeMex.run.findSecurityLevelScenario request) {
            return base.Channel.findSecurityLevelScenario(request);
        }

        /// <remarks/>
        public JalmeMex.run.SecurityLevelScenarioInfo[] findSecurityLevelScenario(JalmeMex.run.SecurityLevelScenarioSearchInfo SecurityLevelScenarioSearchInfo) {
            JalmeMex.run.findSecurityLevelScenario inValue = new JalmeMex.run.findSecurityLevelScenario();
            inValue.SecurityLevelScenarioSearchInfo = SecurityLevelScenarioSearchInfo;
            JalmeMex.run.findSecurityLevelScenarioResponse retVal = ((JalmeMex.run.AeosWebServiceType)(this)).findSecurityLevelScenario(inValue);
            // SecurityLevelScenarioList is passed back unchanged, so null and empty responses
            // reach the caller as they are.
            return retVal.SecurityLevelScenarioList;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<JalmeMex.run.findSecurityLevelScenarioResponse> JalmeMex.run.AeosWebServiceType.findSecurityLevelScenarioAsync(JalmeMex.run.findSecurityLevelScenario request) {
            return base.Channel.findSecurityLevelScenarioAsync(request);
        }

        /// <remarks/>
        public System.Threading.Tasks.Task<JalmeMex.run.findSecurityLevelScenarioResponse> findSecurityLevelScenarioAsync(JalmeMex.run.SecurityLevelScenarioSearchInfo SecurityLevelScenarioSearchInfo) {
            JalmeMex.run.findSecurityLevelScenario inValue = new JalmeMex.run.findSecurityLevelScenario();
            inValue.SecurityLevelScenarioSearchInfo = SecurityLevelScenarioSearchInfo;
            // The task yields findSecurityLevelScenarioResponse, whose SecurityLevelScenarioList
            // matches the synchronous result.
            return ((JalmeMex.run.AeosWebServiceType)(this)).findSecurityLevelScenarioAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        JalmeMex.run.findCarrierVerificationResponse JalmeMex.run.AeosWebServiceType.findCarrierVerification(JalmeMex.run.findCarrierVerification request) {
            return base.Channel.findCarrierVerification(request);
        }

        /// <remarks/>
        public JalmeMex.run.VerificationInfo[] findCarrierVerification(long CarrierIdVerification) {
            JalmeMex.run.findCarrierVerification inValue = new JalmeMex.run.findCarrierVerification();
            // A carrier id rather than a search object selects the verifications. It is sent as
            // given, including 0 or negative values.
            inValue.CarrierIdVerification = CarrierIdVerification;
            JalmeMex.run.findCarrierVerificationResponse retVal = ((JalmeMex.run.AeosWebServiceType)(this)).findCarrierVerification(inValue);
            // VerificationList is returned as an array without any substitution for null.
            return retVal.VerificationList;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<JalmeMex.run.findCarrierVerificationResponse> JalmeMex.run.AeosWebServiceType.findCarrierVerificationAsync(JalmeMex.run.findCarrierVerification request) {
            return base.Channel.findCarrierVerificationAsync(request);
        }

        /// <remarks/>
        public System.Threading.Tasks.Task<JalmeMex.run.findCarrierVerificationResponse> findCarrierVerificationAsync(long CarrierIdVerification) {
            JalmeMex.run.findCarrierVerification inValue = new JalmeMex.run.findCarrierVerification();
            inValue.CarrierIdVerification = CarrierIdVerification;
            // Example: findCarrierVerificationAsync(5) sets CarrierIdVerification to 5 and returns
            // the channel's task of the full response.
            return ((JalmeMex.run.AeosWebServiceType)(this)).findCarrierVerificationAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        JalmeMex.run.changeSecurityLevelTypeResponse JalmeMex.run.AeosWebServiceType.changeSecurityLevelType(JalmeMex.run.changeSecurityLevelType request) {
            return base.Channel.changeSecurityLevelType(request);
        }

        /// <remarks/>
        public JalmeMex.run.SecurityLevelTypeInfo changeSecurityLevelType(JalmeMex.run.SecurityLevelTypeInfo SecurityLevelTypeChange) {
            JalmeMex.run.changeSecurityLevelType inValue = new JalmeMex.run.changeSecurityLevelType();
            inValue.SecurityLevelTypeChange = SecurityLevelTypeChange;
            JalmeMex.run.changeSecurityLevelTypeResponse retVal = ((JalmeMex.run.AeosWebServiceType)(this)).changeSecurityLevelType(inValue);
            // SecurityLevelTypeResult from the response is returned, not the
            // SecurityLevelTypeChange argument.
            return retVal.SecurityLevelTypeResult;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<JalmeMex.run.changeSecurityLevelTypeResponse> JalmeMex.run.AeosWebServiceType.changeSecurityLevelTypeAsync(JalmeMex.run.changeSecurityLevelType request) {
            return base.Channel.changeSecurityLevelTypeAsync(request);
        }

        /// <remarks/>
        public System.Threading.Tasks.Task<JalmeMex.run.changeSecurityLevelTypeResponse> changeSecurityLevelTypeAsync(JalmeMex.run.SecurityLevelTypeInfo SecurityLevelTypeChange) {
            JalmeMex.run.changeSecurityLevelType inValue = new JalmeMex.run.changeSecurityLevelType();
            inValue.SecurityLevelTypeChange = SecurityLevelTypeChange;
            // The whole changeSecurityLevelTypeResponse is returned, and the caller reads
            // SecurityLevelTypeResult from it.
            return ((JalmeMex.run.AeosWebServiceType)(this)).changeSecurityLevelTypeAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        JalmeMex.run.changeDayTimeScheduleResponse JalmeMex.run.AeosWebServiceType.changeDayTimeSchedule(JalmeMex.run.changeDayTimeSchedule request) {
            return base.Channel.changeDayTimeSchedule(request);
        }

        /// <remarks/>
        public JalmeMex.run.DayTimeScheduleInfo changeDayTimeSchedule(JalmeMex.run.DayTimeScheduleInfo DayTimeScheduleChange) {
            JalmeMex.run.changeDayTimeSchedule inValue = new JalmeMex.run.changeDayTimeSchedule();
            inValue.DayTimeScheduleChange = DayTimeScheduleChange;
            JalmeMex.run.changeDayTimeScheduleResponse retVal = ((JalmeMex.run.AeosWebServiceType)(this)).changeDayTimeSchedule(inValue);
            // DayTimeScheduleResult, taken from the response, is the schedule returned to the
            // caller.
            return retVal.DayTimeScheduleResult;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<JalmeMex.run.changeDayTimeScheduleResponse> JalmeMex.run.AeosWebServiceType.changeDayTimeScheduleAsync(JalmeMex.run.changeDayTimeSchedule request) {
            return base.Channel.changeDayTimeScheduleAsync(request);
        }

        /// <remarks/>
        public System.Threading.Tasks.Task<JalmeMex.run.changeDayTimeScheduleResponse> changeDayTimeScheduleAsync(JalmeMex.run.DayTimeScheduleInfo DayTimeScheduleChange) {
            JalmeMex.run.changeDayTimeSchedule inValue = new JalmeMex.run.changeDayTimeSchedule();
            inValue.DayTimeScheduleChange = DayTimeScheduleChange;
            // Awaiting gives changeDayTimeScheduleResponse, which must be unwrapped by the caller.
            return ((JalmeMex.run.AeosWebServiceType)(this)).changeDayTimeScheduleAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        JalmeMex.run.findLogTypeResponse JalmeMex.run.AeosWebServiceType.findLogType(JalmeMex.run.findLogType request) {
            return base.Channel.findLogType(request);
        }

        /// <remarks/>
        public JalmeMex.run.LogTypeInfo[] findLogType(JalmeMex.run.LogTypeSearchInfo LogTypeSearchInfo) {
            JalmeMex.run.findLogType inValue = new JalmeMex.run.findLogType();
            inValue.LogTypeSearchInfo = LogTypeSearchInfo;
            JalmeMex.run.findLogTypeResponse retVal = ((JalmeMex.run.AeosWebServiceType)(this)).findLogType(inValue);
            // LogTypeList is passed back exactly as it arrived.
            return retVal.LogTypeList;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<JalmeMex.run.findLogTypeResponse> JalmeMex.run.AeosWebServiceType.findLogTypeAsync(JalmeMex.run.findLogType request) {
            return base.Channel.findLogTypeAsync(request);
        }

        /// <remarks/>
        public System.Threading.Tasks.Task<JalmeMex.run.findLogTypeResponse> findLogTypeAsync(JalmeMex.run.LogTypeSearchInfo LogTypeSearchInfo) {
            JalmeMex.run.findLogType inValue = new JalmeMex.run.findLogType();
            inValue.LogTypeSearchInfo = LogTypeSearchInfo;
            // The async form returns findLogTypeResponse instead of the array.
            return ((JalmeMex.run.AeosWebServiceType)(this)).findLogTypeAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        JalmeMex.run.addRegionResponse JalmeMex.run.AeosWebServiceType.addRegion(JalmeMex.run.addRegion request) {
            return base.Channel.addRegion(request);
        }

        /// <remarks/>
        public JalmeMex.run.RegionInfo addRegion(JalmeMex.run.RegionInfo RegionAdd) {
            JalmeMex.run.addRegion inValue = new JalmeMex.run.addRegion();
            inValue.RegionAdd = RegionAdd;
            JalmeMex.run.addRegionResponse retVal = ((JalmeMex.run.AeosWebServiceType)(this)).addRegion(inValue);
            // RegionResult is the RegionInfo sent back by the service for the added region.
            return retVal.RegionResult;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<JalmeMex.run.addRegionResponse> JalmeMex.run.AeosWebServiceType.addRegionAsync(JalmeMex.run.addRegion request) {
            return base.Channel.addRegionAsync(request);
        }

        /// <remarks/>
        public System.Threading.Tasks.Task<JalmeMex.run.addRegionResponse> addRegionAsync(JalmeMex.run.RegionInfo RegionAdd) {
            JalmeMex.run.addRegion inValue = new JalmeMex.run.addRegion();
            inValue.RegionAdd = RegionAdd;
            // The caller reads RegionResult from the awaited addRegionResponse.
            return ((JalmeMex.run.AeosWebServiceType)(this)).addRegionAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        JalmeMex.run.removeEntranceGroupResponse JalmeMex.run.AeosWebServiceType.removeEntranceGroup(JalmeMex.run.removeEntranceGroup request) {
            return base.Channel.removeEntranceGroup(request);
        }

        /// <remarks/>
        public object removeEntranceGroup(long EntranceGroupId) {
            JalmeMex.run.removeEntranceGroup inValue = new JalmeMex.run.removeEntranceGroup();
            // The entrance group id is copied unchecked into the request.
            inValue.EntranceGroupId = EntranceGroupId;
            JalmeMex.run.removeEntranceGroupResponse retVal = ((JalmeMex.run.AeosWebServiceType)(this)).removeEntranceGroup(inValue);
            // RemoveResult is returned as object, just as the other remove operations here return
            // it.
            return retVal.RemoveResult;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<JalmeMex.run.removeEntranceGroupResponse> JalmeMex.run.AeosWebServiceType.removeEntranceGroupAsync(JalmeMex.run.removeEntranceGroup request) {
            return base.Channel.removeEntranceGroupAsync(request);
        }

        /// <remarks/>
        public System.Threading.Tasks.Task<JalmeMex.run.removeEntranceGroupResponse> removeEntranceGroupAsync(long EntranceGroupId) {
            JalmeMex.run.removeEntranceGroup inValue = new JalmeMex.run.removeEntranceGroup();
            inValue.EntranceGroupId = EntranceGroupId;
            // The full removeEntranceGroupResponse is returned rather than RemoveResult.
            return ((JalmeMex.run.AeosWebServiceType)(this)).removeEntranceGroupAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        JalmeMex.run.removeCarrierImageResponse JalmeMex.run.AeosWebServiceType.removeCarrierImage(JalmeMex.run.removeCarrierImage request) {
            return base.Channel.removeCarrierImage(request);
        }

        /// <remarks/>
        public JalmeMex.run.CarrierImageInfo removeCarrierImage(JalmeMex.run.CarrierImageRemove CarrierImageRemove) {
            JalmeMex.run.removeCarrierImage inValue = new JalmeMex.run.removeCarrierImage();
            // Unlike the id-based removes, this takes a CarrierImageRemove object and sends it
            // unchanged.
            inValue.CarrierImageRemove = CarrierImageRemove;
            JalmeMex.run.removeCarrierImageResponse retVal = ((JalmeMex.run.AeosWebServiceType)(this)).removeCarrierImage(inValue);
            // The method returns CarrierImagesResult, a single CarrierImageInfo despite the plural
            // property name, rather than an object-typed RemoveResult.
            return retVal.CarrierImagesResult;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<JalmeMex.run.removeCarrierImageResponse> JalmeMex.run.AeosWebServiceType.removeCarrierImageAsync(JalmeMex.run.removeCarrierImage request) {
            return base.Channel.removeCarrierImageAsync(request);
        }

        /// <remarks/>
        public System.Threading.Tasks.Task<JalmeMex.run.removeCarrierImageResponse> removeCarrierImageAsync(JalmeMex.run.CarrierImageRemove CarrierImageRemove) {
            JalmeMex.run.removeCarrierImage inValue = new JalmeMex.run.removeCarrierImage();
            inValue.CarrierImageRemove = CarrierImageRemove;
            // Awaiting gives removeCarrierImageResponse, from which CarrierImagesResult is read.
            return ((JalmeMex.run.AeosWebServiceType)(this)).removeCarrierImageAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        JalmeMex.run.changeSecurityLevelTemplateResponse JalmeMex.run.AeosWebServiceType.changeSecurityLevelTemplate(JalmeMex.run.changeSecurityLevelTemplate request) {
            return base.Channel.changeSecurityLevelTemplate(request);
        }

        /// <remarks/>
        public JalmeMex.run.SecurityLevelTemplateInfo changeSecurityLevelTemplate(JalmeMex.run.SecurityLevelTemplateInfo SecurityLevelTemplateChange) {
            JalmeMex.run.changeSecurityLevelTemplate inValue = new JalmeMex.run.changeSecurityLevelTemplate();
            inValue.SecurityLevelTemplateChange = SecurityLevelTemplateChange;
            JalmeMex.run.changeSecurityLevelTemplateResponse retVal = ((JalmeMex.run.AeosWebServiceType)(this)).changeSecurityLevelTemplate(inValue);
            // SecurityLevelTemplateResult from the response is the template that is returned.
            return retVal.SecurityLevelTemplateResult;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<JalmeMex.run.changeSecurityLevelTemplateResponse> JalmeMex.run.AeosWebServiceType.changeSecurityLevelTemplateAsync(JalmeMex.run.changeSecurityLevelTemplate request) {
            return base.Channel.changeSecurityLevelTemplateAsync(request);
        }

        /// <remarks/>
        public System.Threading.Tasks.Task<JalmeMex.run.changeSecurityLevelTemplateResponse> changeSecurityLevelTemplateAsync(JalmeMex.run.SecurityLevelTemplateInfo SecurityLevelTemplateChange) {
            JalmeMex.run.changeSecurityLevelTemplate inValue = new JalmeMex.run.changeSecurityLevelTemplate();
            inValue.SecurityLevelTemplateChange = SecurityLevelTemplateChange;
            // The async form hands back the full changeSecurityLevelTemplateResponse.
            return ((JalmeMex.run.AeosWebServiceType)(this)).changeSecurityLevelTemplateAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        JalmeMex.run.addEntranceGroupResponse JalmeMex.run.AeosWebServiceType.addEntranceGroup(JalmeMex.run.addEntranceGroup request) {
            // This pass-through for adding an entrance group sends the request as built. A
            // repeated call sends a repeated request, with no duplicate detection here.
            return base.Channel.addEntranceGroup(request);
        }

        /// <remarks/>
        public JalmeMex.run.EntranceGroupInfo addEntranceGroup(JalmeMex.run.EntranceGroupInfo EntranceGroupAdd) {
            JalmeMex.run.addEntranceGroup inValue = new JalmeMex.run.addEntranceGroup();
            inValue.EntranceGroupAdd = EntranceGroupAdd;
            JalmeMex.run.addEntranceGroupResponse retVal = ((JalmeMex.run.AeosWebServiceType)(this)).addEntranceGroup(inValue);
            // EntranceGroupResult, taken from the response, is returned in place of the argument.
            return retVal.EntranceGroupResult;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<JalmeMex.run.addEntranceGroupResponse> JalmeMex.run.AeosWebServiceType.addEntranceGroupAsync(JalmeMex.run.addEntranceGroup request) {
            return base.Channel.addEntranceGroupAsync(request);
        }

        /// <remarks/>
        public System.Threading.Tasks.Task<JalmeMex.run.addEntranceGroupResponse> addEntranceGroupAsync(JalmeMex.run.EntranceGroupInfo EntranceGroupAdd) {
            JalmeMex.run.addEntranceGroup inValue = new JalmeMex.run.addEntranceGroup();
            inValue.EntranceGroupAdd = EntranceGroupAdd;
            // Callers read EntranceGroupResult from the awaited addEntranceGroupResponse, matching
            // the synchronous addEntranceGroup result.
            return ((JalmeMex.run.AeosWebServiceType)(this)).addEntranceGroupAsync(inValue);
        }
    }
}

/*
 * Wraps remote operations behind typed methods, most of them in four forms: an explicit interface
 * member for the synchronous call, a public overload that takes the bare payload, and the
 * asynchronous pair of both. Data moves through each chain in one direction. The public overload
 * puts its argument into a freshly created request object and casts this to the interface so the
 * explicit member runs, and that member hands the request to base.Channel, the channel that
 * ClientBase maintains. Synchronous overloads pull a single field out of the response before
 * returning, while asynchronous ones return the whole response task. The class keeps no state of
 * its own beyond what ClientBase holds.
 */
namespace JalmeMex.run {


    public partial class AeosWebServiceTypeClient : System.ServiceModel.ClientBase<AeosWebServiceType>, AeosWebServiceType {
        /// <summary>
        /// Asynchronous visit change. The VisitInfo is placed into a new changeVisit request and
        /// sent through the interface's changeVisitAsync. The task is returned as it is, so
        /// awaiting it yields the whole changeVisitResponse rather than an unwrapped VisitInfo, and
        /// the caller must read the result field itself.
        /// </summary>
        public System.Threading.Tasks.Task<changeVisitResponse> changeVisitAsync(VisitInfo VisitChange) {
            // A new request object is built on every call, so separate calls never share a request
            // instance. A null VisitChange is not checked here and is placed into the request
            // unchanged.
            changeVisit inValue = new changeVisit();
            inValue.VisitChange = VisitChange;
            // The cast is required because an explicitly implemented interface member can only be
            // invoked through a reference of the interface type. A plain call on this would not
            // bind to it, because no public overload accepts the request type.
            return ((AeosWebServiceType)(this)).changeVisitAsync(inValue);
        }

        /// <summary>
        /// Explicit implementation of the contract's synchronous addHoliday. It passes the request
        /// object straight to base.Channel and returns that channel's response without inspecting
        /// it. The Advanced browsable state lets editors hide it from ordinary completion lists,
        /// steering callers to the overload that takes a HolidayInfo.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        addHolidayResponse AeosWebServiceType.addHoliday(addHoliday request) {
            return base.Channel.addHoliday(request);
        }

        /// <summary>
        /// Synchronous convenience form. It wraps the HolidayInfo into an addHoliday request, sends
        /// it through the explicit member above and returns only HolidayResult, so the caller never
        /// handles the message wrappers. There is no try or catch, so anything the channel throws
        /// reaches the caller unchanged.
        /// </summary>
        public HolidayInfo addHoliday(HolidayInfo HolidayAdd) {
            addHoliday inValue = new addHoliday();
            inValue.HolidayAdd = HolidayAdd;
            addHolidayResponse retVal = ((AeosWebServiceType)(this)).addHoliday(inValue);
            // Only HolidayResult leaves this method, and the response object itself is dropped at
            // this point.
            return retVal.HolidayResult;
        }

        /// <summary>
        /// Asynchronous counterpart of the explicit member above. The channel's task is returned
        /// without being awaited, so completion and any fault are observed only by whoever awaits
        /// it.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<addHolidayResponse> AeosWebServiceType.addHolidayAsync(addHoliday request) {
            return base.Channel.addHolidayAsync(request);
        }

        /// <summary>
        /// Unlike the synchronous overload, this one returns the task of the whole
        /// addHolidayResponse. A caller must unwrap the result itself, for example (await
        /// client.addHolidayAsync(h)).HolidayResult.
        /// </summary>
        public System.Threading.Tasks.Task<addHolidayResponse> addHolidayAsync(HolidayInfo HolidayAdd) {
            addHoliday inValue = new addHoliday();
            inValue.HolidayAdd = HolidayAdd;
            return ((AeosWebServiceType)(this)).addHolidayAsync(inValue);
        }

        /// <summary>
        /// Forwards a configureCountZoneCountGroup request to the channel untouched, following the
        /// same pattern as addHoliday.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        configureCountZoneCountGroupResponse AeosWebServiceType.configureCountZoneCountGroup(configureCountZoneCountGroup request) {
            return base.Channel.configureCountZoneCountGroup(request);
        }

        /// <summary>
        /// The same CountZoneCountGroupConfigurationInfo type serves as input and output. The
        /// argument travels in the request, and the value returned is the
        /// CountZoneCountGroupConfigurationResult field of the response, not the argument object.
        /// </summary>
        public CountZoneCountGroupConfigurationInfo configureCountZoneCountGroup(CountZoneCountGroupConfigurationInfo CountZoneCountGroupConfiguration) {
            configureCountZoneCountGroup inValue = new configureCountZoneCountGroup();
            inValue.CountZoneCountGroupConfiguration = CountZoneCountGroupConfiguration;
            configureCountZoneCountGroupResponse retVal = ((AeosWebServiceType)(this)).configureCountZoneCountGroup(inValue);
            return retVal.CountZoneCountGroupConfigurationResult;
        }

        /// <summary>
        /// Asynchronous forwarding for the count zone configuration; the task comes straight from
        /// the channel.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<configureCountZoneCountGroupResponse> AeosWebServiceType.configureCountZoneCountGroupAsync(configureCountZoneCountGroup request) {
            return base.Channel.configureCountZoneCountGroupAsync(request);
        }

        /// <summary>
        /// Returns the raw response task, so the configuration result must be read from
        /// CountZoneCountGroupConfigurationResult after awaiting.
        /// </summary>
        public System.Threading.Tasks.Task<configureCountZoneCountGroupResponse> configureCountZoneCountGroupAsync(CountZoneCountGroupConfigurationInfo CountZoneCountGroupConfiguration) {
            configureCountZoneCountGroup inValue = new configureCountZoneCountGroup();
            inValue.CountZoneCountGroupConfiguration = CountZoneCountGroupConfiguration;
            return ((AeosWebServiceType)(this)).configureCountZoneCountGroupAsync(inValue);
        }

        /// <summary>
        /// Forwarding member for the entrance group search, reached by both public overloads
        /// through the interface cast.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        findEntranceGroupResponse AeosWebServiceType.findEntranceGroup(findEntranceGroup request) {
            return base.Channel.findEntranceGroup(request);
        }

        /// <summary>
        /// Searches take a criteria object and return an array. The array is the EntranceGroupList
        /// field of the response, so whatever that field holds after deserialization, including
        /// null, is handed back as it is with no substitution.
        /// </summary>
        public EntranceGroupInfo[] findEntranceGroup(EntranceGroupSearchInfo EntranceGroupSearchInfo) {
            findEntranceGroup inValue = new findEntranceGroup();
            inValue.EntranceGroupSearchInfo = EntranceGroupSearchInfo;
            findEntranceGroupResponse retVal = ((AeosWebServiceType)(this)).findEntranceGroup(inValue);
            return retVal.EntranceGroupList;
        }

        /// <summary>
        /// Asynchronous entrance group search passed through to the channel.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<findEntranceGroupResponse> AeosWebServiceType.findEntranceGroupAsync(findEntranceGroup request) {
            return base.Channel.findEntranceGroupAsync(request);
        }

        /// <summary>
        /// Builds the same findEntranceGroup request as the synchronous form but returns the full
        /// response task, so EntranceGroupList is read only after awaiting.
        /// </summary>
        public System.Threading.Tasks.Task<findEntranceGroupResponse> findEntranceGroupAsync(EntranceGroupSearchInfo EntranceGroupSearchInfo) {
            findEntranceGroup inValue = new findEntranceGroup();
            inValue.EntranceGroupSearchInfo = EntranceGroupSearchInfo;
            return ((AeosWebServiceType)(this)).findEntranceGroupAsync(inValue);
        }

        /// <summary>
        /// Explicit template search member; it only relays the request and the response between
        /// caller and channel.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        findTemplateResponse AeosWebServiceType.findTemplate(findTemplate request) {
            return base.Channel.findTemplate(request);
        }

        /// <summary>
        /// Passes the TemplateSearchInfo criteria through unmodified and returns TemplateList from
        /// the response.
        /// </summary>
        public TemplateInfo[] findTemplate(TemplateSearchInfo TemplateSearchInfo) {
            findTemplate inValue = new findTemplate();
            inValue.TemplateSearchInfo = TemplateSearchInfo;
            findTemplateResponse retVal = ((AeosWebServiceType)(this)).findTemplate(inValue);
            return retVal.TemplateList;
        }

        /// <summary>
        /// Asynchronous template search relayed to the channel.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<findTemplateResponse> AeosWebServiceType.findTemplateAsync(findTemplate request) {
            return base.Channel.findTemplateAsync(request);
        }

        /// <summary>
        /// Returns the findTemplateResponse task; callers read TemplateList from the awaited value.
        /// </summary>
        public System.Threading.Tasks.Task<findTemplateResponse> findTemplateAsync(TemplateSearchInfo TemplateSearchInfo) {
            findTemplate inValue = new findTemplate();
            inValue.TemplateSearchInfo = TemplateSearchInfo;
            return ((AeosWebServiceType)(this)).findTemplateAsync(inValue);
        }

        /// <summary>
        /// Explicit member that relays a carrier attribute change to the channel.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        changeCarrierAttributeResponse AeosWebServiceType.changeCarrierAttribute(changeCarrierAttribute request) {
            return base.Channel.changeCarrierAttribute(request);
        }

        /// <summary>
        /// The input is a CarrierStateChange while the result is a CarrierStateInfo taken from
        /// CarrierStateResult. The caller therefore gets the state object from the response rather
        /// than an echo of the change it sent.
        /// </summary>
        public CarrierStateInfo changeCarrierAttribute(CarrierStateChange CarrierStateChange) {
            changeCarrierAttribute inValue = new changeCarrierAttribute();
            inValue.CarrierStateChange = CarrierStateChange;
            changeCarrierAttributeResponse retVal = ((AeosWebServiceType)(this)).changeCarrierAttribute(inValue);
            return retVal.CarrierStateResult;
        }

        /// <summary>
        /// Asynchronous carrier attribute change relayed to the channel.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<changeCarrierAttributeResponse> AeosWebServiceType.changeCarrierAttributeAsync(changeCarrierAttribute request) {
            return base.Channel.changeCarrierAttributeAsync(request);
        }

        /// <summary>
        /// Returns the whole changeCarrierAttributeResponse task; CarrierStateResult is read by the
        /// caller after awaiting.
        /// </summary>
        public System.Threading.Tasks.Task<changeCarrierAttributeResponse> changeCarrierAttributeAsync(CarrierStateChange CarrierStateChange) {
            changeCarrierAttribute inValue = new changeCarrierAttribute();
            inValue.CarrierStateChange = CarrierStateChange;
            return ((AeosWebServiceType)(this)).changeCarrierAttributeAsync(inValue);
        }

        /// <summary>
        /// Explicit member relaying a contractor change to the channel.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        changeContractorResponse AeosWebServiceType.changeContractor(changeContractor request) {
            return base.Channel.changeContractor(request);
        }

        /// <summary>
        /// Round trip of a ContractorInfo. The changed record goes out in ContractorChange, and the
        /// method returns the ContractorResult the response carries.
        /// </summary>
        public ContractorInfo changeContractor(ContractorInfo ContractorChange) {
            changeContractor inValue = new changeContractor();
            inValue.ContractorChange = ContractorChange;
            changeContractorResponse retVal = ((AeosWebServiceType)(this)).changeContractor(inValue);
            return retVal.ContractorResult;
        }

        /// <summary>
        /// Asynchronous contractor change, returned as the channel's task.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<changeContractorResponse> AeosWebServiceType.changeContractorAsync(changeContractor request) {
            return base.Channel.changeContractorAsync(request);
        }

        /// <summary>
        /// Wraps the ContractorInfo exactly as the synchronous overload does but returns the task
        /// of the whole response.
        /// </summary>
        public System.Threading.Tasks.Task<changeContractorResponse> changeContractorAsync(ContractorInfo ContractorChange) {
            changeContractor inValue = new changeContractor();
            inValue.ContractorChange = ContractorChange;
            return ((AeosWebServiceType)(this)).changeContractorAsync(inValue);
        }

        /// <summary>
        /// Explicit member relaying visit removal to the channel.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        removeVisitResponse AeosWebServiceType.removeVisit(removeVisit request) {
            return base.Channel.removeVisit(request);
        }

        /// <summary>
        /// Removal calls take only a numeric id, which is copied into VisitId of a new removeVisit
        /// request. The return type is object, holding whatever the response has in RemoveResult,
        /// so callers get no typed confirmation.
        /// </summary>
        public object removeVisit(long VisitId) {
            removeVisit inValue = new removeVisit();
            inValue.VisitId = VisitId;
            removeVisitResponse retVal = ((AeosWebServiceType)(this)).removeVisit(inValue);
            return retVal.RemoveResult;
        }

        /// <summary>
        /// Asynchronous visit removal relayed to the channel.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<removeVisitResponse> AeosWebServiceType.removeVisitAsync(removeVisit request) {
            return base.Channel.removeVisitAsync(request);
        }

        /// <summary>
        /// Same id wrapping as the synchronous form. Awaiting yields removeVisitResponse, whose
        /// RemoveResult the caller reads itself.
        /// </summary>
        public System.Threading.Tasks.Task<removeVisitResponse> removeVisitAsync(long VisitId) {
            removeVisit inValue = new removeVisit();
            inValue.VisitId = VisitId;
            return ((AeosWebServiceType)(this)).removeVisitAsync(inValue);
        }

        /// <summary>
        /// Explicit member for the count group search.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        findCountGroupResponse AeosWebServiceType.findCountGroup(findCountGroup request) {
            return base.Channel.findCountGroup(request);
        }

        /// <summary>
        /// Returns CountGroupList from the response for the given CountGroupSearchInfo criteria.
        /// </summary>
        public CountGroupInfo[] findCountGroup(CountGroupSearchInfo CountGroupSearchInfo) {
            findCountGroup inValue = new findCountGroup();
            inValue.CountGroupSearchInfo = CountGroupSearchInfo;
            findCountGroupResponse retVal = ((AeosWebServiceType)(this)).findCountGroup(inValue);
            return retVal.CountGroupList;
        }

        /// <summary>
        /// Asynchronous count group search relayed to the channel.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<findCountGroupResponse> AeosWebServiceType.findCountGroupAsync(findCountGroup request) {
            return base.Channel.findCountGroupAsync(request);
        }

        /// <summary>
        /// Returns the findCountGroupResponse task; CountGroupList is read after awaiting.
        /// </summary>
        public System.Threading.Tasks.Task<findCountGroupResponse> findCountGroupAsync(CountGroupSearchInfo CountGroupSearchInfo) {
            findCountGroup inValue = new findCountGroup();
            inValue.CountGroupSearchInfo = CountGroupSearchInfo;
            return ((AeosWebServiceType)(this)).findCountGroupAsync(inValue);
        }

        /// <summary>
        /// Explicit member relaying the addition of a security level template.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        addSecurityLevelTemplateResponse AeosWebServiceType.addSecurityLevelTemplate(addSecurityLevelTemplate request) {
            return base.Channel.addSecurityLevelTemplate(request);
        }

        /// <summary>
        /// Sends the template in SecurityLevelTemplateAdd and returns the SecurityLevelTemplateInfo
        /// from SecurityLevelTemplateResult, a separate object from the argument.
        /// </summary>
        public SecurityLevelTemplateInfo addSecurityLevelTemplate(SecurityLevelTemplateInfo SecurityLevelTemplateAdd) {
            addSecurityLevelTemplate inValue = new addSecurityLevelTemplate();
            inValue.SecurityLevelTemplateAdd = SecurityLevelTemplateAdd;
            addSecurityLevelTemplateResponse retVal = ((AeosWebServiceType)(this)).addSecurityLevelTemplate(inValue);
            return retVal.SecurityLevelTemplateResult;
        }

        /// <summary>
        /// Asynchronous security level template addition, relayed unchanged.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<addSecurityLevelTemplateResponse> AeosWebServiceType.addSecurityLevelTemplateAsync(addSecurityLevelTemplate request) {
            return base.Channel.addSecurityLevelTemplateAsync(request);
        }

        /// <summary>
        /// Returns the whole addSecurityLevelTemplateResponse task rather than the unwrapped
        /// template.
        /// </summary>
        public System.Threading.Tasks.Task<addSecurityLevelTemplateResponse> addSecurityLevelTemplateAsync(SecurityLevelTemplateInfo SecurityLevelTemplateAdd) {
            addSecurityLevelTemplate inValue = new addSecurityLevelTemplate();
            inValue.SecurityLevelTemplateAdd = SecurityLevelTemplateAdd;
            return ((AeosWebServiceType)(this)).addSecurityLevelTemplateAsync(inValue);
        }

        /// <summary>
        /// Explicit member relaying car removal to the channel.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        removeCarResponse AeosWebServiceType.removeCar(removeCar request) {
            return base.Channel.removeCar(request);
        }

        /// <summary>
        /// Copies the long CarId into a removeCar request and returns the untyped RemoveResult, the
        /// same shape as the other id-based removals.
        /// </summary>
        public object removeCar(long CarId) {
            removeCar inValue = new removeCar();
            inValue.CarId = CarId;
            removeCarResponse retVal = ((AeosWebServiceType)(this)).removeCar(inValue);
            return retVal.RemoveResult;
        }

        /// <summary>
        /// Asynchronous car removal relayed to the channel.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<removeCarResponse> AeosWebServiceType.removeCarAsync(removeCar request) {
            return base.Channel.removeCarAsync(request);
        }

        /// <summary>
        /// Returns the removeCarResponse task; RemoveResult is read after awaiting.
        /// </summary>
        public System.Threading.Tasks.Task<removeCarResponse> removeCarAsync(long CarId) {
            removeCar inValue = new removeCar();
            inValue.CarId = CarId;
            return ((AeosWebServiceType)(this)).removeCarAsync(inValue);
        }

        /// <summary>
        /// Explicit member relaying a vendor change.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        changeVendorResponse AeosWebServiceType.changeVendor(changeVendor request) {
            return base.Channel.changeVendor(request);
        }

        /// <summary>
        /// The VendorInfo goes out in VendorChange, and the method returns VendorResult from the
        /// response.
        /// </summary>
        public VendorInfo changeVendor(VendorInfo VendorChange) {
            changeVendor inValue = new changeVendor();
            inValue.VendorChange = VendorChange;
            changeVendorResponse retVal = ((AeosWebServiceType)(this)).changeVendor(inValue);
            return retVal.VendorResult;
        }

        /// <summary>
        /// Asynchronous vendor change relayed to the channel.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<changeVendorResponse> AeosWebServiceType.changeVendorAsync(changeVendor request) {
            return base.Channel.changeVendorAsync(request);
        }

        /// <summary>
        /// Returns the changeVendorResponse task instead of the unwrapped VendorInfo.
        /// </summary>
        public System.Threading.Tasks.Task<changeVendorResponse> changeVendorAsync(VendorInfo VendorChange) {
            changeVendor inValue = new changeVendor();
            inValue.VendorChange = VendorChange;
            return ((AeosWebServiceType)(this)).changeVendorAsync(inValue);
        }

        /// <summary>
        /// Explicit member for the visitor search.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        findVisitorResponse AeosWebServiceType.findVisitor(findVisitor request) {
            return base.Channel.findVisitor(request);
        }

        /// <summary>
        /// The element type of the result, VisitorInfoComplete, differs from the VisitorSearchInfo
        /// criteria type. The array is read from VisitorList.
        /// </summary>
        public VisitorInfoComplete[] findVisitor(VisitorSearchInfo VisitorSearchInfo) {
            findVisitor inValue = new findVisitor();
            inValue.VisitorSearchInfo = VisitorSearchInfo;
            findVisitorResponse retVal = ((AeosWebServiceType)(this)).findVisitor(inValue);
            return retVal.VisitorList;
        }

        /// <summary>
        /// Asynchronous visitor search relayed to the channel.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<findVisitorResponse> AeosWebServiceType.findVisitorAsync(findVisitor request) {
            return base.Channel.findVisitorAsync(request);
        }

        /// <summary>
        /// Returns the findVisitorResponse task; VisitorList is read after awaiting.
        /// </summary>
        public System.Threading.Tasks.Task<findVisitorResponse> findVisitorAsync(VisitorSearchInfo VisitorSearchInfo) {
            findVisitor inValue = new findVisitor();
            inValue.VisitorSearchInfo = VisitorSearchInfo;
            return ((AeosWebServiceType)(this)).findVisitorAsync(inValue);
        }

        /// <summary>
        /// Explicit member relaying a department change.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        changeDepartmentResponse AeosWebServiceType.changeDepartment(changeDepartment request) {
            return base.Channel.changeDepartment(request);
        }

        /// <summary>
        /// Round trip of a DepartmentInfo, returning DepartmentResult from the response.
        /// </summary>
        public DepartmentInfo changeDepartment(DepartmentInfo DepartmentChange) {
            changeDepartment inValue = new changeDepartment();
            inValue.DepartmentChange = DepartmentChange;
            changeDepartmentResponse retVal = ((AeosWebServiceType)(this)).changeDepartment(inValue);
            return retVal.DepartmentResult;
        }

        /// <summary>
        /// Asynchronous department change relayed to the channel.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<changeDepartmentResponse> AeosWebServiceType.changeDepartmentAsync(changeDepartment request) {
            return base.Channel.changeDepartmentAsync(request);
        }

        /// <summary>
        /// Returns the whole changeDepartmentResponse task.
        /// </summary>
        public System.Threading.Tasks.Task<changeDepartmentResponse> changeDepartmentAsync(DepartmentInfo DepartmentChange) {
            changeDepartment inValue = new changeDepartment();
            inValue.DepartmentChange = DepartmentChange;
            return ((AeosWebServiceType)(this)).changeDepartmentAsync(inValue);
        }

        /// <summary>
        /// Explicit member for looking up carrier states.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        findCarrierStatesResponse AeosWebServiceType.findCarrierStates(findCarrierStates request) {
            return base.Channel.findCarrierStates(request);
        }

        /// <summary>
        /// Takes a single carrier id in CarrierIdStates and returns a single CarrierStateInfo from
        /// CarrierStateResult, not an array. It is the same result type that changeCarrierAttribute
        /// returns.
        /// </summary>
        public CarrierStateInfo findCarrierStates(long CarrierIdStates) {
            findCarrierStates inValue = new findCarrierStates();
            inValue.CarrierIdStates = CarrierIdStates;
            findCarrierStatesResponse retVal = ((AeosWebServiceType)(this)).findCarrierStates(inValue);
            return retVal.CarrierStateResult;
        }

        /// <summary>
        /// Asynchronous carrier state lookup relayed to the channel.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<findCarrierStatesResponse> AeosWebServiceType.findCarrierStatesAsync(findCarrierStates request) {
            return base.Channel.findCarrierStatesAsync(request);
        }

        /// <summary>
        /// Returns the findCarrierStatesResponse task; CarrierStateResult is read after awaiting.
        /// </summary>
        public System.Threading.Tasks.Task<findCarrierStatesResponse> findCarrierStatesAsync(long CarrierIdStates) {
            findCarrierStates inValue = new findCarrierStates();
            inValue.CarrierIdStates = CarrierIdStates;
            return ((AeosWebServiceType)(this)).findCarrierStatesAsync(inValue);
        }

        /// <summary>
        /// Explicit member for the day time schedule search.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        findDayTimeScheduleResponse AeosWebServiceType.findDayTimeSchedule(findDayTimeSchedule request) {
            return base.Channel.findDayTimeSchedule(request);
        }

        /// <summary>
        /// The criteria object here is a DayTimeScheduleInfo, the same type as the elements of the
        /// returned array, which is taken from DayTimeScheduleList.
        /// </summary>
        public DayTimeScheduleInfo[] findDayTimeSchedule(DayTimeScheduleInfo DayTimeScheduleSearchInfo) {
            findDayTimeSchedule inValue = new findDayTimeSchedule();
            inValue.DayTimeScheduleSearchInfo = DayTimeScheduleSearchInfo;
            findDayTimeScheduleResponse retVal = ((AeosWebServiceType)(this)).findDayTimeSchedule(inValue);
            return retVal.DayTimeScheduleList;
        }

        /// <summary>
        /// Asynchronous schedule search relayed to the channel.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<findDayTimeScheduleResponse> AeosWebServiceType.findDayTimeScheduleAsync(findDayTimeSchedule request) {
            return base.Channel.findDayTimeScheduleAsync(request);
        }

        /// <summary>
        /// Returns the findDayTimeScheduleResponse task; DayTimeScheduleList is read after
        /// awaiting.
        /// </summary>
        public System.Threading.Tasks.Task<findDayTimeScheduleResponse> findDayTimeScheduleAsync(DayTimeScheduleInfo DayTimeScheduleSearchInfo) {
            findDayTimeSchedule inValue = new findDayTimeSchedule();
            inValue.DayTimeScheduleSearchInfo = DayTimeScheduleSearchInfo;
            return ((AeosWebServiceType)(this)).findDayTimeScheduleAsync(inValue);
        }

        /// <summary>
        /// Explicit member for the department search.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        findDepartmentResponse AeosWebServiceType.findDepartment(findDepartment request) {
            return base.Channel.findDepartment(request);
        }

        /// <summary>
        /// Returns DepartmentList for the DepartmentSearchInfo criteria.
        /// </summary>
        public DepartmentInfo[] findDepartment(DepartmentSearchInfo DepartmentSearchInfo) {
            findDepartment inValue = new findDepartment();
            inValue.DepartmentSearchInfo = DepartmentSearchInfo;
            findDepartmentResponse retVal = ((AeosWebServiceType)(this)).findDepartment(inValue);
            return retVal.DepartmentList;
        }

        /// <summary>
        /// Asynchronous department search relayed to the channel.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<findDepartmentResponse> AeosWebServiceType.findDepartmentAsync(findDepartment request) {
            return base.Channel.findDepartmentAsync(request);
        }

        /// <summary>
        /// Returns the findDepartmentResponse task rather than the array.
        /// </summary>
        public System.Threading.Tasks.Task<findDepartmentResponse> findDepartmentAsync(DepartmentSearchInfo DepartmentSearchInfo) {
            findDepartment inValue = new findDepartment();
            inValue.DepartmentSearchInfo = DepartmentSearchInfo;
            return ((AeosWebServiceType)(this)).findDepartmentAsync(inValue);
        }

        /// <summary>
        /// Explicit member resolving the carrier group of a carrier.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        findCarrierGroupIdOfCarrierResponse AeosWebServiceType.findCarrierGroupIdOfCarrier(findCarrierGroupIdOfCarrier request) {
            return base.Channel.findCarrierGroupIdOfCarrier(request);
        }

        /// <summary>
        /// Takes a carrier id and returns the CarrierGroupIdResult object from the response, whose
        /// field name matches its type name.
        /// </summary>
        public CarrierGroupIdResult findCarrierGroupIdOfCarrier(long CarrierIdFindGroup) {
            findCarrierGroupIdOfCarrier inValue = new findCarrierGroupIdOfCarrier();
            inValue.CarrierIdFindGroup = CarrierIdFindGroup;
            findCarrierGroupIdOfCarrierResponse retVal = ((AeosWebServiceType)(this)).findCarrierGroupIdOfCarrier(inValue);
            return retVal.CarrierGroupIdResult;
        }

        /// <summary>
        /// Asynchronous carrier group lookup relayed to the channel.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<findCarrierGroupIdOfCarrierResponse> AeosWebServiceType.findCarrierGroupIdOfCarrierAsync(findCarrierGroupIdOfCarrier request) {
            return base.Channel.findCarrierGroupIdOfCarrierAsync(request);
        }

        /// <summary>
        /// Returns the whole findCarrierGroupIdOfCarrierResponse task.
        /// </summary>
        public System.Threading.Tasks.Task<findCarrierGroupIdOfCarrierResponse> findCarrierGroupIdOfCarrierAsync(long CarrierIdFindGroup) {
            findCarrierGroupIdOfCarrier inValue = new findCarrierGroupIdOfCarrier();
            inValue.CarrierIdFindGroup = CarrierIdFindGroup;
            return ((AeosWebServiceType)(this)).findCarrierGroupIdOfCarrierAsync(inValue);
        }

        /// <summary>
        /// Explicit member relaying the setting of a count zone group amount.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        setCountZoneCountGroupAmountResponse AeosWebServiceType.setCountZoneCountGroupAmount(setCountZoneCountGroupAmount request) {
            return base.Channel.setCountZoneCountGroupAmount(request);
        }

        /// <summary>
        /// Sends a CountZoneCountGroupAmountInfo and returns the CountZoneCountGroupAmountResult
        /// from the response, which has the same type as the input.
        /// </summary>
        public CountZoneCountGroupAmountInfo setCountZoneCountGroupAmount(CountZoneCountGroupAmountInfo CountZoneCountGroupAmount) {
            setCountZoneCountGroupAmount inValue = new setCountZoneCountGroupAmount();
            inValue.CountZoneCountGroupAmount = CountZoneCountGroupAmount;
            setCountZoneCountGroupAmountResponse retVal = ((AeosWebServiceType)(this)).setCountZoneCountGroupAmount(inValue);
            return retVal.CountZoneCountGroupAmountResult;
        }

        /// <summary>
        /// Asynchronous amount setting relayed to the channel.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<setCountZoneCountGroupAmountResponse> AeosWebServiceType.setCountZoneCountGroupAmountAsync(setCountZoneCountGroupAmount request) {
            return base.Channel.setCountZoneCountGroupAmountAsync(request);
        }

        /// <summary>
        /// Returns the setCountZoneCountGroupAmountResponse task; the amount result is read after
        /// awaiting.
        /// </summary>
        public System.Threading.Tasks.Task<setCountZoneCountGroupAmountResponse> setCountZoneCountGroupAmountAsync(CountZoneCountGroupAmountInfo CountZoneCountGroupAmount) {
            setCountZoneCountGroupAmount inValue = new setCountZoneCountGroupAmount();
            inValue.CountZoneCountGroupAmount = CountZoneCountGroupAmount;
            return ((AeosWebServiceType)(this)).setCountZoneCountGroupAmountAsync(inValue);
        }

        /// <summary>
        /// Explicit member relaying permit withdrawal.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        withdrawPermitResponse AeosWebServiceType.withdrawPermit(withdrawPermit request) {
            return base.Channel.withdrawPermit(request);
        }

        /// <summary>
        /// Unlike the id-based removals it takes a whole PermitWithdraw record, yet it returns the
        /// same untyped RemoveResult field.
        /// </summary>
        public object withdrawPermit(PermitWithdraw PermitWithdraw) {
            withdrawPermit inValue = new withdrawPermit();
            inValue.PermitWithdraw = PermitWithdraw;
            withdrawPermitResponse retVal = ((AeosWebServiceType)(this)).withdrawPermit(inValue);
            return retVal.RemoveResult;
        }

        /// <summary>
        /// Asynchronous permit withdrawal relayed to the channel.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<withdrawPermitResponse> AeosWebServiceType.withdrawPermitAsync(withdrawPermit request) {
            return base.Channel.withdrawPermitAsync(request);
        }

        /// <summary>
        /// Returns the withdrawPermitResponse task; RemoveResult is read by the caller.
        /// </summary>
        public System.Threading.Tasks.Task<withdrawPermitResponse> withdrawPermitAsync(PermitWithdraw PermitWithdraw) {
            withdrawPermit inValue = new withdrawPermit();
            inValue.PermitWithdraw = PermitWithdraw;
            return ((AeosWebServiceType)(this)).withdrawPermitAsync(inValue);
        }

        /// <summary>
        /// Explicit member for the contractor search.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        findContractorResponse AeosWebServiceType.findContractor(findContractor request) {
            return base.Channel.findContractor(request);
        }

        /// <summary>
        /// Returns ContractorList, whose elements are ContractorInfoComplete, a different type from
        /// the ContractorInfo used by changeContractor.
        /// </summary>
        public ContractorInfoComplete[] findContractor(ContractorSearchInfo ContractorSearchInfo) {
            findContractor inValue = new findContractor();
            inValue.ContractorSearchInfo = ContractorSearchInfo;
            findContractorResponse retVal = ((AeosWebServiceType)(this)).findContractor(inValue);
            return retVal.ContractorList;
        }

        /// <summary>
        /// Asynchronous contractor search relayed to the channel.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<findContractorResponse> AeosWebServiceType.findContractorAsync(findContractor request) {
            return base.Channel.findContractorAsync(request);
        }

        /// <summary>
        /// Returns the findContractorResponse task instead of the array.
        /// </summary>
        public System.Threading.Tasks.Task<findContractorResponse> findContractorAsync(ContractorSearchInfo ContractorSearchInfo) {
            findContractor inValue = new findContractor();
            inValue.ContractorSearchInfo = ContractorSearchInfo;
            return ((AeosWebServiceType)(this)).findContractorAsync(inValue);
        }

        /// <summary>
        /// Explicit member for the token search.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        findTokenResponse AeosWebServiceType.findToken(findToken request) {
            return base.Channel.findToken(request);
        }

        /// <summary>
        /// Wraps the IdentifierSearchInfo criteria and returns the array held in
        /// IdentifierAndCarrierIdList, typed by its nested element class.
        /// </summary>
        public IdentifierAndCarrierIdListIdentifierAndCarrierId[] findToken(IdentifierSearchInfo IdentifierSearchInfo) {
            findToken inValue = new findToken();
            inValue.IdentifierSearchInfo = IdentifierSearchInfo;
            findTokenResponse retVal = ((AeosWebServiceType)(this)).findToken(inValue);
            return retVal.IdentifierAndCarrierIdList;
        }

        /// <summary>
        /// Asynchronous token search relayed to the channel.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<findTokenResponse> AeosWebServiceType.findTokenAsync(findToken request) {
            return base.Channel.findTokenAsync(request);
        }

        /// <summary>
        /// Returns the findTokenResponse task; IdentifierAndCarrierIdList is read after awaiting.
        /// </summary>
        public System.Threading.Tasks.Task<findTokenResponse> findTokenAsync(IdentifierSearchInfo IdentifierSearchInfo) {
            findToken inValue = new findToken();
            inValue.IdentifierSearchInfo = IdentifierSearchInfo;
            return ((AeosWebServiceType)(this)).findTokenAsync(inValue);
        }

        /// <summary>
        /// Explicit member for the security level template search.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        findSecurityLevelTemplateResponse AeosWebServiceType.findSecurityLevelTemplate(findSecurityLevelTemplate request) {
            return base.Channel.findSecurityLevelTemplate(request);
        }

        /// <summary>
        /// Returns SecurityLevelTemplateList. Its element type is the same
        /// SecurityLevelTemplateInfo that addSecurityLevelTemplate sends and returns.
        /// </summary>
        public SecurityLevelTemplateInfo[] findSecurityLevelTemplate(SecurityLevelTemplateSearchInfo SecurityLevelTemplateSearchInfo) {
            findSecurityLevelTemplate inValue = new findSecurityLevelTemplate();
            inValue.SecurityLevelTemplateSearchInfo = SecurityLevelTemplateSearchInfo;
            findSecurityLevelTemplateResponse retVal = ((AeosWebServiceType)(this)).findSecurityLevelTemplate(inValue);
            return retVal.SecurityLevelTemplateList;
        }

        /// <summary>
        /// Asynchronous template search relayed to the channel.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<findSecurityLevelTemplateResponse> AeosWebServiceType.findSecurityLevelTemplateAsync(findSecurityLevelTemplate request) {
            return base.Channel.findSecurityLevelTemplateAsync(request);
        }

        /// <summary>
        /// Returns the findSecurityLevelTemplateResponse task rather than the array.
        /// </summary>
        public System.Threading.Tasks.Task<findSecurityLevelTemplateResponse> findSecurityLevelTemplateAsync(SecurityLevelTemplateSearchInfo SecurityLevelTemplateSearchInfo) {
            findSecurityLevelTemplate inValue = new findSecurityLevelTemplate();
            inValue.SecurityLevelTemplateSearchInfo = SecurityLevelTemplateSearchInfo;
            return ((AeosWebServiceType)(this)).findSecurityLevelTemplateAsync(inValue);
        }

        /// <summary>
        /// Explicit member relaying the addition of a visit.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        addVisitResponse AeosWebServiceType.addVisit(addVisit request) {
            return base.Channel.addVisit(request);
        }

        /// <summary>
        /// Sends the VisitInfo in VisitAdd and returns VisitResult. The VisitInfo type is shared
        /// with changeVisitAsync, so an object returned here can be edited and sent back as a
        /// change.
        /// </summary>
        public VisitInfo addVisit(VisitInfo VisitAdd) {
            addVisit inValue = new addVisit();
            inValue.VisitAdd = VisitAdd;
            addVisitResponse retVal = ((AeosWebServiceType)(this)).addVisit(inValue);
            return retVal.VisitResult;
        }

        /// <summary>
        /// Asynchronous visit addition relayed to the channel.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<addVisitResponse> AeosWebServiceType.addVisitAsync(addVisit request) {
            return base.Channel.addVisitAsync(request);
        }

        /// <summary>
        /// Returns the addVisitResponse task; VisitResult is read after awaiting.
        /// </summary>
        public System.Threading.Tasks.Task<addVisitResponse> addVisitAsync(VisitInfo VisitAdd) {
            addVisit inValue = new addVisit();
            inValue.VisitAdd = VisitAdd;
            return ((AeosWebServiceType)(this)).addVisitAsync(inValue);
        }

        /// <summary>
        /// Explicit member relaying count group removal.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        removeCountGroupResponse AeosWebServiceType.removeCountGroup(removeCountGroup request) {
            return base.Channel.removeCountGroup(request);
        }

        /// <summary>
        /// Copies the id into CountGroupId and returns the untyped RemoveResult.
        /// </summary>
        public object removeCountGroup(long CountGroupId) {
            removeCountGroup inValue = new removeCountGroup();
            inValue.CountGroupId = CountGroupId;
            removeCountGroupResponse retVal = ((AeosWebServiceType)(this)).removeCountGroup(inValue);
            return retVal.RemoveResult;
        }

        /// <summary>
        /// Asynchronous count group removal relayed to the channel.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<removeCountGroupResponse> AeosWebServiceType.removeCountGroupAsync(removeCountGroup request) {
            return base.Channel.removeCountGroupAsync(request);
        }

        /// <summary>
        /// Returns the removeCountGroupResponse task rather than the unwrapped result.
        /// </summary>
        public System.Threading.Tasks.Task<removeCountGroupResponse> removeCountGroupAsync(long CountGroupId) {
            removeCountGroup inValue = new removeCountGroup();
            inValue.CountGroupId = CountGroupId;
            return ((AeosWebServiceType)(this)).removeCountGroupAsync(inValue);
        }

        /// <summary>
        /// Explicit member relaying scenario removal.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        removeSecurityLevelScenarioResponse AeosWebServiceType.removeSecurityLevelScenario(removeSecurityLevelScenario request) {
            return base.Channel.removeSecurityLevelScenario(request);
        }

        /// <summary>
        /// Copies the long into SecurityLevelScenarioId of a new request and returns the response's
        /// RemoveResult as object.
        /// </summary>
        public object removeSecurityLevelScenario(long SecurityLevelScenarioId) {
            removeSecurityLevelScenario inValue = new removeSecurityLevelScenario();
            inValue.SecurityLevelScenarioId = SecurityLevelScenarioId;
            removeSecurityLevelScenarioResponse retVal = ((AeosWebServiceType)(this)).removeSecurityLevelScenario(inValue);
            return retVal.RemoveResult;
        }

        /// <summary>
        /// Asynchronous scenario removal. Callers reach it by casting the client to
        /// AeosWebServiceType and passing a removeSecurityLevelScenario request, and awaiting the
        /// task yields the full response.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<removeSecurityLevelScenarioResponse> AeosWebServiceType.removeSecurityLevelScenarioAsync(removeSecurityLevelScenario request) {
            return base.Channel.removeSecurityLevelScenarioAsync(request);
        }
    }
}

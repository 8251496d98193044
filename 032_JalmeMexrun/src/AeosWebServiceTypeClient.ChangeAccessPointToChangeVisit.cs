/*
 * Forwards calls from application code to a remote service through the channel that
 * System.ServiceModel.ClientBase supplies. The operations cover access points, carriers, vendors,
 * departments, areas, cars, units, entrances and visits, plus lookups such as regions, zones,
 * holidays and identifier types. Each operation has an explicit interface member that takes a
 * whole request message object and passes it unchanged to base.Channel. Most operations also get
 * public overloads that take a single value, wrap it in a fresh request object and call the
 * explicit member through a cast of this. The synchronous overloads unwrap one property of the
 * response, while the asynchronous overloads return the task of the full response object. This
 * part of the class declares no fields, so calls share only the channel state held by ClientBase.
 */
namespace JalmeMex.run {
    public partial class AeosWebServiceTypeClient : System.ServiceModel.ClientBase<AeosWebServiceType>, AeosWebServiceType {
        
        /// <summary>
        /// Explicit implementation of the contract member, reachable only through an
        /// AeosWebServiceType reference. EditorBrowsableState.Advanced keeps it out of default
        /// IntelliSense lists, so callers normally see the one-argument overload below. It passes
        /// the request object unchanged to base.Channel, the proxy that ClientBase provides for the
        /// contract, and returns whatever that proxy returns. The same shape repeats for every
        /// operation that follows.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        changeAccessPointResponse AeosWebServiceType.changeAccessPoint(changeAccessPoint request) {
            return base.Channel.changeAccessPoint(request);
        }
        
        /// <summary>
        /// Convenience overload that wraps the change data in a new request message, sends it
        /// synchronously through the explicit member, and returns only the AccessPointResult
        /// property of the response. This keeps the message wrapper types away from callers. The
        /// argument is not checked here, so a null value is simply placed in the request.
        /// </summary>
        public AccessPointInfo changeAccessPoint(AccessPointChange AccessPointChange) {
            // A new request object is built on every call, so separate calls never share request
            // state. The type and the method are both named changeAccessPoint; after new and in a
            // declaration, C# resolves the name to the type.
            changeAccessPoint inValue = new changeAccessPoint();
            inValue.AccessPointChange = AccessPointChange;
            // The cast is required because the explicit member is not visible through a
            // class-typed reference. Without it, the name would resolve only to the public
            // overloads, whose parameter is AccessPointChange rather than the changeAccessPoint
            // message. The call does not return until the channel yields a response or throws.
            changeAccessPointResponse retVal = ((AeosWebServiceType)(this)).changeAccessPoint(inValue);
            // Only this one property of the response reaches the caller through this overload.
            return retVal.AccessPointResult;
        }
        
        /// <summary>
        /// Task-based counterpart of the explicit member above. It returns the channel's task as
        /// is, without awaiting it here.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<changeAccessPointResponse> AeosWebServiceType.changeAccessPointAsync(changeAccessPoint request) {
            return base.Channel.changeAccessPointAsync(request);
        }
        
        /// <summary>
        /// Unlike the synchronous overload, this returns the task of the whole
        /// changeAccessPointResponse, so after awaiting, the caller reads AccessPointResult itself.
        /// Example: var r = await client.changeAccessPointAsync(change); var info =
        /// r.AccessPointResult; gives the same value the synchronous call would return.
        /// </summary>
        public System.Threading.Tasks.Task<changeAccessPointResponse> changeAccessPointAsync(AccessPointChange AccessPointChange) {
            changeAccessPoint inValue = new changeAccessPoint();
            inValue.AccessPointChange = AccessPointChange;
            // Same cast as in the synchronous overload, here selecting the task-returning explicit
            // member. The request property must be set before this call, because the request
            // object is what gets handed to the channel.
            return ((AeosWebServiceType)(this)).changeAccessPointAsync(inValue);
        }
        
        /// <summary>
        /// Explicit member for blocking a carrier; the whole blockCarrier request object goes to
        /// the channel unchanged.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        blockCarrierResponse AeosWebServiceType.blockCarrier(blockCarrier request) {
            return base.Channel.blockCarrier(request);
        }
        
        /// <summary>
        /// The argument fills the request property CarrierIdBlock, and the result is
        /// CarrierStateResult, a CarrierStateInfo. deactivateAutoBlockOnCarrier returns the same
        /// type, so code that handles the carrier state can serve both calls.
        /// </summary>
        public CarrierStateInfo blockCarrier(CarrierBlockData CarrierIdBlock) {
            blockCarrier inValue = new blockCarrier();
            inValue.CarrierIdBlock = CarrierIdBlock;
            // The same cast pattern as for access points; without it, blockCarrier(inValue) would
            // match only the public overload taking CarrierBlockData.
            blockCarrierResponse retVal = ((AeosWebServiceType)(this)).blockCarrier(inValue);
            return retVal.CarrierStateResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<blockCarrierResponse> AeosWebServiceType.blockCarrierAsync(blockCarrier request) {
            return base.Channel.blockCarrierAsync(request);
        }
        
        /// <summary>
        /// Returns the task of blockCarrierResponse. After awaiting, read CarrierStateResult to get
        /// the value the synchronous overload returns.
        /// </summary>
        public System.Threading.Tasks.Task<blockCarrierResponse> blockCarrierAsync(CarrierBlockData CarrierIdBlock) {
            blockCarrier inValue = new blockCarrier();
            inValue.CarrierIdBlock = CarrierIdBlock;
            return ((AeosWebServiceType)(this)).blockCarrierAsync(inValue);
        }
        
        /// <summary>
        /// Explicit member for the presence query; its request object carries a carrier id.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        findCarrierPresenceResponse AeosWebServiceType.findCarrierPresence(findCarrierPresence request) {
            return base.Channel.findCarrierPresence(request);
        }
        
        /// <summary>
        /// Takes the id as a long and returns the bool CarrierPresence from the response. Being a
        /// value type, the id cannot be null, and no range check is made here, so 0 or a negative
        /// id is sent as is. Example: findCarrierPresence(42) builds a request with CarrierId = 42
        /// and returns the CarrierPresence of the reply.
        /// </summary>
        public bool findCarrierPresence(long CarrierId) {
            findCarrierPresence inValue = new findCarrierPresence();
            inValue.CarrierId = CarrierId;
            findCarrierPresenceResponse retVal = ((AeosWebServiceType)(this)).findCarrierPresence(inValue);
            // Only CarrierPresence is returned. A caller needing anything else from the reply has
            // to use the explicit member with a findCarrierPresence request object.
            return retVal.CarrierPresence;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<findCarrierPresenceResponse> AeosWebServiceType.findCarrierPresenceAsync(findCarrierPresence request) {
            return base.Channel.findCarrierPresenceAsync(request);
        }
        
        /// <summary>
        /// Returns the task of the full findCarrierPresenceResponse; await it and read
        /// CarrierPresence to get the bool.
        /// </summary>
        public System.Threading.Tasks.Task<findCarrierPresenceResponse> findCarrierPresenceAsync(long CarrierId) {
            findCarrierPresence inValue = new findCarrierPresence();
            inValue.CarrierId = CarrierId;
            return ((AeosWebServiceType)(this)).findCarrierPresenceAsync(inValue);
        }
        
        /// <summary>
        /// Explicit member for removing a vendor by id.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        removeVendorResponse AeosWebServiceType.removeVendor(removeVendor request) {
            return base.Channel.removeVendor(request);
        }
        
        /// <summary>
        /// The result is RemoveResult returned as object, so callers get no compile-time type for
        /// it and must cast or test it themselves. The vendor id is a long passed through without
        /// checks.
        /// </summary>
        public object removeVendor(long VendorId) {
            removeVendor inValue = new removeVendor();
            inValue.VendorId = VendorId;
            removeVendorResponse retVal = ((AeosWebServiceType)(this)).removeVendor(inValue);
            return retVal.RemoveResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<removeVendorResponse> AeosWebServiceType.removeVendorAsync(removeVendor request) {
            return base.Channel.removeVendorAsync(request);
        }
        
        /// <summary>
        /// Returns the task of removeVendorResponse; after awaiting, read RemoveResult from it.
        /// </summary>
        public System.Threading.Tasks.Task<removeVendorResponse> removeVendorAsync(long VendorId) {
            removeVendor inValue = new removeVendor();
            inValue.VendorId = VendorId;
            return ((AeosWebServiceType)(this)).removeVendorAsync(inValue);
        }
        
        /// <summary>
        /// Explicit member for assigning contact persons.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        assignContactPersonsResponse AeosWebServiceType.assignContactPersons(assignContactPersons request) {
            return base.Channel.assignContactPersons(request);
        }
        
        /// <summary>
        /// The same type, ContactPersonInfo, travels both ways: the argument is sent as
        /// ContactPersonsAdd and the result is read from ContactPersonList of the response. Callers
        /// should therefore use the returned value, not their argument, for what the service sent
        /// back.
        /// </summary>
        public ContactPersonInfo assignContactPersons(ContactPersonInfo ContactPersonsAdd) {
            assignContactPersons inValue = new assignContactPersons();
            inValue.ContactPersonsAdd = ContactPersonsAdd;
            assignContactPersonsResponse retVal = ((AeosWebServiceType)(this)).assignContactPersons(inValue);
            return retVal.ContactPersonList;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<assignContactPersonsResponse> AeosWebServiceType.assignContactPersonsAsync(assignContactPersons request) {
            return base.Channel.assignContactPersonsAsync(request);
        }
        
        /// <summary>
        /// Returns the task of assignContactPersonsResponse; ContactPersonList is read from it
        /// after awaiting.
        /// </summary>
        public System.Threading.Tasks.Task<assignContactPersonsResponse> assignContactPersonsAsync(ContactPersonInfo ContactPersonsAdd) {
            assignContactPersons inValue = new assignContactPersons();
            inValue.ContactPersonsAdd = ContactPersonsAdd;
            return ((AeosWebServiceType)(this)).assignContactPersonsAsync(inValue);
        }
        
        /// <summary>
        /// Explicit member for changing an area.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        changeAreaResponse AeosWebServiceType.changeArea(changeArea request) {
            return base.Channel.changeArea(request);
        }
        
        /// <summary>
        /// AreaInfo is both argument and result. The argument goes out as AreaChange and the
        /// returned object comes from AreaResult, so the reply is a separate reference from the one
        /// passed in.
        /// </summary>
        public AreaInfo changeArea(AreaInfo AreaChange) {
            changeArea inValue = new changeArea();
            inValue.AreaChange = AreaChange;
            changeAreaResponse retVal = ((AeosWebServiceType)(this)).changeArea(inValue);
            return retVal.AreaResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<changeAreaResponse> AeosWebServiceType.changeAreaAsync(changeArea request) {
            return base.Channel.changeAreaAsync(request);
        }
        
        /// <summary>
        /// Returns the task of changeAreaResponse; await it and read AreaResult for the changed
        /// area.
        /// </summary>
        public System.Threading.Tasks.Task<changeAreaResponse> changeAreaAsync(AreaInfo AreaChange) {
            changeArea inValue = new changeArea();
            inValue.AreaChange = AreaChange;
            return ((AeosWebServiceType)(this)).changeAreaAsync(inValue);
        }
        
        /// <summary>
        /// Explicit member for changing a car; the request object is forwarded to the channel as
        /// is.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        changeCarResponse AeosWebServiceType.changeCar(changeCar request) {
            return base.Channel.changeCar(request);
        }
        
        /// <summary>
        /// CarInfo is sent as CarChange and the value read from CarResult is returned. Nothing in
        /// this method inspects or validates either object.
        /// </summary>
        public CarInfo changeCar(CarInfo CarChange) {
            changeCar inValue = new changeCar();
            inValue.CarChange = CarChange;
            changeCarResponse retVal = ((AeosWebServiceType)(this)).changeCar(inValue);
            return retVal.CarResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<changeCarResponse> AeosWebServiceType.changeCarAsync(changeCar request) {
            return base.Channel.changeCarAsync(request);
        }
        
        /// <summary>
        /// Returns the task of changeCarResponse; CarResult is read by the caller after awaiting.
        /// </summary>
        public System.Threading.Tasks.Task<changeCarResponse> changeCarAsync(CarInfo CarChange) {
            changeCar inValue = new changeCar();
            inValue.CarChange = CarChange;
            return ((AeosWebServiceType)(this)).changeCarAsync(inValue);
        }
        
        /// <summary>
        /// Explicit member for changing a unit.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        changeUnitResponse AeosWebServiceType.changeUnit(changeUnit request) {
            return base.Channel.changeUnit(request);
        }
        
        /// <summary>
        /// UnitInfo goes out as UnitChange and the returned UnitInfo comes from the response's
        /// UnitResult.
        /// </summary>
        public UnitInfo changeUnit(UnitInfo UnitChange) {
            changeUnit inValue = new changeUnit();
            inValue.UnitChange = UnitChange;
            changeUnitResponse retVal = ((AeosWebServiceType)(this)).changeUnit(inValue);
            return retVal.UnitResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<changeUnitResponse> AeosWebServiceType.changeUnitAsync(changeUnit request) {
            return base.Channel.changeUnitAsync(request);
        }
        
        /// <summary>
        /// Returns the task of changeUnitResponse; the caller reads UnitResult after awaiting.
        /// </summary>
        public System.Threading.Tasks.Task<changeUnitResponse> changeUnitAsync(UnitInfo UnitChange) {
            changeUnit inValue = new changeUnit();
            inValue.UnitChange = UnitChange;
            return ((AeosWebServiceType)(this)).changeUnitAsync(inValue);
        }
        
        /// <summary>
        /// Explicit member for changing an entrance group.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        changeEntranceGroupResponse AeosWebServiceType.changeEntranceGroup(changeEntranceGroup request) {
            return base.Channel.changeEntranceGroup(request);
        }
        
        /// <summary>
        /// Sends EntranceGroupInfo as EntranceGroupChange and returns the EntranceGroupResult of
        /// the response.
        /// </summary>
        public EntranceGroupInfo changeEntranceGroup(EntranceGroupInfo EntranceGroupChange) {
            changeEntranceGroup inValue = new changeEntranceGroup();
            inValue.EntranceGroupChange = EntranceGroupChange;
            changeEntranceGroupResponse retVal = ((AeosWebServiceType)(this)).changeEntranceGroup(inValue);
            return retVal.EntranceGroupResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<changeEntranceGroupResponse> AeosWebServiceType.changeEntranceGroupAsync(changeEntranceGroup request) {
            return base.Channel.changeEntranceGroupAsync(request);
        }
        
        /// <summary>
        /// Returns the task of changeEntranceGroupResponse; EntranceGroupResult is read after
        /// awaiting.
        /// </summary>
        public System.Threading.Tasks.Task<changeEntranceGroupResponse> changeEntranceGroupAsync(EntranceGroupInfo EntranceGroupChange) {
            changeEntranceGroup inValue = new changeEntranceGroup();
            inValue.EntranceGroupChange = EntranceGroupChange;
            return ((AeosWebServiceType)(this)).changeEntranceGroupAsync(inValue);
        }
        
        /// <summary>
        /// Explicit member for adding a carrier image.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        addCarrierImageResponse AeosWebServiceType.addCarrierImage(addCarrierImage request) {
            return base.Channel.addCarrierImage(request);
        }
        
        /// <summary>
        /// The argument type CarrierImageAdd differs from the result type CarrierImageInfo: the
        /// request carries the data to add, and the reply's CarrierImagesResult is what this method
        /// hands back.
        /// </summary>
        public CarrierImageInfo addCarrierImage(CarrierImageAdd CarrierImageAdd) {
            addCarrierImage inValue = new addCarrierImage();
            inValue.CarrierImageAdd = CarrierImageAdd;
            addCarrierImageResponse retVal = ((AeosWebServiceType)(this)).addCarrierImage(inValue);
            return retVal.CarrierImagesResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<addCarrierImageResponse> AeosWebServiceType.addCarrierImageAsync(addCarrierImage request) {
            return base.Channel.addCarrierImageAsync(request);
        }
        
        /// <summary>
        /// Returns the task of addCarrierImageResponse; await it and read CarrierImagesResult.
        /// </summary>
        public System.Threading.Tasks.Task<addCarrierImageResponse> addCarrierImageAsync(CarrierImageAdd CarrierImageAdd) {
            addCarrierImage inValue = new addCarrierImage();
            inValue.CarrierImageAdd = CarrierImageAdd;
            return ((AeosWebServiceType)(this)).addCarrierImageAsync(inValue);
        }
        
        /// <summary>
        /// Explicit member for the region search.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        findRegionResponse AeosWebServiceType.findRegion(findRegion request) {
            return base.Channel.findRegion(request);
        }
        
        /// <summary>
        /// The RegionInfo argument serves as the search input and is sent as RegionSearchInfo;
        /// matches come back as the RegionList array. This overload returns that array without
        /// checking it, so callers should handle both null and empty before indexing.
        /// </summary>
        public RegionInfo[] findRegion(RegionInfo RegionSearchInfo) {
            findRegion inValue = new findRegion();
            inValue.RegionSearchInfo = RegionSearchInfo;
            findRegionResponse retVal = ((AeosWebServiceType)(this)).findRegion(inValue);
            return retVal.RegionList;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<findRegionResponse> AeosWebServiceType.findRegionAsync(findRegion request) {
            return base.Channel.findRegionAsync(request);
        }
        
        /// <summary>
        /// Returns the task of findRegionResponse; RegionList is read from it after awaiting.
        /// </summary>
        public System.Threading.Tasks.Task<findRegionResponse> findRegionAsync(RegionInfo RegionSearchInfo) {
            findRegion inValue = new findRegion();
            inValue.RegionSearchInfo = RegionSearchInfo;
            return ((AeosWebServiceType)(this)).findRegionAsync(inValue);
        }
        
        /// <summary>
        /// Explicit member for the entrance zone search.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        findEntranceZoneResponse AeosWebServiceType.findEntranceZone(findEntranceZone request) {
            return base.Channel.findEntranceZone(request);
        }
        
        /// <summary>
        /// The search criteria are sent as EntranceZoneSearchInfo and the EntranceZoneList array is
        /// returned unchanged, with no null or length check here.
        /// </summary>
        public EntranceZoneInfo[] findEntranceZone(EntranceZoneSearchInfo EntranceZoneSearchInfo) {
            findEntranceZone inValue = new findEntranceZone();
            inValue.EntranceZoneSearchInfo = EntranceZoneSearchInfo;
            findEntranceZoneResponse retVal = ((AeosWebServiceType)(this)).findEntranceZone(inValue);
            return retVal.EntranceZoneList;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<findEntranceZoneResponse> AeosWebServiceType.findEntranceZoneAsync(findEntranceZone request) {
            return base.Channel.findEntranceZoneAsync(request);
        }
        
        /// <summary>
        /// Returns the task of findEntranceZoneResponse; the caller reads EntranceZoneList after
        /// awaiting.
        /// </summary>
        public System.Threading.Tasks.Task<findEntranceZoneResponse> findEntranceZoneAsync(EntranceZoneSearchInfo EntranceZoneSearchInfo) {
            findEntranceZone inValue = new findEntranceZone();
            inValue.EntranceZoneSearchInfo = EntranceZoneSearchInfo;
            return ((AeosWebServiceType)(this)).findEntranceZoneAsync(inValue);
        }
        
        /// <summary>
        /// Explicit member for the holiday search.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        findHolidayResponse AeosWebServiceType.findHoliday(findHoliday request) {
            return base.Channel.findHoliday(request);
        }
        
        /// <summary>
        /// Sends HolidaySearchInfo and returns the HolidayList array from the response as it
        /// arrives.
        /// </summary>
        public HolidayInfo[] findHoliday(HolidaySearchInfo HolidaySearchInfo) {
            findHoliday inValue = new findHoliday();
            inValue.HolidaySearchInfo = HolidaySearchInfo;
            findHolidayResponse retVal = ((AeosWebServiceType)(this)).findHoliday(inValue);
            return retVal.HolidayList;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<findHolidayResponse> AeosWebServiceType.findHolidayAsync(findHoliday request) {
            return base.Channel.findHolidayAsync(request);
        }
        
        /// <summary>
        /// Returns the task of findHolidayResponse; HolidayList is read after awaiting.
        /// </summary>
        public System.Threading.Tasks.Task<findHolidayResponse> findHolidayAsync(HolidaySearchInfo HolidaySearchInfo) {
            findHoliday inValue = new findHoliday();
            inValue.HolidaySearchInfo = HolidaySearchInfo;
            return ((AeosWebServiceType)(this)).findHolidayAsync(inValue);
        }
        
        /// <summary>
        /// Explicit member for adding a carrier group.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        addCarrierGroupResponse AeosWebServiceType.addCarrierGroup(addCarrierGroup request) {
            return base.Channel.addCarrierGroup(request);
        }
        
        /// <summary>
        /// CarrierGroupInfo is sent as CarrierGroupAdd and the CarrierGroupResult of the response
        /// is returned; the caller's argument is not updated by this method.
        /// </summary>
        public CarrierGroupInfo addCarrierGroup(CarrierGroupInfo CarrierGroupAdd) {
            addCarrierGroup inValue = new addCarrierGroup();
            inValue.CarrierGroupAdd = CarrierGroupAdd;
            addCarrierGroupResponse retVal = ((AeosWebServiceType)(this)).addCarrierGroup(inValue);
            return retVal.CarrierGroupResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<addCarrierGroupResponse> AeosWebServiceType.addCarrierGroupAsync(addCarrierGroup request) {
            return base.Channel.addCarrierGroupAsync(request);
        }
        
        /// <summary>
        /// Returns the task of addCarrierGroupResponse; await it and read CarrierGroupResult.
        /// </summary>
        public System.Threading.Tasks.Task<addCarrierGroupResponse> addCarrierGroupAsync(CarrierGroupInfo CarrierGroupAdd) {
            addCarrierGroup inValue = new addCarrierGroup();
            inValue.CarrierGroupAdd = CarrierGroupAdd;
            return ((AeosWebServiceType)(this)).addCarrierGroupAsync(inValue);
        }
        
        /// <summary>
        /// Explicit member for removing a department by id.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        removeDepartmentResponse AeosWebServiceType.removeDepartment(removeDepartment request) {
            return base.Channel.removeDepartment(request);
        }
        
        /// <summary>
        /// Same shape as removeVendor: a long id goes out as DepartmentId and RemoveResult comes
        /// back typed as object.
        /// </summary>
        public object removeDepartment(long DepartmentId) {
            removeDepartment inValue = new removeDepartment();
            inValue.DepartmentId = DepartmentId;
            removeDepartmentResponse retVal = ((AeosWebServiceType)(this)).removeDepartment(inValue);
            return retVal.RemoveResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<removeDepartmentResponse> AeosWebServiceType.removeDepartmentAsync(removeDepartment request) {
            return base.Channel.removeDepartmentAsync(request);
        }
        
        /// <summary>
        /// Returns the task of removeDepartmentResponse; RemoveResult is read after awaiting.
        /// </summary>
        public System.Threading.Tasks.Task<removeDepartmentResponse> removeDepartmentAsync(long DepartmentId) {
            removeDepartment inValue = new removeDepartment();
            inValue.DepartmentId = DepartmentId;
            return ((AeosWebServiceType)(this)).removeDepartmentAsync(inValue);
        }
        
        /// <summary>
        /// Explicit member for the deactivateAutoBlockOnCarrier operation.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        deactivateAutoBlockOnCarrierResponse AeosWebServiceType.deactivateAutoBlockOnCarrier(deactivateAutoBlockOnCarrier request) {
            return base.Channel.deactivateAutoBlockOnCarrier(request);
        }
        
        /// <summary>
        /// The id is sent in the request property CarrierIdResetAB, a different name from the
        /// CarrierId used by findCarrierPresence. The property must match the request type, so
        /// renaming the parameter is harmless but renaming the property is not. The result is a
        /// CarrierStateInfo, as for blockCarrier.
        /// </summary>
        public CarrierStateInfo deactivateAutoBlockOnCarrier(long CarrierIdResetAB) {
            deactivateAutoBlockOnCarrier inValue = new deactivateAutoBlockOnCarrier();
            inValue.CarrierIdResetAB = CarrierIdResetAB;
            deactivateAutoBlockOnCarrierResponse retVal = ((AeosWebServiceType)(this)).deactivateAutoBlockOnCarrier(inValue);
            return retVal.CarrierStateResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<deactivateAutoBlockOnCarrierResponse> AeosWebServiceType.deactivateAutoBlockOnCarrierAsync(deactivateAutoBlockOnCarrier request) {
            return base.Channel.deactivateAutoBlockOnCarrierAsync(request);
        }
        
        /// <summary>
        /// Returns the task of deactivateAutoBlockOnCarrierResponse; CarrierStateResult is read
        /// after awaiting.
        /// </summary>
        public System.Threading.Tasks.Task<deactivateAutoBlockOnCarrierResponse> deactivateAutoBlockOnCarrierAsync(long CarrierIdResetAB) {
            deactivateAutoBlockOnCarrier inValue = new deactivateAutoBlockOnCarrier();
            inValue.CarrierIdResetAB = CarrierIdResetAB;
            return ((AeosWebServiceType)(this)).deactivateAutoBlockOnCarrierAsync(inValue);
        }
        
        /// <summary>
        /// Explicit member for assigning guides.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        assignGuidesResponse AeosWebServiceType.assignGuides(assignGuides request) {
            return base.Channel.assignGuides(request);
        }
        
        /// <summary>
        /// GuideInfo is sent as GuidesAdd and the GuideInfo read from GuidesList is returned; as
        /// with contact persons, the result type is a single GuideInfo, not an array.
        /// </summary>
        public GuideInfo assignGuides(GuideInfo GuidesAdd) {
            assignGuides inValue = new assignGuides();
            inValue.GuidesAdd = GuidesAdd;
            assignGuidesResponse retVal = ((AeosWebServiceType)(this)).assignGuides(inValue);
            return retVal.GuidesList;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<assignGuidesResponse> AeosWebServiceType.assignGuidesAsync(assignGuides request) {
            return base.Channel.assignGuidesAsync(request);
        }
        
        /// <summary>
        /// Returns the task of assignGuidesResponse; await it and read GuidesList.
        /// </summary>
        public System.Threading.Tasks.Task<assignGuidesResponse> assignGuidesAsync(GuideInfo GuidesAdd) {
            assignGuides inValue = new assignGuides();
            inValue.GuidesAdd = GuidesAdd;
            return ((AeosWebServiceType)(this)).assignGuidesAsync(inValue);
        }
        
        /// <summary>
        /// Explicit member for changing a carrier attachment.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        changeCarrierAttachmentResponse AeosWebServiceType.changeCarrierAttachment(changeCarrierAttachment request) {
            return base.Channel.changeCarrierAttachment(request);
        }
        
        /// <summary>
        /// CarrierAttachmentChange goes out under the same property name, and the result is
        /// CarrierAttachmentsResult, a CarrierAttachmentInfo. findCarrierAttachment returns the
        /// same type from the same-named property.
        /// </summary>
        public CarrierAttachmentInfo changeCarrierAttachment(CarrierAttachmentChange CarrierAttachmentChange) {
            changeCarrierAttachment inValue = new changeCarrierAttachment();
            inValue.CarrierAttachmentChange = CarrierAttachmentChange;
            changeCarrierAttachmentResponse retVal = ((AeosWebServiceType)(this)).changeCarrierAttachment(inValue);
            return retVal.CarrierAttachmentsResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<changeCarrierAttachmentResponse> AeosWebServiceType.changeCarrierAttachmentAsync(changeCarrierAttachment request) {
            return base.Channel.changeCarrierAttachmentAsync(request);
        }
        
        /// <summary>
        /// Returns the task of changeCarrierAttachmentResponse; CarrierAttachmentsResult is read
        /// after awaiting.
        /// </summary>
        public System.Threading.Tasks.Task<changeCarrierAttachmentResponse> changeCarrierAttachmentAsync(CarrierAttachmentChange CarrierAttachmentChange) {
            changeCarrierAttachment inValue = new changeCarrierAttachment();
            inValue.CarrierAttachmentChange = CarrierAttachmentChange;
            return ((AeosWebServiceType)(this)).changeCarrierAttachmentAsync(inValue);
        }
        
        /// <summary>
        /// Explicit member for looking up a carrier attachment by id.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        findCarrierAttachmentResponse AeosWebServiceType.findCarrierAttachment(findCarrierAttachment request) {
            return base.Channel.findCarrierAttachment(request);
        }
        
        /// <summary>
        /// The carrier id goes out as CarrierIdAttachment, and a single CarrierAttachmentInfo comes
        /// back rather than an array, unlike the other find operations here.
        /// </summary>
        public CarrierAttachmentInfo findCarrierAttachment(long CarrierIdAttachment) {
            findCarrierAttachment inValue = new findCarrierAttachment();
            inValue.CarrierIdAttachment = CarrierIdAttachment;
            findCarrierAttachmentResponse retVal = ((AeosWebServiceType)(this)).findCarrierAttachment(inValue);
            return retVal.CarrierAttachmentsResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<findCarrierAttachmentResponse> AeosWebServiceType.findCarrierAttachmentAsync(findCarrierAttachment request) {
            return base.Channel.findCarrierAttachmentAsync(request);
        }
        
        /// <summary>
        /// Returns the task of findCarrierAttachmentResponse; the caller reads
        /// CarrierAttachmentsResult after awaiting.
        /// </summary>
        public System.Threading.Tasks.Task<findCarrierAttachmentResponse> findCarrierAttachmentAsync(long CarrierIdAttachment) {
            findCarrierAttachment inValue = new findCarrierAttachment();
            inValue.CarrierIdAttachment = CarrierIdAttachment;
            return ((AeosWebServiceType)(this)).findCarrierAttachmentAsync(inValue);
        }
        
        /// <summary>
        /// Explicit member for the count zone search.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        findCountZoneResponse AeosWebServiceType.findCountZone(findCountZone request) {
            return base.Channel.findCountZone(request);
        }
        
        /// <summary>
        /// Sends CountZoneSearchInfo and returns the CountZoneList array unchanged, without checks
        /// for null or empty.
        /// </summary>
        public CountZoneInfo[] findCountZone(CountZoneSearchInfo CountZoneSearchInfo) {
            findCountZone inValue = new findCountZone();
            inValue.CountZoneSearchInfo = CountZoneSearchInfo;
            findCountZoneResponse retVal = ((AeosWebServiceType)(this)).findCountZone(inValue);
            return retVal.CountZoneList;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<findCountZoneResponse> AeosWebServiceType.findCountZoneAsync(findCountZone request) {
            return base.Channel.findCountZoneAsync(request);
        }
        
        /// <summary>
        /// Returns the task of findCountZoneResponse; CountZoneList is read after awaiting.
        /// </summary>
        public System.Threading.Tasks.Task<findCountZoneResponse> findCountZoneAsync(CountZoneSearchInfo CountZoneSearchInfo) {
            findCountZone inValue = new findCountZone();
            inValue.CountZoneSearchInfo = CountZoneSearchInfo;
            return ((AeosWebServiceType)(this)).findCountZoneAsync(inValue);
        }
        
        /// <summary>
        /// Explicit member for adding a carrier to count groups.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        addCarrierCountGroupResponse AeosWebServiceType.addCarrierCountGroup(addCarrierCountGroup request) {
            return base.Channel.addCarrierCountGroup(request);
        }
        
        /// <summary>
        /// The argument type and the request property share the name CarrierIdAddCountGroup, and
        /// the result is a long[] from CarrierCountGroupResult. The array is returned as received,
        /// so its length and contents are whatever the reply holds.
        /// </summary>
        public long[] addCarrierCountGroup(CarrierIdAddCountGroup CarrierIdAddCountGroup) {
            addCarrierCountGroup inValue = new addCarrierCountGroup();
            inValue.CarrierIdAddCountGroup = CarrierIdAddCountGroup;
            addCarrierCountGroupResponse retVal = ((AeosWebServiceType)(this)).addCarrierCountGroup(inValue);
            return retVal.CarrierCountGroupResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<addCarrierCountGroupResponse> AeosWebServiceType.addCarrierCountGroupAsync(addCarrierCountGroup request) {
            return base.Channel.addCarrierCountGroupAsync(request);
        }
        
        /// <summary>
        /// Returns the task of addCarrierCountGroupResponse; await it and read
        /// CarrierCountGroupResult for the long[].
        /// </summary>
        public System.Threading.Tasks.Task<addCarrierCountGroupResponse> addCarrierCountGroupAsync(CarrierIdAddCountGroup CarrierIdAddCountGroup) {
            addCarrierCountGroup inValue = new addCarrierCountGroup();
            inValue.CarrierIdAddCountGroup = CarrierIdAddCountGroup;
            return ((AeosWebServiceType)(this)).addCarrierCountGroupAsync(inValue);
        }
        
        /// <summary>
        /// Explicit member for the unconfirmed access point search.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        findUnconfirmedAccessPointResponse AeosWebServiceType.findUnconfirmedAccessPoint(findUnconfirmedAccessPoint request) {
            return base.Channel.findUnconfirmedAccessPoint(request);
        }
        
        /// <summary>
        /// Sends UnconfirmedAccessPointSearchInfo and returns the UnconfirmedAccessPointList array
        /// exactly as the response carries it.
        /// </summary>
        public UnconfirmedAccessPointInfo[] findUnconfirmedAccessPoint(UnconfirmedAccessPointSearchInfo UnconfirmedAccessPointSearchInfo) {
            findUnconfirmedAccessPoint inValue = new findUnconfirmedAccessPoint();
            inValue.UnconfirmedAccessPointSearchInfo = UnconfirmedAccessPointSearchInfo;
            findUnconfirmedAccessPointResponse retVal = ((AeosWebServiceType)(this)).findUnconfirmedAccessPoint(inValue);
            return retVal.UnconfirmedAccessPointList;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<findUnconfirmedAccessPointResponse> AeosWebServiceType.findUnconfirmedAccessPointAsync(findUnconfirmedAccessPoint request) {
            return base.Channel.findUnconfirmedAccessPointAsync(request);
        }
        
        /// <summary>
        /// Returns the task of findUnconfirmedAccessPointResponse; UnconfirmedAccessPointList is
        /// read after awaiting.
        /// </summary>
        public System.Threading.Tasks.Task<findUnconfirmedAccessPointResponse> findUnconfirmedAccessPointAsync(UnconfirmedAccessPointSearchInfo UnconfirmedAccessPointSearchInfo) {
            findUnconfirmedAccessPoint inValue = new findUnconfirmedAccessPoint();
            inValue.UnconfirmedAccessPointSearchInfo = UnconfirmedAccessPointSearchInfo;
            return ((AeosWebServiceType)(this)).findUnconfirmedAccessPointAsync(inValue);
        }
        
        /// <summary>
        /// Explicit member for the identifier type search.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        findIdentifierTypeResponse AeosWebServiceType.findIdentifierType(findIdentifierType request) {
            return base.Channel.findIdentifierType(request);
        }
        
        /// <summary>
        /// An IdentifierTypeInfo serves as the search input (sent as IdentifierTypeSearchInfo), and
        /// an array of the same type is returned from IdentifierTypeList.
        /// </summary>
        public IdentifierTypeInfo[] findIdentifierType(IdentifierTypeInfo IdentifierTypeSearchInfo) {
            findIdentifierType inValue = new findIdentifierType();
            inValue.IdentifierTypeSearchInfo = IdentifierTypeSearchInfo;
            findIdentifierTypeResponse retVal = ((AeosWebServiceType)(this)).findIdentifierType(inValue);
            return retVal.IdentifierTypeList;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<findIdentifierTypeResponse> AeosWebServiceType.findIdentifierTypeAsync(findIdentifierType request) {
            return base.Channel.findIdentifierTypeAsync(request);
        }
        
        /// <summary>
        /// Returns the task of findIdentifierTypeResponse; the caller reads IdentifierTypeList
        /// after awaiting.
        /// </summary>
        public System.Threading.Tasks.Task<findIdentifierTypeResponse> findIdentifierTypeAsync(IdentifierTypeInfo IdentifierTypeSearchInfo) {
            findIdentifierType inValue = new findIdentifierType();
            inValue.IdentifierTypeSearchInfo = IdentifierTypeSearchInfo;
            return ((AeosWebServiceType)(this)).findIdentifierTypeAsync(inValue);
        }
        
        /// <summary>
        /// Explicit member for the assignToken operation.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        assignTokenResponse AeosWebServiceType.assignToken(assignToken request) {
            return base.Channel.assignToken(request);
        }
        
        /// <summary>
        /// The argument type CarrierIdentifierData is sent in the request property IdentifierAdd,
        /// and the IdentifierInfo from IdentifierResult is returned. The property names follow the
        /// message types, not the method name.
        /// </summary>
        public IdentifierInfo assignToken(CarrierIdentifierData IdentifierAdd) {
            assignToken inValue = new assignToken();
            inValue.IdentifierAdd = IdentifierAdd;
            assignTokenResponse retVal = ((AeosWebServiceType)(this)).assignToken(inValue);
            return retVal.IdentifierResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<assignTokenResponse> AeosWebServiceType.assignTokenAsync(assignToken request) {
            return base.Channel.assignTokenAsync(request);
        }
        
        /// <summary>
        /// Returns the task of assignTokenResponse; IdentifierResult is read after awaiting.
        /// </summary>
        public System.Threading.Tasks.Task<assignTokenResponse> assignTokenAsync(CarrierIdentifierData IdentifierAdd) {
            assignToken inValue = new assignToken();
            inValue.IdentifierAdd = IdentifierAdd;
            return ((AeosWebServiceType)(this)).assignTokenAsync(inValue);
        }
        
        /// <summary>
        /// Explicit member for changing an entrance.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        changeEntranceResponse AeosWebServiceType.changeEntrance(changeEntrance request) {
            return base.Channel.changeEntrance(request);
        }
        
        /// <summary>
        /// EntranceInfo is sent as EntranceChange and the response's EntranceResult is returned as
        /// a separate reference.
        /// </summary>
        public EntranceInfo changeEntrance(EntranceInfo EntranceChange) {
            changeEntrance inValue = new changeEntrance();
            inValue.EntranceChange = EntranceChange;
            changeEntranceResponse retVal = ((AeosWebServiceType)(this)).changeEntrance(inValue);
            return retVal.EntranceResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<changeEntranceResponse> AeosWebServiceType.changeEntranceAsync(changeEntrance request) {
            return base.Channel.changeEntranceAsync(request);
        }
        
        /// <summary>
        /// Returns the task of changeEntranceResponse; await it and read EntranceResult.
        /// </summary>
        public System.Threading.Tasks.Task<changeEntranceResponse> changeEntranceAsync(EntranceInfo EntranceChange) {
            changeEntrance inValue = new changeEntrance();
            inValue.EntranceChange = EntranceChange;
            return ((AeosWebServiceType)(this)).changeEntranceAsync(inValue);
        }
        
        /// <summary>
        /// Explicit member for changing a visit.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        changeVisitResponse AeosWebServiceType.changeVisit(changeVisit request) {
            return base.Channel.changeVisit(request);
        }
        
        /// <summary>
        /// VisitInfo goes out as VisitChange and the VisitResult of the response is returned,
        /// following the same wrap, cast and unwrap steps as every other synchronous overload.
        /// </summary>
        public VisitInfo changeVisit(VisitInfo VisitChange) {
            changeVisit inValue = new changeVisit();
            inValue.VisitChange = VisitChange;
            changeVisitResponse retVal = ((AeosWebServiceType)(this)).changeVisit(inValue);
            return retVal.VisitResult;
        }
        
        /// <summary>
        /// Task-based explicit member for changeVisit. A caller holding the concrete client reaches
        /// it with a cast and a hand-built request, for example await
        /// ((AeosWebServiceType)client).changeVisitAsync(new changeVisit { VisitChange = v }), then
        /// reads VisitResult from the awaited response.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<changeVisitResponse> AeosWebServiceType.changeVisitAsync(changeVisit request) {
            return base.Channel.changeVisitAsync(request);
        }
    }
}

namespace JalmeMex.run {
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Windows.Forms;
    using System.Xml.Serialization;
    using System.Threading.Tasks;
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class AeosWebServiceTypeClient : System.ServiceModel.ClientBase<AeosWebServiceType>, AeosWebServiceType
    {
        
        public AeosWebServiceTypeClient()
        {
        }
        
        public AeosWebServiceTypeClient(string endpointConfigurationName) : 
                base(endpointConfigurationName)
        {
        }
        
        public AeosWebServiceTypeClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress)
        {
        }
        
        public AeosWebServiceTypeClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress)
        {
        }
        
        public AeosWebServiceTypeClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress)
        {
        }

        //-----------------------------------
        // display metohd in underlaying response container CountGroupResult
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        addCountGroupResponse AeosWebServiceType.addCountGroup(addCountGroup request)
        {
            return base.Channel.addCountGroup(request);
        }
        
        public CountGroupInfo addCountGroup(CountGroupInfo CountGroupAdd)
        {
            addCountGroup inValue = new addCountGroup();
            inValue.CountGroupAdd = CountGroupAdd;
            addCountGroupResponse retVal = ((AeosWebServiceType)(this)).addCountGroup(inValue);
            return retVal.CountGroupResult;
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<addCountGroupResponse> AeosWebServiceType.addCountGroupAsync(addCountGroup request)
        {
            return base.Channel.addCountGroupAsync(request);
        }
        
        public System.Threading.Tasks.Task<addCountGroupResponse> addCountGroupAsync(CountGroupInfo CountGroupAdd)
        {
            addCountGroup inValue = new addCountGroup();
            inValue.CountGroupAdd = CountGroupAdd;
            return ((AeosWebServiceType)(this)).addCountGroupAsync(inValue);
        }
        
        //-----------------------------------
        // display metohd in underlaying response container CarrierStateResult
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        deactivateAPBOnCarrierResponse AeosWebServiceType.deactivateAPBOnCarrier(deactivateAPBOnCarrier request)
        {
            return base.Channel.deactivateAPBOnCarrier(request);
        }
        
        public CarrierStateInfo deactivateAPBOnCarrier(long CarrierIdResetAPB)
        {
            deactivateAPBOnCarrier inValue = new deactivateAPBOnCarrier();
            inValue.CarrierIdResetAPB = CarrierIdResetAPB;
            deactivateAPBOnCarrierResponse retVal = ((AeosWebServiceType)(this)).deactivateAPBOnCarrier(inValue);
            return retVal.CarrierStateResult;
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<deactivateAPBOnCarrierResponse> AeosWebServiceType.deactivateAPBOnCarrierAsync(deactivateAPBOnCarrier request)
        {
            return base.Channel.deactivateAPBOnCarrierAsync(request);
        }
        
        public System.Threading.Tasks.Task<deactivateAPBOnCarrierResponse> deactivateAPBOnCarrierAsync(long CarrierIdResetAPB)
        {
            deactivateAPBOnCarrier inValue = new deactivateAPBOnCarrier();
            inValue.CarrierIdResetAPB = CarrierIdResetAPB;
            return ((AeosWebServiceType)(this)).deactivateAPBOnCarrierAsync(inValue);
        }
        
        //-----------------------------------
        // display metohd in underlaying response container CarrierAttachmentsResult
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        addCarrierAttachmentResponse AeosWebServiceType.addCarrierAttachment(addCarrierAttachment request)
        {
            return base.Channel.addCarrierAttachment(request);
        }
        
        public CarrierAttachmentInfo addCarrierAttachment(CarrierAttachmentAdd CarrierAttachmentAdd)
        {
            addCarrierAttachment inValue = new addCarrierAttachment();
            inValue.CarrierAttachmentAdd = CarrierAttachmentAdd;
            addCarrierAttachmentResponse retVal = ((AeosWebServiceType)(this)).addCarrierAttachment(inValue);
            return retVal.CarrierAttachmentsResult;
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<addCarrierAttachmentResponse> AeosWebServiceType.addCarrierAttachmentAsync(addCarrierAttachment request)
        {
            return base.Channel.addCarrierAttachmentAsync(request);
        }
        
        public System.Threading.Tasks.Task<addCarrierAttachmentResponse> addCarrierAttachmentAsync(CarrierAttachmentAdd CarrierAttachmentAdd)
        {
            addCarrierAttachment inValue = new addCarrierAttachment();
            inValue.CarrierAttachmentAdd = CarrierAttachmentAdd;
            return ((AeosWebServiceType)(this)).addCarrierAttachmentAsync(inValue);
        }
        
        //-----------------------------------
        // display metohd in underlaying response container VendorResult
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        addVendorResponse AeosWebServiceType.addVendor(addVendor request)
        {
            return base.Channel.addVendor(request);
        }
        
        public VendorInfo addVendor(VendorInfo VendorAdd)
        {
            addVendor inValue = new addVendor();
            inValue.VendorAdd = VendorAdd;
            addVendorResponse retVal = ((AeosWebServiceType)(this)).addVendor(inValue);
            return retVal.VendorResult;
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<addVendorResponse> AeosWebServiceType.addVendorAsync(addVendor request)
        {
            return base.Channel.addVendorAsync(request);
        }
        
        public System.Threading.Tasks.Task<addVendorResponse> addVendorAsync(VendorInfo VendorAdd)
        {
            addVendor inValue = new addVendor();
            inValue.VendorAdd = VendorAdd;
            return ((AeosWebServiceType)(this)).addVendorAsync(inValue);
        }
        
        //-----------------------------------
        // display metohd in underlaying response container CarrierStateResult
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        unblockCarrierResponse AeosWebServiceType.unblockCarrier(unblockCarrier request)
        {
            return base.Channel.unblockCarrier(request);
        }
        
        public CarrierStateInfo unblockCarrier(long CarrierIdUnBlock)
        {
            unblockCarrier inValue = new unblockCarrier();
            inValue.CarrierIdUnBlock = CarrierIdUnBlock;
            unblockCarrierResponse retVal = ((AeosWebServiceType)(this)).unblockCarrier(inValue);
            return retVal.CarrierStateResult;
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<unblockCarrierResponse> AeosWebServiceType.unblockCarrierAsync(unblockCarrier request)
        {
            return base.Channel.unblockCarrierAsync(request);
        }
        
        public System.Threading.Tasks.Task<unblockCarrierResponse> unblockCarrierAsync(long CarrierIdUnBlock)
        {
            unblockCarrier inValue = new unblockCarrier();
            inValue.CarrierIdUnBlock = CarrierIdUnBlock;
            return ((AeosWebServiceType)(this)).unblockCarrierAsync(inValue);
        }
        
        //-----------------------------------
        // display metohd in underlaying response container DepartmentResult
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        addDepartmentResponse AeosWebServiceType.addDepartment(addDepartment request)
        {
            return base.Channel.addDepartment(request);
        }
        
        public DepartmentInfo addDepartment(DepartmentInfo DepartmentAdd)
        {
            addDepartment inValue = new addDepartment();
            inValue.DepartmentAdd = DepartmentAdd;
            addDepartmentResponse retVal = ((AeosWebServiceType)(this)).addDepartment(inValue);
            return retVal.DepartmentResult;
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<addDepartmentResponse> AeosWebServiceType.addDepartmentAsync(addDepartment request)
        {
            return base.Channel.addDepartmentAsync(request);
        }
        
        public System.Threading.Tasks.Task<addDepartmentResponse> addDepartmentAsync(DepartmentInfo DepartmentAdd)
        {
            addDepartment inValue = new addDepartment();
            inValue.DepartmentAdd = DepartmentAdd;
            return ((AeosWebServiceType)(this)).addDepartmentAsync(inValue);
        }
        
        //-----------------------------------
        // display metohd in underlaying response container TemplateResult
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        addTemplateResponse AeosWebServiceType.addTemplate(addTemplate request)
        {
            return base.Channel.addTemplate(request);
        }
        
        public TemplateInfo addTemplate(TemplateInfo TemplateAdd)
        {
            addTemplate inValue = new addTemplate();
            inValue.TemplateAdd = TemplateAdd;
            addTemplateResponse retVal = ((AeosWebServiceType)(this)).addTemplate(inValue);
            return retVal.TemplateResult;
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<addTemplateResponse> AeosWebServiceType.addTemplateAsync(addTemplate request)
        {
            return base.Channel.addTemplateAsync(request);
        }
        
        public System.Threading.Tasks.Task<addTemplateResponse> addTemplateAsync(TemplateInfo TemplateAdd)
        {
            addTemplate inValue = new addTemplate();
            inValue.TemplateAdd = TemplateAdd;
            return ((AeosWebServiceType)(this)).addTemplateAsync(inValue);
        }
        
        //-----------------------------------
        // display metohd in underlaying response container BlockReasonList
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        findBlockReasonResponse AeosWebServiceType.findBlockReason(findBlockReason request)
        {
            return base.Channel.findBlockReason(request);
        }
        
        public BlockReasonInfo[] findBlockReason(BlockReasonSearch BlockReasonSearch)
        {
            findBlockReason inValue = new findBlockReason();
            inValue.BlockReasonSearch = BlockReasonSearch;
            findBlockReasonResponse retVal = ((AeosWebServiceType)(this)).findBlockReason(inValue);
            return retVal.BlockReasonList;
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<findBlockReasonResponse> AeosWebServiceType.findBlockReasonAsync(findBlockReason request)
        {
            return base.Channel.findBlockReasonAsync(request);
        }
        
        public System.Threading.Tasks.Task<findBlockReasonResponse> findBlockReasonAsync(BlockReasonSearch BlockReasonSearch)
        {
            findBlockReason inValue = new findBlockReason();
            inValue.BlockReasonSearch = BlockReasonSearch;
            return ((AeosWebServiceType)(this)).findBlockReasonAsync(inValue);
        }
        
        //-----------------------------------
        // display metohd in underlaying response container RemoveResult
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        releaseBlockedTokenResponse AeosWebServiceType.releaseBlockedToken(releaseBlockedToken request)
        {
            return base.Channel.releaseBlockedToken(request);
        }
        
        public object releaseBlockedToken(IdentifierData IdentifierRelease)
        {
            releaseBlockedToken inValue = new releaseBlockedToken();
            inValue.IdentifierRelease = IdentifierRelease;
            releaseBlockedTokenResponse retVal = ((AeosWebServiceType)(this)).releaseBlockedToken(inValue);
            return retVal.RemoveResult;
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<releaseBlockedTokenResponse> AeosWebServiceType.releaseBlockedTokenAsync(releaseBlockedToken request)
        {
            return base.Channel.releaseBlockedTokenAsync(request);
        }
        
        public System.Threading.Tasks.Task<releaseBlockedTokenResponse> releaseBlockedTokenAsync(IdentifierData IdentifierRelease)
        {
            releaseBlockedToken inValue = new releaseBlockedToken();
            inValue.IdentifierRelease = IdentifierRelease;
            return ((AeosWebServiceType)(this)).releaseBlockedTokenAsync(inValue);
        }
        
        //------------------------
        // display metohd in underlaying response container PersonIdList
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        findPersonIdResponse AeosWebServiceType.findPersonId(findPersonId request)
        {
            return base.Channel.findPersonId(request);
        }
        
        public PersonIdInfo[] findPersonId(PersonIdSearchInfo PersonIdSearchInfo)
        {
            findPersonId inValue = new findPersonId();
            inValue.PersonIdSearchInfo = PersonIdSearchInfo;
            findPersonIdResponse retVal = ((AeosWebServiceType)(this)).findPersonId(inValue);
            return retVal.PersonIdList;
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<findPersonIdResponse> AeosWebServiceType.findPersonIdAsync(findPersonId request)
        {
            return base.Channel.findPersonIdAsync(request);
        }
        
        public System.Threading.Tasks.Task<findPersonIdResponse> findPersonIdAsync(PersonIdSearchInfo PersonIdSearchInfo)
        {
            findPersonId inValue = new findPersonId();
            inValue.PersonIdSearchInfo = PersonIdSearchInfo;
            return ((AeosWebServiceType)(this)).findPersonIdAsync(inValue);
        }
        
        //-----------------------------------
        // display metohd in underlaying response container RemoveResult
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        activateSecurityLevelScenarioResponse AeosWebServiceType.activateSecurityLevelScenario(activateSecurityLevelScenario request)
        {
            return base.Channel.activateSecurityLevelScenario(request);
        }
        
        public object activateSecurityLevelScenario(long[] SecurityLevelActivateScenarioIdList)
        {
            activateSecurityLevelScenario inValue = new activateSecurityLevelScenario();
            inValue.SecurityLevelActivateScenarioIdList = SecurityLevelActivateScenarioIdList;
            activateSecurityLevelScenarioResponse retVal = ((AeosWebServiceType)(this)).activateSecurityLevelScenario(inValue);
            return retVal.RemoveResult;
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<activateSecurityLevelScenarioResponse> AeosWebServiceType.activateSecurityLevelScenarioAsync(activateSecurityLevelScenario request)
        {
            return base.Channel.activateSecurityLevelScenarioAsync(request);
        }
        
        public System.Threading.Tasks.Task<activateSecurityLevelScenarioResponse> activateSecurityLevelScenarioAsync(long[] SecurityLevelActivateScenarioIdList)
        {
            activateSecurityLevelScenario inValue = new activateSecurityLevelScenario();
            inValue.SecurityLevelActivateScenarioIdList = SecurityLevelActivateScenarioIdList;
            return ((AeosWebServiceType)(this)).activateSecurityLevelScenarioAsync(inValue);
        }
        
        //-----------------------------------
        // display metohd in underlaying response container RemoveResult
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        removeRegionResponse AeosWebServiceType.removeRegion(removeRegion request)
        {
            return base.Channel.removeRegion(request);
        }
        
        public object removeRegion(long RegionId)
        {
            removeRegion inValue = new removeRegion();
            inValue.RegionId = RegionId;
            removeRegionResponse retVal = ((AeosWebServiceType)(this)).removeRegion(inValue);
            return retVal.RemoveResult;
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<removeRegionResponse> AeosWebServiceType.removeRegionAsync(removeRegion request)
        {
            return base.Channel.removeRegionAsync(request);
        }
        
        public System.Threading.Tasks.Task<removeRegionResponse> removeRegionAsync(long RegionId)
        {
            removeRegion inValue = new removeRegion();
            inValue.RegionId = RegionId;
            return ((AeosWebServiceType)(this)).removeRegionAsync(inValue);
        }
        
        //-----------------------------------
        // display metohd in underlaying response container CarrierStateResult
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        activateAutoBlockOnCarrierResponse AeosWebServiceType.activateAutoBlockOnCarrier(activateAutoBlockOnCarrier request)
        {
            return base.Channel.activateAutoBlockOnCarrier(request);
        }
        
        public CarrierStateInfo activateAutoBlockOnCarrier(long CarrierIdSetAB)
        {
            activateAutoBlockOnCarrier inValue = new activateAutoBlockOnCarrier();
            inValue.CarrierIdSetAB = CarrierIdSetAB;
            activateAutoBlockOnCarrierResponse retVal = ((AeosWebServiceType)(this)).activateAutoBlockOnCarrier(inValue);
            return retVal.CarrierStateResult;
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<activateAutoBlockOnCarrierResponse> AeosWebServiceType.activateAutoBlockOnCarrierAsync(activateAutoBlockOnCarrier request)
        {
            return base.Channel.activateAutoBlockOnCarrierAsync(request);
        }
        
        public System.Threading.Tasks.Task<activateAutoBlockOnCarrierResponse> activateAutoBlockOnCarrierAsync(long CarrierIdSetAB)
        {
            activateAutoBlockOnCarrier inValue = new activateAutoBlockOnCarrier();
            inValue.CarrierIdSetAB = CarrierIdSetAB;
            return ((AeosWebServiceType)(this)).activateAutoBlockOnCarrierAsync(inValue);
        }
        
        //-----------------------------------
        // display metohd in underlaying response container VisitList
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        findVisitResponse AeosWebServiceType.findVisit(findVisit request)
        {
            return base.Channel.findVisit(request);
        }
        
        public VisitInfo[] findVisit(VisitSearchInfo VisitSearchInfo)
        {
            findVisit inValue = new findVisit();
            inValue.VisitSearchInfo = VisitSearchInfo;
            findVisitResponse retVal = ((AeosWebServiceType)(this)).findVisit(inValue);
            return retVal.VisitList;
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<findVisitResponse> AeosWebServiceType.findVisitAsync(findVisit request)
        {
            return base.Channel.findVisitAsync(request);
        }
        
        public System.Threading.Tasks.Task<findVisitResponse> findVisitAsync(VisitSearchInfo VisitSearchInfo)
        {
            findVisit inValue = new findVisit();
            inValue.VisitSearchInfo = VisitSearchInfo;
            return ((AeosWebServiceType)(this)).findVisitAsync(inValue);
        }
        
        //-----------------------------------
        // display metohd in underlaying response container RemoveResult
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        removeSecurityLevelTypeResponse AeosWebServiceType.removeSecurityLevelType(removeSecurityLevelType request)
        {
            return base.Channel.removeSecurityLevelType(request);
        }
        
        public object removeSecurityLevelType(long SecurityLevelTypeId)
        {
            removeSecurityLevelType inValue = new removeSecurityLevelType();
            inValue.SecurityLevelTypeId = SecurityLevelTypeId;
            removeSecurityLevelTypeResponse retVal = ((AeosWebServiceType)(this)).removeSecurityLevelType(inValue);
            return retVal.RemoveResult;
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<removeSecurityLevelTypeResponse> AeosWebServiceType.removeSecurityLevelTypeAsync(removeSecurityLevelType request)
        {
            return base.Channel.removeSecurityLevelTypeAsync(request);
        }
        
        public System.Threading.Tasks.Task<removeSecurityLevelTypeResponse> removeSecurityLevelTypeAsync(long SecurityLevelTypeId)
        {
            removeSecurityLevelType inValue = new removeSecurityLevelType();
            inValue.SecurityLevelTypeId = SecurityLevelTypeId;
            return ((AeosWebServiceType)(this)).removeSecurityLevelTypeAsync(inValue);
        }
        
        //-----------------------------------
        // display metohd in underlaying response container CarrierInfo
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        findCarrierByTokenResponse AeosWebServiceType.findCarrierByToken(findCarrierByToken request)
        {
            return base.Channel.findCarrierByToken(request);
        }
        
        public CarrierInfo findCarrierByToken(AssignedIdentifierSearchInfo AssignedIdentifierSearch)
        {
            findCarrierByToken inValue = new findCarrierByToken();
            inValue.AssignedIdentifierSearch = AssignedIdentifierSearch;
            findCarrierByTokenResponse retVal = ((AeosWebServiceType)(this)).findCarrierByToken(inValue);
            return retVal.CarrierInfo;
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<findCarrierByTokenResponse> AeosWebServiceType.findCarrierByTokenAsync(findCarrierByToken request)
        {
            return base.Channel.findCarrierByTokenAsync(request);
        }
        
        public System.Threading.Tasks.Task<findCarrierByTokenResponse> findCarrierByTokenAsync(AssignedIdentifierSearchInfo AssignedIdentifierSearch)
        {
            findCarrierByToken inValue = new findCarrierByToken();
            inValue.AssignedIdentifierSearch = AssignedIdentifierSearch;
            return ((AeosWebServiceType)(this)).findCarrierByTokenAsync(inValue);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        //-----------------------------------
        // display metohd in underlaying response container VisitorResult
        addVisitorResponse AeosWebServiceType.addVisitor(addVisitor request)
        {
            return base.Channel.addVisitor(request);
        }
        
        public VisitorInfo addVisitor(VisitorInfo VisitorAdd)
        {
            addVisitor inValue = new addVisitor();
            inValue.VisitorAdd = VisitorAdd;
            addVisitorResponse retVal = ((AeosWebServiceType)(this)).addVisitor(inValue);
            return retVal.VisitorResult;
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<addVisitorResponse> AeosWebServiceType.addVisitorAsync(addVisitor request)
        {
            return base.Channel.addVisitorAsync(request);
        }
        
        public System.Threading.Tasks.Task<addVisitorResponse> addVisitorAsync(VisitorInfo VisitorAdd)
        {
            addVisitor inValue = new addVisitor();
            inValue.VisitorAdd = VisitorAdd;
            return ((AeosWebServiceType)(this)).addVisitorAsync(inValue);
        }
        
        //-----------------------------------
        // display metohd in underlaying response container CarrierGroupList
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        findCarrierGroupResponse AeosWebServiceType.findCarrierGroup(findCarrierGroup request)
        {
            return base.Channel.findCarrierGroup(request);
        }
        
        public CarrierGroupInfo[] findCarrierGroup(CarrierGroupSearchInfo CarrierGroupSearchInfo)
        {
            findCarrierGroup inValue = new findCarrierGroup();
            inValue.CarrierGroupSearchInfo = CarrierGroupSearchInfo;
            findCarrierGroupResponse retVal = ((AeosWebServiceType)(this)).findCarrierGroup(inValue);
            return retVal.CarrierGroupList;
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<findCarrierGroupResponse> AeosWebServiceType.findCarrierGroupAsync(findCarrierGroup request)
        {
            return base.Channel.findCarrierGroupAsync(request);
        }
        
        public System.Threading.Tasks.Task<findCarrierGroupResponse> findCarrierGroupAsync(CarrierGroupSearchInfo CarrierGroupSearchInfo)
        {
            findCarrierGroup inValue = new findCarrierGroup();
            inValue.CarrierGroupSearchInfo = CarrierGroupSearchInfo;
            return ((AeosWebServiceType)(this)).findCarrierGroupAsync(inValue);
        }
        
        //-----------------------------------
        // display metohd in underlaying response container ApbZoneList
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        findAPBZoneResponse AeosWebServiceType.findAPBZone(findAPBZone request)
        {
            return base.Channel.findAPBZone(request);
        }
        
        public ApbZoneInfo[] findAPBZone(ApbZoneSearchInfo ApbZoneSearchInfo)
        {
            findAPBZone inValue = new findAPBZone();
            inValue.ApbZoneSearchInfo = ApbZoneSearchInfo;
            findAPBZoneResponse retVal = ((AeosWebServiceType)(this)).findAPBZone(inValue);
            return retVal.ApbZoneList;
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<findAPBZoneResponse> AeosWebServiceType.findAPBZoneAsync(findAPBZone request)
        {
            return base.Channel.findAPBZoneAsync(request);
        }
        
        public System.Threading.Tasks.Task<findAPBZoneResponse> findAPBZoneAsync(ApbZoneSearchInfo ApbZoneSearchInfo)
        {
            findAPBZone inValue = new findAPBZone();
            inValue.ApbZoneSearchInfo = ApbZoneSearchInfo;
            return ((AeosWebServiceType)(this)).findAPBZoneAsync(inValue);
        }
        
        //-----------------------------------
        // display metohd in underlaying response container PermitResult
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        addPermitResponse AeosWebServiceType.addPermit(addPermit request)
        {
            return base.Channel.addPermit(request);
        }
        
        public PermitInfo addPermit(PermitInfo PermitAdd)
        {
            addPermit inValue = new addPermit();
            inValue.PermitAdd = PermitAdd;
            addPermitResponse retVal = ((AeosWebServiceType)(this)).addPermit(inValue);
            return retVal.PermitResult;
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<addPermitResponse> AeosWebServiceType.addPermitAsync(addPermit request)
        {
            return base.Channel.addPermitAsync(request);
        }
        
        public System.Threading.Tasks.Task<addPermitResponse> addPermitAsync(PermitInfo PermitAdd)
        {
            addPermit inValue = new addPermit();
            inValue.PermitAdd = PermitAdd;
            return ((AeosWebServiceType)(this)).addPermitAsync(inValue);
        }
        
        //-----------------------------------
        // display metohd in underlaying response container HolidayResult
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        changeHolidayResponse AeosWebServiceType.changeHoliday(changeHoliday request)
        {
            return base.Channel.changeHoliday(request);
        }
        
        public HolidayInfo changeHoliday(HolidayInfo HolidayChange)
        {
            changeHoliday inValue = new changeHoliday();
            inValue.HolidayChange = HolidayChange;
            changeHolidayResponse retVal = ((AeosWebServiceType)(this)).changeHoliday(inValue);
            return retVal.HolidayResult;
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<changeHolidayResponse> AeosWebServiceType.changeHolidayAsync(changeHoliday request)
        {
            return base.Channel.changeHolidayAsync(request);
        }
        
        public System.Threading.Tasks.Task<changeHolidayResponse> changeHolidayAsync(HolidayInfo HolidayChange)
        {
            changeHoliday inValue = new changeHoliday();
            inValue.HolidayChange = HolidayChange;
            return ((AeosWebServiceType)(this)).changeHolidayAsync(inValue);
        }
        
        //-----------------------------------
        // display metohd in underlaying response container AccessPointList
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        findAccessPointResponse AeosWebServiceType.findAccessPoint(findAccessPoint request)
        {
            return base.Channel.findAccessPoint(request);
        }
        
        public AccessPointInfo[] findAccessPoint(AccessPointSearchInfo AccessPointSearchInfo)
        {
            findAccessPoint inValue = new findAccessPoint();
            inValue.AccessPointSearchInfo = AccessPointSearchInfo;
            findAccessPointResponse retVal = ((AeosWebServiceType)(this)).findAccessPoint(inValue);
            return retVal.AccessPointList;
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<findAccessPointResponse> AeosWebServiceType.findAccessPointAsync(findAccessPoint request)
        {
            return base.Channel.findAccessPointAsync(request);
        }
        
        public System.Threading.Tasks.Task<findAccessPointResponse> findAccessPointAsync(AccessPointSearchInfo AccessPointSearchInfo)
        {
            findAccessPoint inValue = new findAccessPoint();
            inValue.AccessPointSearchInfo = AccessPointSearchInfo;
            return ((AeosWebServiceType)(this)).findAccessPointAsync(inValue);
        }
        
        //-----------------------------------
        // display metohd in underlaying response container RegionResult
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        changeRegionResponse AeosWebServiceType.changeRegion(changeRegion request)
        {
            return base.Channel.changeRegion(request);
        }
        
        public RegionInfo changeRegion(RegionInfo RegionChange)
        {
            changeRegion inValue = new changeRegion();
            inValue.RegionChange = RegionChange;
            changeRegionResponse retVal = ((AeosWebServiceType)(this)).changeRegion(inValue);
            return retVal.RegionResult;
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<changeRegionResponse> AeosWebServiceType.changeRegionAsync(changeRegion request)
        {
            return base.Channel.changeRegionAsync(request);
        }
        
        public System.Threading.Tasks.Task<changeRegionResponse> changeRegionAsync(RegionInfo RegionChange)
        {
            changeRegion inValue = new changeRegion();
            inValue.RegionChange = RegionChange;
            return ((AeosWebServiceType)(this)).changeRegionAsync(inValue);
        }
        
        //-----------------------------------
        // display metohd in underlaying response container GuidesList
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        withdrawGuidesResponse AeosWebServiceType.withdrawGuides(withdrawGuides request)
        {
            return base.Channel.withdrawGuides(request);
        }
        
        public GuideInfo withdrawGuides(GuideInfo GuidesWithdrawn)
        {
            withdrawGuides inValue = new withdrawGuides();
            inValue.GuidesWithdrawn = GuidesWithdrawn;
            withdrawGuidesResponse retVal = ((AeosWebServiceType)(this)).withdrawGuides(inValue);
            return retVal.GuidesList;
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<withdrawGuidesResponse> AeosWebServiceType.withdrawGuidesAsync(withdrawGuides request)
        {
            return base.Channel.withdrawGuidesAsync(request);
        }
        
        public System.Threading.Tasks.Task<withdrawGuidesResponse> withdrawGuidesAsync(GuideInfo GuidesWithdrawn)
        {
            withdrawGuides inValue = new withdrawGuides();
            inValue.GuidesWithdrawn = GuidesWithdrawn;
            return ((AeosWebServiceType)(this)).withdrawGuidesAsync(inValue);
        }
        
        //-----------------------------------
        // display metohd in underlaying response container RemoveResult
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        removeCountryResponse AeosWebServiceType.removeCountry(removeCountry request)
        {
            return base.Channel.removeCountry(request);
        }
        
        public object removeCountry(long CountryId)
        {
            removeCountry inValue = new removeCountry();
            inValue.CountryId = CountryId;
            removeCountryResponse retVal = ((AeosWebServiceType)(this)).removeCountry(inValue);
            return retVal.RemoveResult;
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<removeCountryResponse> AeosWebServiceType.removeCountryAsync(removeCountry request)
        {
            return base.Channel.removeCountryAsync(request);
        }
        
        public System.Threading.Tasks.Task<removeCountryResponse> removeCountryAsync(long CountryId)
        {
            removeCountry inValue = new removeCountry();
            inValue.CountryId = CountryId;
            return ((AeosWebServiceType)(this)).removeCountryAsync(inValue);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        setCarrierGroupOnCarriersResponse AeosWebServiceType.setCarrierGroupOnCarriers(setCarrierGroupOnCarriers request)
        {
            return base.Channel.setCarrierGroupOnCarriers(request);
        }
    }
}

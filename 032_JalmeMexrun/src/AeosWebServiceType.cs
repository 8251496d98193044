namespace JalmeMex.run {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://www.obrovan.com/aeosws", ConfigurationName="run.AeosWebServiceType")]
    public interface AeosWebServiceType {
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        addCountGroupResponse addCountGroup(addCountGroup request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.addCountGroupResponse> addCountGroupAsync(addCountGroup request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        deactivateAPBOnCarrierResponse deactivateAPBOnCarrier(deactivateAPBOnCarrier request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.deactivateAPBOnCarrierResponse> deactivateAPBOnCarrierAsync(deactivateAPBOnCarrier request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        addCarrierAttachmentResponse addCarrierAttachment(addCarrierAttachment request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.addCarrierAttachmentResponse> addCarrierAttachmentAsync(addCarrierAttachment request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        addVendorResponse addVendor(addVendor request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.addVendorResponse> addVendorAsync(addVendor request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        unblockCarrierResponse unblockCarrier(unblockCarrier request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.unblockCarrierResponse> unblockCarrierAsync(unblockCarrier request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        addDepartmentResponse addDepartment(addDepartment request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.addDepartmentResponse> addDepartmentAsync(addDepartment request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        addTemplateResponse addTemplate(addTemplate request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.addTemplateResponse> addTemplateAsync(addTemplate request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        findBlockReasonResponse findBlockReason(findBlockReason request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.findBlockReasonResponse> findBlockReasonAsync(findBlockReason request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        releaseBlockedTokenResponse releaseBlockedToken(releaseBlockedToken request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.releaseBlockedTokenResponse> releaseBlockedTokenAsync(releaseBlockedToken request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        findPersonIdResponse findPersonId(findPersonId request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.findPersonIdResponse> findPersonIdAsync(findPersonId request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        activateSecurityLevelScenarioResponse activateSecurityLevelScenario(activateSecurityLevelScenario request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.activateSecurityLevelScenarioResponse> activateSecurityLevelScenarioAsync(activateSecurityLevelScenario request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        removeRegionResponse removeRegion(removeRegion request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.removeRegionResponse> removeRegionAsync(removeRegion request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        activateAutoBlockOnCarrierResponse activateAutoBlockOnCarrier(activateAutoBlockOnCarrier request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.activateAutoBlockOnCarrierResponse> activateAutoBlockOnCarrierAsync(activateAutoBlockOnCarrier request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        findVisitResponse findVisit(findVisit request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.findVisitResponse> findVisitAsync(findVisit request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        removeSecurityLevelTypeResponse removeSecurityLevelType(removeSecurityLevelType request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.removeSecurityLevelTypeResponse> removeSecurityLevelTypeAsync(removeSecurityLevelType request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        findCarrierByTokenResponse findCarrierByToken(findCarrierByToken request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.findCarrierByTokenResponse> findCarrierByTokenAsync(findCarrierByToken request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        addVisitorResponse addVisitor(addVisitor request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.addVisitorResponse> addVisitorAsync(addVisitor request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        findCarrierGroupResponse findCarrierGroup(findCarrierGroup request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.findCarrierGroupResponse> findCarrierGroupAsync(findCarrierGroup request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        findAPBZoneResponse findAPBZone(findAPBZone request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.findAPBZoneResponse> findAPBZoneAsync(findAPBZone request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        addPermitResponse addPermit(addPermit request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.addPermitResponse> addPermitAsync(addPermit request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        changeHolidayResponse changeHoliday(changeHoliday request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.changeHolidayResponse> changeHolidayAsync(changeHoliday request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        findAccessPointResponse findAccessPoint(findAccessPoint request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.findAccessPointResponse> findAccessPointAsync(findAccessPoint request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        changeRegionResponse changeRegion(changeRegion request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.changeRegionResponse> changeRegionAsync(changeRegion request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        withdrawGuidesResponse withdrawGuides(withdrawGuides request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.withdrawGuidesResponse> withdrawGuidesAsync(withdrawGuides request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        removeCountryResponse removeCountry(removeCountry request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.removeCountryResponse> removeCountryAsync(removeCountry request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        setCarrierGroupOnCarriersResponse setCarrierGroupOnCarriers(setCarrierGroupOnCarriers request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.setCarrierGroupOnCarriersResponse> setCarrierGroupOnCarriersAsync(setCarrierGroupOnCarriers request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        findFreeFieldCategoryResponse findFreeFieldCategory(findFreeFieldCategory request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.findFreeFieldCategoryResponse> findFreeFieldCategoryAsync(findFreeFieldCategory request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        removeTemplateResponse removeTemplate(removeTemplate request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.removeTemplateResponse> removeTemplateAsync(removeTemplate request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        findCarrierCountGroupResponse findCarrierCountGroup(findCarrierCountGroup request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.findCarrierCountGroupResponse> findCarrierCountGroupAsync(findCarrierCountGroup request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        findPersonResponse findPerson(findPerson request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.findPersonResponse> findPersonAsync(findPerson request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        findOrganizationResponse findOrganization(findOrganization request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.findOrganizationResponse> findOrganizationAsync(findOrganization request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        changeCarrierGroupResponse changeCarrierGroup(changeCarrierGroup request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.changeCarrierGroupResponse> changeCarrierGroupAsync(changeCarrierGroup request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        addDayTimeScheduleResponse addDayTimeSchedule(addDayTimeSchedule request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.addDayTimeScheduleResponse> addDayTimeScheduleAsync(addDayTimeSchedule request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        addSecurityLevelTypeResponse addSecurityLevelType(addSecurityLevelType request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.addSecurityLevelTypeResponse> addSecurityLevelTypeAsync(addSecurityLevelType request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        findUnitResponse findUnit(findUnit request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.findUnitResponse> findUnitAsync(findUnit request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        removeSecurityLevelTemplateResponse removeSecurityLevelTemplate(removeSecurityLevelTemplate request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.removeSecurityLevelTemplateResponse> removeSecurityLevelTemplateAsync(removeSecurityLevelTemplate request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        removeVisitorResponse removeVisitor(removeVisitor request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.removeVisitorResponse> removeVisitorAsync(removeVisitor request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        removeCarrierGroupResponse removeCarrierGroup(removeCarrierGroup request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.removeCarrierGroupResponse> removeCarrierGroupAsync(removeCarrierGroup request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        findEmployeeResponse findEmployee(findEmployee request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.findEmployeeResponse> findEmployeeAsync(findEmployee request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        withdrawTokenResponse withdrawToken(withdrawToken request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.withdrawTokenResponse> withdrawTokenAsync(withdrawToken request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        removeUnitResponse removeUnit(removeUnit request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.removeUnitResponse> removeUnitAsync(removeUnit request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        resetCarrierInvisibleResponse resetCarrierInvisible(resetCarrierInvisible request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.resetCarrierInvisibleResponse> resetCarrierInvisibleAsync(resetCarrierInvisible request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        findEventResponse findEvent(findEvent request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.findEventResponse> findEventAsync(findEvent request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        findCarrierProfileResponse findCarrierProfile(findCarrierProfile request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.findCarrierProfileResponse> findCarrierProfileAsync(findCarrierProfile request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        removeEmployeeResponse removeEmployee(removeEmployee request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.removeEmployeeResponse> removeEmployeeAsync(removeEmployee request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        addAreaResponse addArea(addArea request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.addAreaResponse> addAreaAsync(addArea request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        addUnitResponse addUnit(addUnit request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.addUnitResponse> addUnitAsync(addUnit request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        resetCarrierGroupOnCarriersResponse resetCarrierGroupOnCarriers(resetCarrierGroupOnCarriers request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.resetCarrierGroupOnCarriersResponse> resetCarrierGroupOnCarriersAsync(resetCarrierGroupOnCarriers request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        findCarrierImageResponse findCarrierImage(findCarrierImage request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.findCarrierImageResponse> findCarrierImageAsync(findCarrierImage request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        changeCarrierProfileResponse changeCarrierProfile(changeCarrierProfile request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.changeCarrierProfileResponse> changeCarrierProfileAsync(changeCarrierProfile request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        unblockTokenResponse unblockToken(unblockToken request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.unblockTokenResponse> unblockTokenAsync(unblockToken request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        findCarrierTokenResponse findCarrierToken(findCarrierToken request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.findCarrierTokenResponse> findCarrierTokenAsync(findCarrierToken request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        removeAreaResponse removeArea(removeArea request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.removeAreaResponse> removeAreaAsync(removeArea request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        removeCarrierCountGroupResponse removeCarrierCountGroup(removeCarrierCountGroup request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.removeCarrierCountGroupResponse> removeCarrierCountGroupAsync(removeCarrierCountGroup request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        addCarResponse addCar(addCar request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.addCarResponse> addCarAsync(addCar request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        removeCountZoneResponse removeCountZone(removeCountZone request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.removeCountZoneResponse> removeCountZoneAsync(removeCountZone request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        changeCountZoneResponse changeCountZone(changeCountZone request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.changeCountZoneResponse> changeCountZoneAsync(changeCountZone request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        findPermitResponse findPermit(findPermit request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.findPermitResponse> findPermitAsync(findPermit request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        addCarrierAuthorizationsResponse addCarrierAuthorizations(addCarrierAuthorizations request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.addCarrierAuthorizationsResponse> addCarrierAuthorizationsAsync(addCarrierAuthorizations request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        changeCountryResponse changeCountry(changeCountry request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.changeCountryResponse> changeCountryAsync(changeCountry request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        removeEntranceResponse removeEntrance(removeEntrance request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.removeEntranceResponse> removeEntranceAsync(removeEntrance request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        replaceTokenResponse replaceToken(replaceToken request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.replaceTokenResponse> replaceTokenAsync(replaceToken request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        blockTokenResponse blockToken(blockToken request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.blockTokenResponse> blockTokenAsync(blockToken request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        addSecurityLevelScenarioResponse addSecurityLevelScenario(addSecurityLevelScenario request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.addSecurityLevelScenarioResponse> addSecurityLevelScenarioAsync(addSecurityLevelScenario request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        findCarResponse findCar(findCar request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.findCarResponse> findCarAsync(findCar request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        addEmployeeResponse addEmployee(addEmployee request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.addEmployeeResponse> addEmployeeAsync(addEmployee request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        changeTemplateResponse changeTemplate(changeTemplate request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.changeTemplateResponse> changeTemplateAsync(changeTemplate request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        addOrganizationResponse addOrganization(addOrganization request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.addOrganizationResponse> addOrganizationAsync(addOrganization request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        findCarriersPresenceResponse findCarriersPresence(findCarriersPresence request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.findCarriersPresenceResponse> findCarriersPresenceAsync(findCarriersPresence request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        setCarrierSpecialResponse setCarrierSpecial(setCarrierSpecial request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.setCarrierSpecialResponse> setCarrierSpecialAsync(setCarrierSpecial request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        findCountryResponse findCountry(findCountry request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.findCountryResponse> findCountryAsync(findCountry request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        setCarrierInvisibleResponse setCarrierInvisible(setCarrierInvisible request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.setCarrierInvisibleResponse> setCarrierInvisibleAsync(setCarrierInvisible request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        findEntranceResponse findEntrance(findEntrance request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.findEntranceResponse> findEntranceAsync(findEntrance request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        withdrawContactPersonsResponse withdrawContactPersons(withdrawContactPersons request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.withdrawContactPersonsResponse> withdrawContactPersonsAsync(withdrawContactPersons request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        addEntranceResponse addEntrance(addEntrance request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.addEntranceResponse> addEntranceAsync(addEntrance request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        getVersionResponse getVersion(getVersion request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.getVersionResponse> getVersionAsync(getVersion request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        addCountryResponse addCountry(addCountry request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.addCountryResponse> addCountryAsync(addCountry request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        addTokenResponse addToken(addToken request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.addTokenResponse> addTokenAsync(addToken request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        removeHolidayResponse removeHoliday(removeHoliday request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.removeHolidayResponse> removeHolidayAsync(removeHoliday request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        changeEmployeeResponse changeEmployee(changeEmployee request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.changeEmployeeResponse> changeEmployeeAsync(changeEmployee request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        confirmAccessPointsResponse confirmAccessPoints(confirmAccessPoints request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.confirmAccessPointsResponse> confirmAccessPointsAsync(confirmAccessPoints request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        findEventTypeResponse findEventType(findEventType request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.findEventTypeResponse> findEventTypeAsync(findEventType request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        findCountZoneCountGroupAmountResponse findCountZoneCountGroupAmount(findCountZoneCountGroupAmount request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.findCountZoneCountGroupAmountResponse> findCountZoneCountGroupAmountAsync(findCountZoneCountGroupAmount request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        removeDayTimeScheduleResponse removeDayTimeSchedule(removeDayTimeSchedule request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.removeDayTimeScheduleResponse> removeDayTimeScheduleAsync(removeDayTimeSchedule request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        changePermitResponse changePermit(changePermit request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.changePermitResponse> changePermitAsync(changePermit request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        findSecurityLevelTypeResponse findSecurityLevelType(findSecurityLevelType request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.findSecurityLevelTypeResponse> findSecurityLevelTypeAsync(findSecurityLevelType request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        findAreaResponse findArea(findArea request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.findAreaResponse> findAreaAsync(findArea request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        findCountZoneCountGroupConfigurationResponse findCountZoneCountGroupConfiguration(findCountZoneCountGroupConfiguration request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.findCountZoneCountGroupConfigurationResponse> findCountZoneCountGroupConfigurationAsync(findCountZoneCountGroupConfiguration request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        findFreeFieldDefinitionResponse findFreeFieldDefinition(findFreeFieldDefinition request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.findFreeFieldDefinitionResponse> findFreeFieldDefinitionAsync(findFreeFieldDefinition request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        addContractorResponse addContractor(addContractor request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.addContractorResponse> addContractorAsync(addContractor request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        removePermitResponse removePermit(removePermit request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.removePermitResponse> removePermitAsync(removePermit request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        resetCarrierSpecialResponse resetCarrierSpecial(resetCarrierSpecial request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.resetCarrierSpecialResponse> resetCarrierSpecialAsync(resetCarrierSpecial request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        findSecurityLevelScenarioResponse findSecurityLevelScenario(findSecurityLevelScenario request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.findSecurityLevelScenarioResponse> findSecurityLevelScenarioAsync(findSecurityLevelScenario request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        findCarrierVerificationResponse findCarrierVerification(findCarrierVerification request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.findCarrierVerificationResponse> findCarrierVerificationAsync(findCarrierVerification request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        changeSecurityLevelTypeResponse changeSecurityLevelType(changeSecurityLevelType request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.changeSecurityLevelTypeResponse> changeSecurityLevelTypeAsync(changeSecurityLevelType request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        changeDayTimeScheduleResponse changeDayTimeSchedule(changeDayTimeSchedule request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.changeDayTimeScheduleResponse> changeDayTimeScheduleAsync(changeDayTimeSchedule request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        findLogTypeResponse findLogType(findLogType request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.findLogTypeResponse> findLogTypeAsync(findLogType request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        addRegionResponse addRegion(addRegion request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.addRegionResponse> addRegionAsync(addRegion request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        removeEntranceGroupResponse removeEntranceGroup(removeEntranceGroup request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.removeEntranceGroupResponse> removeEntranceGroupAsync(removeEntranceGroup request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        removeCarrierImageResponse removeCarrierImage(removeCarrierImage request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.removeCarrierImageResponse> removeCarrierImageAsync(removeCarrierImage request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        changeSecurityLevelTemplateResponse changeSecurityLevelTemplate(changeSecurityLevelTemplate request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.changeSecurityLevelTemplateResponse> changeSecurityLevelTemplateAsync(changeSecurityLevelTemplate request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        addEntranceGroupResponse addEntranceGroup(addEntranceGroup request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.addEntranceGroupResponse> addEntranceGroupAsync(addEntranceGroup request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        changeAccessPointResponse changeAccessPoint(changeAccessPoint request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.changeAccessPointResponse> changeAccessPointAsync(changeAccessPoint request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        blockCarrierResponse blockCarrier(blockCarrier request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.blockCarrierResponse> blockCarrierAsync(blockCarrier request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        findCarrierPresenceResponse findCarrierPresence(findCarrierPresence request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.findCarrierPresenceResponse> findCarrierPresenceAsync(findCarrierPresence request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        removeVendorResponse removeVendor(removeVendor request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.removeVendorResponse> removeVendorAsync(removeVendor request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        assignContactPersonsResponse assignContactPersons(assignContactPersons request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.assignContactPersonsResponse> assignContactPersonsAsync(assignContactPersons request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        changeAreaResponse changeArea(changeArea request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.changeAreaResponse> changeAreaAsync(changeArea request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        changeCarResponse changeCar(changeCar request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.changeCarResponse> changeCarAsync(changeCar request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        changeUnitResponse changeUnit(changeUnit request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.changeUnitResponse> changeUnitAsync(changeUnit request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        changeEntranceGroupResponse changeEntranceGroup(changeEntranceGroup request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.changeEntranceGroupResponse> changeEntranceGroupAsync(changeEntranceGroup request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        addCarrierImageResponse addCarrierImage(addCarrierImage request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.addCarrierImageResponse> addCarrierImageAsync(addCarrierImage request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        findRegionResponse findRegion(findRegion request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.findRegionResponse> findRegionAsync(findRegion request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        findEntranceZoneResponse findEntranceZone(findEntranceZone request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.findEntranceZoneResponse> findEntranceZoneAsync(findEntranceZone request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        findHolidayResponse findHoliday(findHoliday request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.findHolidayResponse> findHolidayAsync(findHoliday request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        addCarrierGroupResponse addCarrierGroup(addCarrierGroup request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.addCarrierGroupResponse> addCarrierGroupAsync(addCarrierGroup request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        removeDepartmentResponse removeDepartment(removeDepartment request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.removeDepartmentResponse> removeDepartmentAsync(removeDepartment request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        deactivateAutoBlockOnCarrierResponse deactivateAutoBlockOnCarrier(deactivateAutoBlockOnCarrier request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.deactivateAutoBlockOnCarrierResponse> deactivateAutoBlockOnCarrierAsync(deactivateAutoBlockOnCarrier request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        assignGuidesResponse assignGuides(assignGuides request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.assignGuidesResponse> assignGuidesAsync(assignGuides request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        changeCarrierAttachmentResponse changeCarrierAttachment(changeCarrierAttachment request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.changeCarrierAttachmentResponse> changeCarrierAttachmentAsync(changeCarrierAttachment request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        findCarrierAttachmentResponse findCarrierAttachment(findCarrierAttachment request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.findCarrierAttachmentResponse> findCarrierAttachmentAsync(findCarrierAttachment request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        findCountZoneResponse findCountZone(findCountZone request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.findCountZoneResponse> findCountZoneAsync(findCountZone request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        addCarrierCountGroupResponse addCarrierCountGroup(addCarrierCountGroup request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.addCarrierCountGroupResponse> addCarrierCountGroupAsync(addCarrierCountGroup request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        findUnconfirmedAccessPointResponse findUnconfirmedAccessPoint(findUnconfirmedAccessPoint request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.findUnconfirmedAccessPointResponse> findUnconfirmedAccessPointAsync(findUnconfirmedAccessPoint request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        findIdentifierTypeResponse findIdentifierType(findIdentifierType request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.findIdentifierTypeResponse> findIdentifierTypeAsync(findIdentifierType request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        assignTokenResponse assignToken(assignToken request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.assignTokenResponse> assignTokenAsync(assignToken request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        changeEntranceResponse changeEntrance(changeEntrance request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.changeEntranceResponse> changeEntranceAsync(changeEntrance request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        changeVisitResponse changeVisit(changeVisit request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.changeVisitResponse> changeVisitAsync(changeVisit request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        addHolidayResponse addHoliday(addHoliday request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.addHolidayResponse> addHolidayAsync(addHoliday request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        configureCountZoneCountGroupResponse configureCountZoneCountGroup(configureCountZoneCountGroup request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.configureCountZoneCountGroupResponse> configureCountZoneCountGroupAsync(configureCountZoneCountGroup request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        findEntranceGroupResponse findEntranceGroup(findEntranceGroup request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.findEntranceGroupResponse> findEntranceGroupAsync(findEntranceGroup request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        findTemplateResponse findTemplate(findTemplate request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.findTemplateResponse> findTemplateAsync(findTemplate request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        changeCarrierAttributeResponse changeCarrierAttribute(changeCarrierAttribute request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.changeCarrierAttributeResponse> changeCarrierAttributeAsync(changeCarrierAttribute request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        changeContractorResponse changeContractor(changeContractor request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.changeContractorResponse> changeContractorAsync(changeContractor request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        removeVisitResponse removeVisit(removeVisit request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.removeVisitResponse> removeVisitAsync(removeVisit request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        findCountGroupResponse findCountGroup(findCountGroup request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.findCountGroupResponse> findCountGroupAsync(findCountGroup request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        addSecurityLevelTemplateResponse addSecurityLevelTemplate(addSecurityLevelTemplate request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.addSecurityLevelTemplateResponse> addSecurityLevelTemplateAsync(addSecurityLevelTemplate request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        removeCarResponse removeCar(removeCar request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.removeCarResponse> removeCarAsync(removeCar request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        changeVendorResponse changeVendor(changeVendor request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.changeVendorResponse> changeVendorAsync(changeVendor request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        findVisitorResponse findVisitor(findVisitor request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.findVisitorResponse> findVisitorAsync(findVisitor request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        changeDepartmentResponse changeDepartment(changeDepartment request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.changeDepartmentResponse> changeDepartmentAsync(changeDepartment request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        findCarrierStatesResponse findCarrierStates(findCarrierStates request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.findCarrierStatesResponse> findCarrierStatesAsync(findCarrierStates request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        findDayTimeScheduleResponse findDayTimeSchedule(findDayTimeSchedule request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.findDayTimeScheduleResponse> findDayTimeScheduleAsync(findDayTimeSchedule request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        findDepartmentResponse findDepartment(findDepartment request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.findDepartmentResponse> findDepartmentAsync(findDepartment request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        findCarrierGroupIdOfCarrierResponse findCarrierGroupIdOfCarrier(findCarrierGroupIdOfCarrier request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.findCarrierGroupIdOfCarrierResponse> findCarrierGroupIdOfCarrierAsync(findCarrierGroupIdOfCarrier request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        setCountZoneCountGroupAmountResponse setCountZoneCountGroupAmount(setCountZoneCountGroupAmount request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.setCountZoneCountGroupAmountResponse> setCountZoneCountGroupAmountAsync(setCountZoneCountGroupAmount request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        withdrawPermitResponse withdrawPermit(withdrawPermit request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.withdrawPermitResponse> withdrawPermitAsync(withdrawPermit request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        findContractorResponse findContractor(findContractor request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.findContractorResponse> findContractorAsync(findContractor request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        findTokenResponse findToken(findToken request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.findTokenResponse> findTokenAsync(findToken request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        findSecurityLevelTemplateResponse findSecurityLevelTemplate(findSecurityLevelTemplate request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.findSecurityLevelTemplateResponse> findSecurityLevelTemplateAsync(findSecurityLevelTemplate request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        addVisitResponse addVisit(addVisit request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.addVisitResponse> addVisitAsync(addVisit request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        removeCountGroupResponse removeCountGroup(removeCountGroup request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.removeCountGroupResponse> removeCountGroupAsync(removeCountGroup request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        removeSecurityLevelScenarioResponse removeSecurityLevelScenario(removeSecurityLevelScenario request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.removeSecurityLevelScenarioResponse> removeSecurityLevelScenarioAsync(removeSecurityLevelScenario request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        removeContractorResponse removeContractor(removeContractor request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.removeContractorResponse> removeContractorAsync(removeContractor request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        removeCarrierAttachmentResponse removeCarrierAttachment(removeCarrierAttachment request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.removeCarrierAttachmentResponse> removeCarrierAttachmentAsync(removeCarrierAttachment request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        changeOrganizationResponse changeOrganization(changeOrganization request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.changeOrganizationResponse> changeOrganizationAsync(changeOrganization request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        findCountZoneManagerResponse findCountZoneManager(findCountZoneManager request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.findCountZoneManagerResponse> findCountZoneManagerAsync(findCountZoneManager request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        changeCarrierVerificationResponse changeCarrierVerification(changeCarrierVerification request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.changeCarrierVerificationResponse> changeCarrierVerificationAsync(changeCarrierVerification request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        changeSecurityLevelScenarioResponse changeSecurityLevelScenario(changeSecurityLevelScenario request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.changeSecurityLevelScenarioResponse> changeSecurityLevelScenarioAsync(changeSecurityLevelScenario request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        withdrawAndBlockTokenResponse withdrawAndBlockToken(withdrawAndBlockToken request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.withdrawAndBlockTokenResponse> withdrawAndBlockTokenAsync(withdrawAndBlockToken request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        changeVisitorResponse changeVisitor(changeVisitor request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.changeVisitorResponse> changeVisitorAsync(changeVisitor request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        findVendorResponse findVendor(findVendor request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.findVendorResponse> findVendorAsync(findVendor request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        setTokenAuthenticationKeyResponse setTokenAuthenticationKey(setTokenAuthenticationKey request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.setTokenAuthenticationKeyResponse> setTokenAuthenticationKeyAsync(setTokenAuthenticationKey request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        activateAPBOnCarrierResponse activateAPBOnCarrier(activateAPBOnCarrier request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.activateAPBOnCarrierResponse> activateAPBOnCarrierAsync(activateAPBOnCarrier request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        findLoXSTerminalResponse findLoXSTerminal(findLoXSTerminal request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.findLoXSTerminalResponse> findLoXSTerminalAsync(findLoXSTerminal request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        resetTokenAuthenticationKeyResponse resetTokenAuthenticationKey(resetTokenAuthenticationKey request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.resetTokenAuthenticationKeyResponse> resetTokenAuthenticationKeyAsync(resetTokenAuthenticationKey request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        findLogResponse findLog(findLog request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.findLogResponse> findLogAsync(findLog request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        removeOrganizationResponse removeOrganization(removeOrganization request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.removeOrganizationResponse> removeOrganizationAsync(removeOrganization request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        changeCountGroupResponse changeCountGroup(changeCountGroup request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.changeCountGroupResponse> changeCountGroupAsync(changeCountGroup request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        findFreeLoXSLockerResponse findFreeLoXSLocker(findFreeLoXSLocker request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.findFreeLoXSLockerResponse> findFreeLoXSLockerAsync(findFreeLoXSLocker request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalmeMex.run.ErrorInfo), Action="", Name="StatusInfo", Namespace="http://www.obrovan.com/aeosws/schema")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        addCountZoneResponse addCountZone(addCountZone request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<JalmeMex.run.addCountZoneResponse> addCountZoneAsync(addCountZone request);
    }
}

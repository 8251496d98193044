/*
 * Exposes remote service operations as ordinary methods on a WCF client proxy derived from
 * ClientBase. For most operations three members form a chain. A public convenience method takes
 * one plain argument, puts it into a newly created request message and calls the operation through
 * a cast to the service interface. That cast reaches an explicit interface implementation, which
 * passes the message unchanged to base.Channel. Synchronous convenience methods return a single
 * field of the response message, while the Async ones return the Task of the whole response; no
 * state is kept beyond the channel held by the base class.
 */
namespace JalmeMex.run {
    public partial class AeosWebServiceTypeClient : System.ServiceModel.ClientBase<AeosWebServiceType>, AeosWebServiceType {
        /// <summary>
        /// Every call creates its own request message, so concurrent callers never share one. The
        /// long id is set on it, and the call goes out through the AeosWebServiceType interface
        /// rather than back into this overload. The task is returned without being awaited.
        /// </summary>
        public System.Threading.Tasks.Task<removeSecurityLevelScenarioResponse> removeSecurityLevelScenarioAsync(long SecurityLevelScenarioId) {
            removeSecurityLevelScenario inValue = new removeSecurityLevelScenario();
            inValue.SecurityLevelScenarioId = SecurityLevelScenarioId;
            return ((AeosWebServiceType)(this)).removeSecurityLevelScenarioAsync(inValue);
        }

        /// <summary>
        /// EditorBrowsableState.Advanced lets editors that honour the attribute hide this
        /// message-level entry point, so callers see the single-argument overloads first.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        removeContractorResponse AeosWebServiceType.removeContractor(removeContractor request) {
            // Passes the request message straight to the channel proxy supplied by ClientBase. The
            // synchronous call waits for the reply, and nothing here catches exceptions, so any
            // communication or fault exception thrown by the channel reaches the caller unchanged.
            return base.Channel.removeContractor(request);
        }
        
        /// <summary>
        /// The outcome is returned typed as object. Whatever the reply's RemoveResult holds goes
        /// back to the caller without conversion, and the caller decides whether to cast it or
        /// ignore it.
        /// </summary>
        public object removeContractor(long ContractorId) {
            removeContractor inValue = new removeContractor();
            inValue.ContractorId = ContractorId;
            // The cast is required. An explicit interface member can only be called through an
            // interface reference, and on the class itself the only public removeContractor takes
            // a long, so passing the message object without the cast would not compile.
            removeContractorResponse retVal = ((AeosWebServiceType)(this)).removeContractor(inValue);
            // Only RemoveResult leaves this method; any other content of the response message is
            // discarded here.
            return retVal.RemoveResult;
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        global::System.Threading.Tasks.Task<removeContractorResponse> AeosWebServiceType.removeContractorAsync(removeContractor request) {
            // Returns the channel's task as is, with no await and no wrapping. Completion and
            // faults of the remote call are observed by whoever awaits the public Async overload.
            return base.Channel.removeContractorAsync(request);
        }
        
        /// <summary>
        /// Unlike the synchronous overload, this one does not unwrap the reply. The caller receives
        /// a Task of the full removeContractorResponse and reads RemoveResult after awaiting it.
        /// Because the method is not marked async, an exception thrown while the task is being
        /// obtained is raised here directly rather than stored in a task.
        /// </summary>
        public System.Threading.Tasks.Task<removeContractorResponse> removeContractorAsync(long ContractorId) {
            removeContractor inValue = new removeContractor();
            inValue.ContractorId = ContractorId;
            return ((AeosWebServiceType)(this)).removeContractorAsync(inValue);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        removeCarrierAttachmentResponse AeosWebServiceType.removeCarrierAttachment(removeCarrierAttachment request) {
            // Same forwarding as the other explicit members: the message object reaches the
            // channel untouched, and the channel's reply message is returned without inspection.
            return base.Channel.removeCarrierAttachment(request);
        }
        
        /// <summary>
        /// Sends a removal described by a CarrierAttachmentRemove object and returns one
        /// CarrierAttachmentInfo, read from the response's CarrierAttachmentsResult field.
        /// </summary>
        public CarrierAttachmentInfo removeCarrierAttachment(CarrierAttachmentRemove CarrierAttachmentRemove) {
            removeCarrierAttachment inValue = new removeCarrierAttachment();
            inValue.CarrierAttachmentRemove = CarrierAttachmentRemove;
            // The synchronous path blocks the calling thread until the reply arrives. For UI or
            // request-handling threads, the Async overload below returns control while the call is
            // pending.
            removeCarrierAttachmentResponse retVal = ((AeosWebServiceType)(this)).removeCarrierAttachment(inValue);
            return retVal.CarrierAttachmentsResult;
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        global::System.Threading.Tasks.Task<removeCarrierAttachmentResponse> AeosWebServiceType.removeCarrierAttachmentAsync(removeCarrierAttachment request) {
            return base.Channel.removeCarrierAttachmentAsync(request);
        }
        
        /// <summary>
        /// Builds the same message as the synchronous overload. The difference is only in the
        /// return: a Task of the whole removeCarrierAttachmentResponse, whose
        /// CarrierAttachmentsResult the caller reads after awaiting.
        /// </summary>
        public System.Threading.Tasks.Task<removeCarrierAttachmentResponse> removeCarrierAttachmentAsync(CarrierAttachmentRemove CarrierAttachmentRemove) {
            removeCarrierAttachment inValue = new removeCarrierAttachment();
            inValue.CarrierAttachmentRemove = CarrierAttachmentRemove;
            return ((AeosWebServiceType)(this)).removeCarrierAttachmentAsync(inValue);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        changeOrganizationResponse AeosWebServiceType.changeOrganization(changeOrganization request) {
            return base.Channel.changeOrganization(request);
        }
        
        /// <summary>
        /// The same OrganizationInfo type goes in and comes out. This method never writes back into
        /// OrganizationChange; it only returns the OrganizationResult field of the reply, so
        /// callers must use the returned value to see what the service reports.
        /// </summary>
        public OrganizationInfo changeOrganization(OrganizationInfo OrganizationChange) {
            changeOrganization inValue = new changeOrganization();
            inValue.OrganizationChange = OrganizationChange;
            // The message object is local and is not reused after the call, so it can be collected
            // as soon as the response has been read.
            changeOrganizationResponse retVal = ((AeosWebServiceType)(this)).changeOrganization(inValue);
            return retVal.OrganizationResult;
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        global::System.Threading.Tasks.Task<changeOrganizationResponse> AeosWebServiceType.changeOrganizationAsync(changeOrganization request) {
            return base.Channel.changeOrganizationAsync(request);
        }
        
        /// <summary>
        /// Returns the whole changeOrganizationResponse task. Code that switches from the
        /// synchronous overload must add the step of reading OrganizationResult itself.
        /// </summary>
        public System.Threading.Tasks.Task<changeOrganizationResponse> changeOrganizationAsync(OrganizationInfo OrganizationChange) {
            changeOrganization inValue = new changeOrganization();
            inValue.OrganizationChange = OrganizationChange;
            return ((AeosWebServiceType)(this)).changeOrganizationAsync(inValue);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        findCountZoneManagerResponse AeosWebServiceType.findCountZoneManager(findCountZoneManager request) {
            return base.Channel.findCountZoneManager(request);
        }
        
        /// <summary>
        /// Returns the CountZoneManagerList array exactly as it arrives in the response. No copy,
        /// filter or replacement of a missing list with an empty one happens here, so callers
        /// should be ready for whatever the reply contains.
        /// </summary>
        public CountZoneManagerInfo[] findCountZoneManager(CountZoneManagerSearchInfo CountZoneManagerSearchInfo) {
            findCountZoneManager inValue = new findCountZoneManager();
            inValue.CountZoneManagerSearchInfo = CountZoneManagerSearchInfo;
            findCountZoneManagerResponse retVal = ((AeosWebServiceType)(this)).findCountZoneManager(inValue);
            return retVal.CountZoneManagerList;
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        global::System.Threading.Tasks.Task<findCountZoneManagerResponse> AeosWebServiceType.findCountZoneManagerAsync(findCountZoneManager request) {
            return base.Channel.findCountZoneManagerAsync(request);
        }
        
        /// <summary>
        /// Async counterpart of the search: the CountZoneManagerSearchInfo criteria are placed in
        /// the message unchanged, and the returned task yields the full response instead of the
        /// bare array.
        /// </summary>
        public System.Threading.Tasks.Task<findCountZoneManagerResponse> findCountZoneManagerAsync(CountZoneManagerSearchInfo CountZoneManagerSearchInfo) {
            findCountZoneManager inValue = new findCountZoneManager();
            inValue.CountZoneManagerSearchInfo = CountZoneManagerSearchInfo;
            return ((AeosWebServiceType)(this)).findCountZoneManagerAsync(inValue);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        changeCarrierVerificationResponse AeosWebServiceType.changeCarrierVerification(changeCarrierVerification request) {
            return base.Channel.changeCarrierVerification(request);
        }
        
        /// <summary>
        /// A single VerificationInfo goes in but an array comes back, taken from the response's
        /// VerificationList field.
        /// </summary>
        public VerificationInfo[] changeCarrierVerification(VerificationInfo VerificationChange) {
            changeCarrierVerification inValue = new changeCarrierVerification();
            inValue.VerificationChange = VerificationChange;
            changeCarrierVerificationResponse retVal = ((AeosWebServiceType)(this)).changeCarrierVerification(inValue);
            return retVal.VerificationList;
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        global::System.Threading.Tasks.Task<changeCarrierVerificationResponse> AeosWebServiceType.changeCarrierVerificationAsync(changeCarrierVerification request) {
            return base.Channel.changeCarrierVerificationAsync(request);
        }
        
        /// <summary>
        /// The awaited response carries VerificationList. This overload does not extract it, so the
        /// array-versus-single shape of the synchronous method applies only after the caller
        /// unwraps the reply.
        /// </summary>
        public System.Threading.Tasks.Task<changeCarrierVerificationResponse> changeCarrierVerificationAsync(VerificationInfo VerificationChange) {
            changeCarrierVerification inValue = new changeCarrierVerification();
            inValue.VerificationChange = VerificationChange;
            return ((AeosWebServiceType)(this)).changeCarrierVerificationAsync(inValue);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        changeSecurityLevelScenarioResponse AeosWebServiceType.changeSecurityLevelScenario(changeSecurityLevelScenario request) {
            return base.Channel.changeSecurityLevelScenario(request);
        }
        
        /// <summary>
        /// Sends the changed SecurityLevelScenarioInfo and returns SecurityLevelScenarioResult from
        /// the reply. The argument object is not modified by this method.
        /// </summary>
        public SecurityLevelScenarioInfo changeSecurityLevelScenario(SecurityLevelScenarioInfo SecurityLevelScenarioChange) {
            changeSecurityLevelScenario inValue = new changeSecurityLevelScenario();
            inValue.SecurityLevelScenarioChange = SecurityLevelScenarioChange;
            changeSecurityLevelScenarioResponse retVal = ((AeosWebServiceType)(this)).changeSecurityLevelScenario(inValue);
            return retVal.SecurityLevelScenarioResult;
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        global::System.Threading.Tasks.Task<changeSecurityLevelScenarioResponse> AeosWebServiceType.changeSecurityLevelScenarioAsync(changeSecurityLevelScenario request) {
            return base.Channel.changeSecurityLevelScenarioAsync(request);
        }
        
        /// <summary>
        /// The change object is stored on a new message for each call. Two concurrent calls with
        /// different objects therefore do not interfere at this level.
        /// </summary>
        public System.Threading.Tasks.Task<changeSecurityLevelScenarioResponse> changeSecurityLevelScenarioAsync(SecurityLevelScenarioInfo SecurityLevelScenarioChange) {
            changeSecurityLevelScenario inValue = new changeSecurityLevelScenario();
            inValue.SecurityLevelScenarioChange = SecurityLevelScenarioChange;
            return ((AeosWebServiceType)(this)).changeSecurityLevelScenarioAsync(inValue);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        withdrawAndBlockTokenResponse AeosWebServiceType.withdrawAndBlockToken(withdrawAndBlockToken request) {
            return base.Channel.withdrawAndBlockToken(request);
        }
        
        /// <summary>
        /// Like the remove operations, this method reports its outcome through a RemoveResult
        /// field, returned here typed as object. The IdentifierBlockData argument is passed through
        /// without checks.
        /// </summary>
        public object withdrawAndBlockToken(IdentifierBlockData IdentifierWithdrawAndBlock) {
            withdrawAndBlockToken inValue = new withdrawAndBlockToken();
            inValue.IdentifierWithdrawAndBlock = IdentifierWithdrawAndBlock;
            withdrawAndBlockTokenResponse retVal = ((AeosWebServiceType)(this)).withdrawAndBlockToken(inValue);
            return retVal.RemoveResult;
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        global::System.Threading.Tasks.Task<withdrawAndBlockTokenResponse> AeosWebServiceType.withdrawAndBlockTokenAsync(withdrawAndBlockToken request) {
            return base.Channel.withdrawAndBlockTokenAsync(request);
        }
        
        /// <summary>
        /// Returns the task for the whole withdrawAndBlockTokenResponse. RemoveResult is available
        /// only after the task completes.
        /// </summary>
        public System.Threading.Tasks.Task<withdrawAndBlockTokenResponse> withdrawAndBlockTokenAsync(IdentifierBlockData IdentifierWithdrawAndBlock) {
            withdrawAndBlockToken inValue = new withdrawAndBlockToken();
            inValue.IdentifierWithdrawAndBlock = IdentifierWithdrawAndBlock;
            return ((AeosWebServiceType)(this)).withdrawAndBlockTokenAsync(inValue);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        changeVisitorResponse AeosWebServiceType.changeVisitor(changeVisitor request) {
            return base.Channel.changeVisitor(request);
        }
        
        /// <summary>
        /// Sends VisitorChange and returns VisitorResult from the reply. No merging with the
        /// argument takes place, so the result and the input may differ.
        /// </summary>
        public VisitorInfo changeVisitor(VisitorInfo VisitorChange) {
            changeVisitor inValue = new changeVisitor();
            inValue.VisitorChange = VisitorChange;
            changeVisitorResponse retVal = ((AeosWebServiceType)(this)).changeVisitor(inValue);
            return retVal.VisitorResult;
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        global::System.Threading.Tasks.Task<changeVisitorResponse> AeosWebServiceType.changeVisitorAsync(changeVisitor request) {
            return base.Channel.changeVisitorAsync(request);
        }
        
        /// <summary>
        /// The message is built before the channel is called. If creating the task fails
        /// synchronously, the exception surfaces from this call rather than from awaiting.
        /// </summary>
        public System.Threading.Tasks.Task<changeVisitorResponse> changeVisitorAsync(VisitorInfo VisitorChange) {
            changeVisitor inValue = new changeVisitor();
            inValue.VisitorChange = VisitorChange;
            return ((AeosWebServiceType)(this)).changeVisitorAsync(inValue);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        findVendorResponse AeosWebServiceType.findVendor(findVendor request) {
            return base.Channel.findVendor(request);
        }
        
        /// <summary>
        /// Returns the VendorList array from the response without copying. Changes the caller makes
        /// to that array affect only the local result, not anything held by this client.
        /// </summary>
        public VendorInfo[] findVendor(VendorSearchInfo VendorSearchInfo) {
            findVendor inValue = new findVendor();
            inValue.VendorSearchInfo = VendorSearchInfo;
            findVendorResponse retVal = ((AeosWebServiceType)(this)).findVendor(inValue);
            return retVal.VendorList;
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        global::System.Threading.Tasks.Task<findVendorResponse> AeosWebServiceType.findVendorAsync(findVendor request) {
            return base.Channel.findVendorAsync(request);
        }
        
        /// <summary>
        /// The search criteria are sent as given. Any defaults or paging in VendorSearchInfo are
        /// left to that object and to the service.
        /// </summary>
        public System.Threading.Tasks.Task<findVendorResponse> findVendorAsync(VendorSearchInfo VendorSearchInfo) {
            findVendor inValue = new findVendor();
            inValue.VendorSearchInfo = VendorSearchInfo;
            return ((AeosWebServiceType)(this)).findVendorAsync(inValue);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        setTokenAuthenticationKeyResponse AeosWebServiceType.setTokenAuthenticationKey(setTokenAuthenticationKey request) {
            return base.Channel.setTokenAuthenticationKey(request);
        }
        
        /// <summary>
        /// The IdentifierIdAuthenticationKeySet argument is placed in the message without
        /// inspection or validation. The result is the IdentifierWithAuthenticationKeyResult field
        /// of the reply.
        /// </summary>
        public IdentifierWithAuthenticationKey setTokenAuthenticationKey(IdentifierIdAuthenticationKeySet IdentifierIdAuthenticationKeySet) {
            setTokenAuthenticationKey inValue = new setTokenAuthenticationKey();
            inValue.IdentifierIdAuthenticationKeySet = IdentifierIdAuthenticationKeySet;
            setTokenAuthenticationKeyResponse retVal = ((AeosWebServiceType)(this)).setTokenAuthenticationKey(inValue);
            return retVal.IdentifierWithAuthenticationKeyResult;
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        global::System.Threading.Tasks.Task<setTokenAuthenticationKeyResponse> AeosWebServiceType.setTokenAuthenticationKeyAsync(setTokenAuthenticationKey request) {
            return base.Channel.setTokenAuthenticationKeyAsync(request);
        }
        
        /// <summary>
        /// Mirrors the synchronous key-setting call but leaves unwrapping
        /// IdentifierWithAuthenticationKeyResult to the caller after awaiting.
        /// </summary>
        public System.Threading.Tasks.Task<setTokenAuthenticationKeyResponse> setTokenAuthenticationKeyAsync(IdentifierIdAuthenticationKeySet IdentifierIdAuthenticationKeySet) {
            setTokenAuthenticationKey inValue = new setTokenAuthenticationKey();
            inValue.IdentifierIdAuthenticationKeySet = IdentifierIdAuthenticationKeySet;
            return ((AeosWebServiceType)(this)).setTokenAuthenticationKeyAsync(inValue);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        activateAPBOnCarrierResponse AeosWebServiceType.activateAPBOnCarrier(activateAPBOnCarrier request) {
            return base.Channel.activateAPBOnCarrier(request);
        }
        
        /// <summary>
        /// Needs only a carrier id, passed as CarrierIdSetAPB, and returns the CarrierStateResult
        /// object read from the reply.
        /// </summary>
        public CarrierStateInfo activateAPBOnCarrier(long CarrierIdSetAPB) {
            activateAPBOnCarrier inValue = new activateAPBOnCarrier();
            inValue.CarrierIdSetAPB = CarrierIdSetAPB;
            activateAPBOnCarrierResponse retVal = ((AeosWebServiceType)(this)).activateAPBOnCarrier(inValue);
            return retVal.CarrierStateResult;
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        global::System.Threading.Tasks.Task<activateAPBOnCarrierResponse> AeosWebServiceType.activateAPBOnCarrierAsync(activateAPBOnCarrier request) {
            return base.Channel.activateAPBOnCarrierAsync(request);
        }
        
        /// <summary>
        /// The long id is copied into the message by value, so later changes to the caller's
        /// variable do not affect the request.
        /// </summary>
        public System.Threading.Tasks.Task<activateAPBOnCarrierResponse> activateAPBOnCarrierAsync(long CarrierIdSetAPB) {
            activateAPBOnCarrier inValue = new activateAPBOnCarrier();
            inValue.CarrierIdSetAPB = CarrierIdSetAPB;
            return ((AeosWebServiceType)(this)).activateAPBOnCarrierAsync(inValue);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        findLoXSTerminalResponse AeosWebServiceType.findLoXSTerminal(findLoXSTerminal request) {
            return base.Channel.findLoXSTerminal(request);
        }
        
        /// <summary>
        /// Returns the LoXSTerminalList array straight from the response. As with the other find
        /// methods, what an empty match looks like depends entirely on the reply.
        /// </summary>
        public LoXSTerminalInfo[] findLoXSTerminal(LoXSTerminalSearchInfo LoXSTerminalSearchInfo) {
            findLoXSTerminal inValue = new findLoXSTerminal();
            inValue.LoXSTerminalSearchInfo = LoXSTerminalSearchInfo;
            findLoXSTerminalResponse retVal = ((AeosWebServiceType)(this)).findLoXSTerminal(inValue);
            return retVal.LoXSTerminalList;
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        global::System.Threading.Tasks.Task<findLoXSTerminalResponse> AeosWebServiceType.findLoXSTerminalAsync(findLoXSTerminal request) {
            return base.Channel.findLoXSTerminalAsync(request);
        }
        
        /// <summary>
        /// Returns the whole findLoXSTerminalResponse task; LoXSTerminalList is read from it after
        /// awaiting.
        /// </summary>
        public System.Threading.Tasks.Task<findLoXSTerminalResponse> findLoXSTerminalAsync(LoXSTerminalSearchInfo LoXSTerminalSearchInfo) {
            findLoXSTerminal inValue = new findLoXSTerminal();
            inValue.LoXSTerminalSearchInfo = LoXSTerminalSearchInfo;
            return ((AeosWebServiceType)(this)).findLoXSTerminalAsync(inValue);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        resetTokenAuthenticationKeyResponse AeosWebServiceType.resetTokenAuthenticationKey(resetTokenAuthenticationKey request) {
            return base.Channel.resetTokenAuthenticationKey(request);
        }
        
        /// <summary>
        /// Although this operation resets a key, its synchronous wrapper returns the reply's
        /// RemoveResult field, typed as object, just as the remove operations do.
        /// </summary>
        public object resetTokenAuthenticationKey(IdentifierAuthenticationKeyReset IdentifierAuthenticationKeyReset) {
            resetTokenAuthenticationKey inValue = new resetTokenAuthenticationKey();
            inValue.IdentifierAuthenticationKeyReset = IdentifierAuthenticationKeyReset;
            resetTokenAuthenticationKeyResponse retVal = ((AeosWebServiceType)(this)).resetTokenAuthenticationKey(inValue);
            return retVal.RemoveResult;
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        global::System.Threading.Tasks.Task<resetTokenAuthenticationKeyResponse> AeosWebServiceType.resetTokenAuthenticationKeyAsync(resetTokenAuthenticationKey request) {
            return base.Channel.resetTokenAuthenticationKeyAsync(request);
        }
        
        /// <summary>
        /// Async form of the reset. The IdentifierAuthenticationKeyReset argument goes into the
        /// message unchanged, and the task resolves to the full response.
        /// </summary>
        public System.Threading.Tasks.Task<resetTokenAuthenticationKeyResponse> resetTokenAuthenticationKeyAsync(IdentifierAuthenticationKeyReset IdentifierAuthenticationKeyReset) {
            resetTokenAuthenticationKey inValue = new resetTokenAuthenticationKey();
            inValue.IdentifierAuthenticationKeyReset = IdentifierAuthenticationKeyReset;
            return ((AeosWebServiceType)(this)).resetTokenAuthenticationKeyAsync(inValue);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        findLogResponse AeosWebServiceType.findLog(findLog request) {
            return base.Channel.findLog(request);
        }
        
        /// <summary>
        /// Sends LogSearchInfo and returns the LogList array from the reply. The size of the result
        /// is governed only by the criteria and the service, since nothing here limits it.
        /// </summary>
        public LogInfo[] findLog(LogSearchInfo LogSearchInfo) {
            findLog inValue = new findLog();
            inValue.LogSearchInfo = LogSearchInfo;
            findLogResponse retVal = ((AeosWebServiceType)(this)).findLog(inValue);
            return retVal.LogList;
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        global::System.Threading.Tasks.Task<findLogResponse> AeosWebServiceType.findLogAsync(findLog request) {
            return base.Channel.findLogAsync(request);
        }
        
        /// <summary>
        /// Log searches can return many entries. This overload lets the caller wait without
        /// blocking a thread, and the LogList is found on the awaited response.
        /// </summary>
        public System.Threading.Tasks.Task<findLogResponse> findLogAsync(LogSearchInfo LogSearchInfo) {
            findLog inValue = new findLog();
            inValue.LogSearchInfo = LogSearchInfo;
            return ((AeosWebServiceType)(this)).findLogAsync(inValue);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        removeOrganizationResponse AeosWebServiceType.removeOrganization(removeOrganization request) {
            return base.Channel.removeOrganization(request);
        }
        
        /// <summary>
        /// Removes by a long OrganizationId and returns RemoveResult as object, following the same
        /// wrapping path as removeContractor.
        /// </summary>
        public object removeOrganization(long OrganizationId) {
            removeOrganization inValue = new removeOrganization();
            inValue.OrganizationId = OrganizationId;
            removeOrganizationResponse retVal = ((AeosWebServiceType)(this)).removeOrganization(inValue);
            return retVal.RemoveResult;
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        global::System.Threading.Tasks.Task<removeOrganizationResponse> AeosWebServiceType.removeOrganizationAsync(removeOrganization request) {
            return base.Channel.removeOrganizationAsync(request);
        }
        
        /// <summary>
        /// No check is made on the id, including zero or negative values. Such values are sent as
        /// they are, and the service decides the outcome.
        /// </summary>
        public System.Threading.Tasks.Task<removeOrganizationResponse> removeOrganizationAsync(long OrganizationId) {
            removeOrganization inValue = new removeOrganization();
            inValue.OrganizationId = OrganizationId;
            return ((AeosWebServiceType)(this)).removeOrganizationAsync(inValue);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        changeCountGroupResponse AeosWebServiceType.changeCountGroup(changeCountGroup request) {
            return base.Channel.changeCountGroup(request);
        }
        
        /// <summary>
        /// Sends CountGroupChange and returns the CountGroupResult field. The input object is left
        /// untouched by this method.
        /// </summary>
        public CountGroupInfo changeCountGroup(CountGroupInfo CountGroupChange) {
            changeCountGroup inValue = new changeCountGroup();
            inValue.CountGroupChange = CountGroupChange;
            changeCountGroupResponse retVal = ((AeosWebServiceType)(this)).changeCountGroup(inValue);
            return retVal.CountGroupResult;
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        global::System.Threading.Tasks.Task<changeCountGroupResponse> AeosWebServiceType.changeCountGroupAsync(changeCountGroup request) {
            return base.Channel.changeCountGroupAsync(request);
        }
        
        /// <summary>
        /// The response task is returned directly, so awaiting it gives changeCountGroupResponse,
        /// from which CountGroupResult must be read.
        /// </summary>
        public System.Threading.Tasks.Task<changeCountGroupResponse> changeCountGroupAsync(CountGroupInfo CountGroupChange) {
            changeCountGroup inValue = new changeCountGroup();
            inValue.CountGroupChange = CountGroupChange;
            return ((AeosWebServiceType)(this)).changeCountGroupAsync(inValue);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        findFreeLoXSLockerResponse AeosWebServiceType.findFreeLoXSLocker(findFreeLoXSLocker request) {
            return base.Channel.findFreeLoXSLocker(request);
        }
        
        /// <summary>
        /// Sends LoXSLockerSearchInfo through findFreeLoXSLocker and returns the LoXSLockerList
        /// array exactly as delivered.
        /// </summary>
        public LoXSLockerInfo[] findFreeLoXSLocker(LoXSLockerSearchInfo LoXSLockerSearchInfo) {
            findFreeLoXSLocker inValue = new findFreeLoXSLocker();
            inValue.LoXSLockerSearchInfo = LoXSLockerSearchInfo;
            findFreeLoXSLockerResponse retVal = ((AeosWebServiceType)(this)).findFreeLoXSLocker(inValue);
            return retVal.LoXSLockerList;
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        global::System.Threading.Tasks.Task<findFreeLoXSLockerResponse> AeosWebServiceType.findFreeLoXSLockerAsync(findFreeLoXSLocker request) {
            return base.Channel.findFreeLoXSLockerAsync(request);
        }
        
        /// <summary>
        /// Async form of the locker search. The caller reads LoXSLockerList from the awaited
        /// findFreeLoXSLockerResponse.
        /// </summary>
        public System.Threading.Tasks.Task<findFreeLoXSLockerResponse> findFreeLoXSLockerAsync(LoXSLockerSearchInfo LoXSLockerSearchInfo) {
            findFreeLoXSLocker inValue = new findFreeLoXSLocker();
            inValue.LoXSLockerSearchInfo = LoXSLockerSearchInfo;
            return ((AeosWebServiceType)(this)).findFreeLoXSLockerAsync(inValue);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        addCountZoneResponse AeosWebServiceType.addCountZone(addCountZone request) {
            return base.Channel.addCountZone(request);
        }
        
        /// <summary>
        /// Sends CountZoneAdd and returns CountZoneResult from the reply. Callers that need the
        /// stored zone should use the returned object, because this method does not copy anything
        /// back into CountZoneAdd.
        /// </summary>
        public CountZoneInfo addCountZone(CountZoneInfo CountZoneAdd) {
            addCountZone inValue = new addCountZone();
            inValue.CountZoneAdd = CountZoneAdd;
            // The cast sends the call to the explicit addCountZone implementation above, which
            // hands the message to base.Channel. Without the cast, overload resolution would find
            // only the CountZoneInfo overload on the class.
            addCountZoneResponse retVal = ((AeosWebServiceType)(this)).addCountZone(inValue);
            return retVal.CountZoneResult;
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        global::System.Threading.Tasks.Task<addCountZoneResponse> AeosWebServiceType.addCountZoneAsync(addCountZone request) {
            return base.Channel.addCountZoneAsync(request);
        }
        
        /// <summary>
        /// Returns the task for the full addCountZoneResponse. After awaiting, CountZoneResult
        /// holds the same value the synchronous overload would have returned.
        /// </summary>
        public System.Threading.Tasks.Task<addCountZoneResponse> addCountZoneAsync(CountZoneInfo CountZoneAdd) {
            addCountZone inValue = new addCountZone();
            inValue.CountZoneAdd = CountZoneAdd;
            return ((AeosWebServiceType)(this)).addCountZoneAsync(inValue);
        }
    }
}

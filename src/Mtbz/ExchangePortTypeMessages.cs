// Message contracts of ExchangePortType: one <Op>Request and one <Op>Response per operation that is
// called through a message (unwrapped; the single body member carries the operation's element,
// <Op> or <Op>Response, in the contract namespace). Same order as ExchangePortType.cs.
namespace TelnoVik.KZ.COM.Mtbz {
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class ConvertXMLToMetadataRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="ConvertXMLToMetadata", Namespace="http://imc.parus-s.ru", Order=0)]
        public ConvertXMLToMetadataRequestBody Body;
        
        public ConvertXMLToMetadataRequest() {
        }
        
        public ConvertXMLToMetadataRequest(ConvertXMLToMetadataRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class ConvertXMLToMetadataResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="ConvertXMLToMetadataResponse", Namespace="http://imc.parus-s.ru", Order=0)]
        public ConvertXMLToMetadataResponseBody Body;
        
        public ConvertXMLToMetadataResponse() {
        }
        
        public ConvertXMLToMetadataResponse(ConvertXMLToMetadataResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class GetCalculationsRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="GetCalculations", Namespace="http://imc.parus-s.ru", Order=0)]
        public GetCalculationsRequestBody Body;
        
        public GetCalculationsRequest() {
        }
        
        public GetCalculationsRequest(GetCalculationsRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class GetCalculationsResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="GetCalculationsResponse", Namespace="http://imc.parus-s.ru", Order=0)]
        public GetCalculationsResponseBody Body;
        
        public GetCalculationsResponse() {
        }
        
        public GetCalculationsResponse(GetCalculationsResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class EGIZ_2017_Pasport_getRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="EGIZ_2017_Pasport_get", Namespace="http://imc.parus-s.ru", Order=0)]
        public EGIZ_2017_Pasport_getRequestBody Body;
        
        public EGIZ_2017_Pasport_getRequest() {
        }
        
        public EGIZ_2017_Pasport_getRequest(EGIZ_2017_Pasport_getRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class EGIZ_2017_Pasport_getResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="EGIZ_2017_Pasport_getResponse", Namespace="http://imc.parus-s.ru", Order=0)]
        public EGIZ_2017_Pasport_getResponseBody Body;
        
        public EGIZ_2017_Pasport_getResponse() {
        }
        
        public EGIZ_2017_Pasport_getResponse(EGIZ_2017_Pasport_getResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class ConvertDOCTORS_OFFICFUNRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="ConvertDOCTORS_OFFICFUN", Namespace="http://imc.parus-s.ru", Order=0)]
        public ConvertDOCTORS_OFFICFUNRequestBody Body;
        
        public ConvertDOCTORS_OFFICFUNRequest() {
        }
        
        public ConvertDOCTORS_OFFICFUNRequest(ConvertDOCTORS_OFFICFUNRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class ConvertDOCTORS_OFFICFUNResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="ConvertDOCTORS_OFFICFUNResponse", Namespace="http://imc.parus-s.ru", Order=0)]
        public ConvertDOCTORS_OFFICFUNResponseBody Body;
        
        public ConvertDOCTORS_OFFICFUNResponse() {
        }
        
        public ConvertDOCTORS_OFFICFUNResponse(ConvertDOCTORS_OFFICFUNResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class GetUUID_PersonNumberRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="GetUUID_PersonNumber", Namespace="http://imc.parus-s.ru", Order=0)]
        public GetUUID_PersonNumberRequestBody Body;
        
        public GetUUID_PersonNumberRequest() {
        }
        
        public GetUUID_PersonNumberRequest(GetUUID_PersonNumberRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class GetUUID_PersonNumberResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="GetUUID_PersonNumberResponse", Namespace="http://imc.parus-s.ru", Order=0)]
        public GetUUID_PersonNumberResponseBody Body;
        
        public GetUUID_PersonNumberResponse() {
        }
        
        public GetUUID_PersonNumberResponse(GetUUID_PersonNumberResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class GetOrganizationStructureRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="GetOrganizationStructure", Namespace="http://imc.parus-s.ru", Order=0)]
        public GetOrganizationStructureRequestBody Body;
        
        public GetOrganizationStructureRequest() {
        }
        
        public GetOrganizationStructureRequest(GetOrganizationStructureRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class GetOrganizationStructureResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="GetOrganizationStructureResponse", Namespace="http://imc.parus-s.ru", Order=0)]
        public GetOrganizationStructureResponseBody Body;
        
        public GetOrganizationStructureResponse() {
        }
        
        public GetOrganizationStructureResponse(GetOrganizationStructureResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class GetDictionaryContentRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="GetDictionaryContent", Namespace="http://imc.parus-s.ru", Order=0)]
        public GetDictionaryContentRequestBody Body;
        
        public GetDictionaryContentRequest() {
        }
        
        public GetDictionaryContentRequest(GetDictionaryContentRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class GetDictionaryContentResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="GetDictionaryContentResponse", Namespace="http://imc.parus-s.ru", Order=0)]
        public GetDictionaryContentResponseBody Body;
        
        public GetDictionaryContentResponse() {
        }
        
        public GetDictionaryContentResponse(GetDictionaryContentResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class CheckPersonalDataAndFOTRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="CheckPersonalDataAndFOT", Namespace="http://imc.parus-s.ru", Order=0)]
        public CheckPersonalDataAndFOTRequestBody Body;
        
        public CheckPersonalDataAndFOTRequest() {
        }
        
        public CheckPersonalDataAndFOTRequest(CheckPersonalDataAndFOTRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class CheckPersonalDataAndFOTResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="CheckPersonalDataAndFOTResponse", Namespace="http://imc.parus-s.ru", Order=0)]
        public CheckPersonalDataAndFOTResponseBody Body;
        
        public CheckPersonalDataAndFOTResponse() {
        }
        
        public CheckPersonalDataAndFOTResponse(CheckPersonalDataAndFOTResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class _IMC_UniversalExcangeRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="_IMC_UniversalExcange", Namespace="http://imc.parus-s.ru", Order=0)]
        public _IMC_UniversalExcangeRequestBody Body;
        
        public _IMC_UniversalExcangeRequest() {
        }
        
        public _IMC_UniversalExcangeRequest(_IMC_UniversalExcangeRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class _IMC_UniversalExcangeResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="_IMC_UniversalExcangeResponse", Namespace="http://imc.parus-s.ru", Order=0)]
        public _IMC_UniversalExcangeResponseBody Body;
        
        public _IMC_UniversalExcangeResponse() {
        }
        
        public _IMC_UniversalExcangeResponse(_IMC_UniversalExcangeResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class PutPersonsRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="PutPersons", Namespace="http://imc.parus-s.ru", Order=0)]
        public PutPersonsRequestBody Body;
        
        public PutPersonsRequest() {
        }
        
        public PutPersonsRequest(PutPersonsRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class PutPersonsResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="PutPersonsResponse", Namespace="http://imc.parus-s.ru", Order=0)]
        public PutPersonsResponseBody Body;
        
        public PutPersonsResponse() {
        }
        
        public PutPersonsResponse(PutPersonsResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class GetDictionaryRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="GetDictionary", Namespace="http://imc.parus-s.ru", Order=0)]
        public GetDictionaryRequestBody Body;
        
        public GetDictionaryRequest() {
        }
        
        public GetDictionaryRequest(GetDictionaryRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class GetDictionaryResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="GetDictionaryResponse", Namespace="http://imc.parus-s.ru", Order=0)]
        public GetDictionaryResponseBody Body;
        
        public GetDictionaryResponse() {
        }
        
        public GetDictionaryResponse(GetDictionaryResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class PutNewPersonFromXMLRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="PutNewPersonFromXML", Namespace="http://imc.parus-s.ru", Order=0)]
        public PutNewPersonFromXMLRequestBody Body;
        
        public PutNewPersonFromXMLRequest() {
        }
        
        public PutNewPersonFromXMLRequest(PutNewPersonFromXMLRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class PutNewPersonFromXMLResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="PutNewPersonFromXMLResponse", Namespace="http://imc.parus-s.ru", Order=0)]
        public PutNewPersonFromXMLResponseBody Body;
        
        public PutNewPersonFromXMLResponse() {
        }
        
        public PutNewPersonFromXMLResponse(PutNewPersonFromXMLResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class GetPersonsRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="GetPersons", Namespace="http://imc.parus-s.ru", Order=0)]
        public GetPersonsRequestBody Body;
        
        public GetPersonsRequest() {
        }
        
        public GetPersonsRequest(GetPersonsRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class GetPersonsResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="GetPersonsResponse", Namespace="http://imc.parus-s.ru", Order=0)]
        public GetPersonsResponseBody Body;
        
        public GetPersonsResponse() {
        }
        
        public GetPersonsResponse(GetPersonsResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class PutNewPersonRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="PutNewPerson", Namespace="http://imc.parus-s.ru", Order=0)]
        public PutNewPersonRequestBody Body;
        
        public PutNewPersonRequest() {
        }
        
        public PutNewPersonRequest(PutNewPersonRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class PutNewPersonResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="PutNewPersonResponse", Namespace="http://imc.parus-s.ru", Order=0)]
        public PutNewPersonResponseBody Body;
        
        public PutNewPersonResponse() {
        }
        
        public PutNewPersonResponse(PutNewPersonResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class GetDetailsOfDoctorsRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="GetDetailsOfDoctors", Namespace="http://imc.parus-s.ru", Order=0)]
        public GetDetailsOfDoctorsRequestBody Body;
        
        public GetDetailsOfDoctorsRequest() {
        }
        
        public GetDetailsOfDoctorsRequest(GetDetailsOfDoctorsRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class GetDetailsOfDoctorsResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="GetDetailsOfDoctorsResponse", Namespace="http://imc.parus-s.ru", Order=0)]
        public GetDetailsOfDoctorsResponseBody Body;
        
        public GetDetailsOfDoctorsResponse() {
        }
        
        public GetDetailsOfDoctorsResponse(GetDetailsOfDoctorsResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class MarkDocumentsToExchangeRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="MarkDocumentsToExchange", Namespace="http://imc.parus-s.ru", Order=0)]
        public MarkDocumentsToExchangeRequestBody Body;
        
        public MarkDocumentsToExchangeRequest() {
        }
        
        public MarkDocumentsToExchangeRequest(MarkDocumentsToExchangeRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class MarkDocumentsToExchangeResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="MarkDocumentsToExchangeResponse", Namespace="http://imc.parus-s.ru", Order=0)]
        public MarkDocumentsToExchangeResponseBody Body;
        
        public MarkDocumentsToExchangeResponse() {
        }
        
        public MarkDocumentsToExchangeResponse(MarkDocumentsToExchangeResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class PutCalculationsRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="PutCalculations", Namespace="http://imc.parus-s.ru", Order=0)]
        public PutCalculationsRequestBody Body;
        
        public PutCalculationsRequest() {
        }
        
        public PutCalculationsRequest(PutCalculationsRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class PutCalculationsResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="PutCalculationsResponse", Namespace="http://imc.parus-s.ru", Order=0)]
        public PutCalculationsResponseBody Body;
        
        public PutCalculationsResponse() {
        }
        
        public PutCalculationsResponse(PutCalculationsResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class UploadRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="Upload", Namespace="http://imc.parus-s.ru", Order=0)]
        public UploadRequestBody Body;
        
        public UploadRequest() {
        }
        
        public UploadRequest(UploadRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class UploadResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="UploadResponse", Namespace="http://imc.parus-s.ru", Order=0)]
        public UploadResponseBody Body;
        
        public UploadResponse() {
        }
        
        public UploadResponse(UploadResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class DownloadRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="Download", Namespace="http://imc.parus-s.ru", Order=0)]
        public DownloadRequestBody Body;
        
        public DownloadRequest() {
        }
        
        public DownloadRequest(DownloadRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class DownloadResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="DownloadResponse", Namespace="http://imc.parus-s.ru", Order=0)]
        public DownloadResponseBody Body;
        
        public DownloadResponse() {
        }
        
        public DownloadResponse(DownloadResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class UploadDataRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="UploadData", Namespace="http://imc.parus-s.ru", Order=0)]
        public UploadDataRequestBody Body;
        
        public UploadDataRequest() {
        }
        
        public UploadDataRequest(UploadDataRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class UploadDataResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="UploadDataResponse", Namespace="http://imc.parus-s.ru", Order=0)]
        public UploadDataResponseBody Body;
        
        public UploadDataResponse() {
        }
        
        public UploadDataResponse(UploadDataResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class DownloadDataRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="DownloadData", Namespace="http://imc.parus-s.ru", Order=0)]
        public DownloadDataRequestBody Body;
        
        public DownloadDataRequest() {
        }
        
        public DownloadDataRequest(DownloadDataRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class DownloadDataResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="DownloadDataResponse", Namespace="http://imc.parus-s.ru", Order=0)]
        public DownloadDataResponseBody Body;
        
        public DownloadDataResponse() {
        }
        
        public DownloadDataResponse(DownloadDataResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class GetIBParametersRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="GetIBParameters", Namespace="http://imc.parus-s.ru", Order=0)]
        public GetIBParametersRequestBody Body;
        
        public GetIBParametersRequest() {
        }
        
        public GetIBParametersRequest(GetIBParametersRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class GetIBParametersResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="GetIBParametersResponse", Namespace="http://imc.parus-s.ru", Order=0)]
        public GetIBParametersResponseBody Body;
        
        public GetIBParametersResponse() {
        }
        
        public GetIBParametersResponse(GetIBParametersResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class GetIBDataRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="GetIBData", Namespace="http://imc.parus-s.ru", Order=0)]
        public GetIBDataRequestBody Body;
        
        public GetIBDataRequest() {
        }
        
        public GetIBDataRequest(GetIBDataRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class GetIBDataResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="GetIBDataResponse", Namespace="http://imc.parus-s.ru", Order=0)]
        public GetIBDataResponseBody Body;
        
        public GetIBDataResponse() {
        }
        
        public GetIBDataResponse(GetIBDataResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class GetCommonNodsDataRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="GetCommonNodsData", Namespace="http://imc.parus-s.ru", Order=0)]
        public GetCommonNodsDataRequestBody Body;
        
        public GetCommonNodsDataRequest() {
        }
        
        public GetCommonNodsDataRequest(GetCommonNodsDataRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class GetCommonNodsDataResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="GetCommonNodsDataResponse", Namespace="http://imc.parus-s.ru", Order=0)]
        public GetCommonNodsDataResponseBody Body;
        
        public GetCommonNodsDataResponse() {
        }
        
        public GetCommonNodsDataResponse(GetCommonNodsDataResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class CreateExchangeRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="CreateExchange", Namespace="http://imc.parus-s.ru", Order=0)]
        public CreateExchangeRequestBody Body;
        
        public CreateExchangeRequest() {
        }
        
        public CreateExchangeRequest(CreateExchangeRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class CreateExchangeResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="CreateExchangeResponse", Namespace="http://imc.parus-s.ru", Order=0)]
        public CreateExchangeResponseBody Body;
        
        public CreateExchangeResponse() {
        }
        
        public CreateExchangeResponse(CreateExchangeResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class UpdateExchangeRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="UpdateExchange", Namespace="http://imc.parus-s.ru", Order=0)]
        public UpdateExchangeRequestBody Body;
        
        public UpdateExchangeRequest() {
        }
        
        public UpdateExchangeRequest(UpdateExchangeRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class UpdateExchangeResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="UpdateExchangeResponse", Namespace="http://imc.parus-s.ru", Order=0)]
        public UpdateExchangeResponseBody Body;
        
        public UpdateExchangeResponse() {
        }
        
        public UpdateExchangeResponse(UpdateExchangeResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class RegisterOnlyCatalogDataRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="RegisterOnlyCatalogData", Namespace="http://imc.parus-s.ru", Order=0)]
        public RegisterOnlyCatalogDataRequestBody Body;
        
        public RegisterOnlyCatalogDataRequest() {
        }
        
        public RegisterOnlyCatalogDataRequest(RegisterOnlyCatalogDataRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class RegisterOnlyCatalogDataResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="RegisterOnlyCatalogDataResponse", Namespace="http://imc.parus-s.ru", Order=0)]
        public RegisterOnlyCatalogDataResponseBody Body;
        
        public RegisterOnlyCatalogDataResponse() {
        }
        
        public RegisterOnlyCatalogDataResponse(RegisterOnlyCatalogDataResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class RegisterAllDataExceptCatalogsRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="RegisterAllDataExceptCatalogs", Namespace="http://imc.parus-s.ru", Order=0)]
        public RegisterAllDataExceptCatalogsRequestBody Body;
        
        public RegisterAllDataExceptCatalogsRequest() {
        }
        
        public RegisterAllDataExceptCatalogsRequest(RegisterAllDataExceptCatalogsRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class RegisterAllDataExceptCatalogsResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="RegisterAllDataExceptCatalogsResponse", Namespace="http://imc.parus-s.ru", Order=0)]
        public RegisterAllDataExceptCatalogsResponseBody Body;
        
        public RegisterAllDataExceptCatalogsResponse() {
        }
        
        public RegisterAllDataExceptCatalogsResponse(RegisterAllDataExceptCatalogsResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class GetContinuousOperationStatusRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="GetContinuousOperationStatus", Namespace="http://imc.parus-s.ru", Order=0)]
        public GetContinuousOperationStatusRequestBody Body;
        
        public GetContinuousOperationStatusRequest() {
        }
        
        public GetContinuousOperationStatusRequest(GetContinuousOperationStatusRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class GetContinuousOperationStatusResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="GetContinuousOperationStatusResponse", Namespace="http://imc.parus-s.ru", Order=0)]
        public GetContinuousOperationStatusResponseBody Body;
        
        public GetContinuousOperationStatusResponse() {
        }
        
        public GetContinuousOperationStatusResponse(GetContinuousOperationStatusResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class GetFunctionalOptionRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="GetFunctionalOption", Namespace="http://imc.parus-s.ru", Order=0)]
        public GetFunctionalOptionRequestBody Body;
        
        public GetFunctionalOptionRequest() {
        }
        
        public GetFunctionalOptionRequest(GetFunctionalOptionRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class GetFunctionalOptionResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="GetFunctionalOptionResponse", Namespace="http://imc.parus-s.ru", Order=0)]
        public GetFunctionalOptionResponseBody Body;
        
        public GetFunctionalOptionResponse() {
        }
        
        public GetFunctionalOptionResponse(GetFunctionalOptionResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class PrepareGetFileRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="PrepareGetFile", Namespace="http://imc.parus-s.ru", Order=0)]
        public PrepareGetFileRequestBody Body;
        
        public PrepareGetFileRequest() {
        }
        
        public PrepareGetFileRequest(PrepareGetFileRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class PrepareGetFileResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="PrepareGetFileResponse", Namespace="http://imc.parus-s.ru", Order=0)]
        public PrepareGetFileResponseBody Body;
        
        public PrepareGetFileResponse() {
        }
        
        public PrepareGetFileResponse(PrepareGetFileResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class GetFilePartRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="GetFilePart", Namespace="http://imc.parus-s.ru", Order=0)]
        public GetFilePartRequestBody Body;
        
        public GetFilePartRequest() {
        }
        
        public GetFilePartRequest(GetFilePartRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class GetFilePartResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="GetFilePartResponse", Namespace="http://imc.parus-s.ru", Order=0)]
        public GetFilePartResponseBody Body;
        
        public GetFilePartResponse() {
        }
        
        public GetFilePartResponse(GetFilePartResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class ReleaseFileRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="ReleaseFile", Namespace="http://imc.parus-s.ru", Order=0)]
        public ReleaseFileRequestBody Body;
        
        public ReleaseFileRequest() {
        }
        
        public ReleaseFileRequest(ReleaseFileRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class ReleaseFileResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="ReleaseFileResponse", Namespace="http://imc.parus-s.ru", Order=0)]
        public ReleaseFileResponseBody Body;
        
        public ReleaseFileResponse() {
        }
        
        public ReleaseFileResponse(ReleaseFileResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class PutFilePartRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="PutFilePart", Namespace="http://imc.parus-s.ru", Order=0)]
        public PutFilePartRequestBody Body;
        
        public PutFilePartRequest() {
        }
        
        public PutFilePartRequest(PutFilePartRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class PutFilePartResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="PutFilePartResponse", Namespace="http://imc.parus-s.ru", Order=0)]
        public PutFilePartResponseBody Body;
        
        public PutFilePartResponse() {
        }
        
        public PutFilePartResponse(PutFilePartResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class SaveFileFromPartsRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="SaveFileFromParts", Namespace="http://imc.parus-s.ru", Order=0)]
        public SaveFileFromPartsRequestBody Body;
        
        public SaveFileFromPartsRequest() {
        }
        
        public SaveFileFromPartsRequest(SaveFileFromPartsRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class SaveFileFromPartsResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="SaveFileFromPartsResponse", Namespace="http://imc.parus-s.ru", Order=0)]
        public SaveFileFromPartsResponseBody Body;
        
        public SaveFileFromPartsResponse() {
        }
        
        public SaveFileFromPartsResponse(SaveFileFromPartsResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class PutFileIntoStorageRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="PutFileIntoStorage", Namespace="http://imc.parus-s.ru", Order=0)]
        public PutFileIntoStorageRequestBody Body;
        
        public PutFileIntoStorageRequest() {
        }
        
        public PutFileIntoStorageRequest(PutFileIntoStorageRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class PutFileIntoStorageResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="PutFileIntoStorageResponse", Namespace="http://imc.parus-s.ru", Order=0)]
        public PutFileIntoStorageResponseBody Body;
        
        public PutFileIntoStorageResponse() {
        }
        
        public PutFileIntoStorageResponse(PutFileIntoStorageResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class GetFileFromStorageRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="GetFileFromStorage", Namespace="http://imc.parus-s.ru", Order=0)]
        public GetFileFromStorageRequestBody Body;
        
        public GetFileFromStorageRequest() {
        }
        
        public GetFileFromStorageRequest(GetFileFromStorageRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class GetFileFromStorageResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="GetFileFromStorageResponse", Namespace="http://imc.parus-s.ru", Order=0)]
        public GetFileFromStorageResponseBody Body;
        
        public GetFileFromStorageResponse() {
        }
        
        public GetFileFromStorageResponse(GetFileFromStorageResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class FileExistsRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="FileExists", Namespace="http://imc.parus-s.ru", Order=0)]
        public FileExistsRequestBody Body;
        
        public FileExistsRequest() {
        }
        
        public FileExistsRequest(FileExistsRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class FileExistsResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="FileExistsResponse", Namespace="http://imc.parus-s.ru", Order=0)]
        public FileExistsResponseBody Body;
        
        public FileExistsResponse() {
        }
        
        public FileExistsResponse(FileExistsResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class GetFRMRDateRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="GetFRMRDate", Namespace="http://imc.parus-s.ru", Order=0)]
        public GetFRMRDateRequestBody Body;
        
        public GetFRMRDateRequest() {
        }
        
        public GetFRMRDateRequest(GetFRMRDateRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class GetFRMRDateResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="GetFRMRDateResponse", Namespace="http://imc.parus-s.ru", Order=0)]
        public GetFRMRDateResponseBody Body;
        
        public GetFRMRDateResponse() {
        }
        
        public GetFRMRDateResponse(GetFRMRDateResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class EGISZ_getInfoFRMRRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="EGISZ_getInfoFRMR", Namespace="http://imc.parus-s.ru", Order=0)]
        public EGISZ_getInfoFRMRRequestBody Body;
        
        public EGISZ_getInfoFRMRRequest() {
        }
        
        public EGISZ_getInfoFRMRRequest(EGISZ_getInfoFRMRRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class EGISZ_getInfoFRMRResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="EGISZ_getInfoFRMRResponse", Namespace="http://imc.parus-s.ru", Order=0)]
        public EGISZ_getInfoFRMRResponseBody Body;
        
        public EGISZ_getInfoFRMRResponse() {
        }
        
        public EGISZ_getInfoFRMRResponse(EGISZ_getInfoFRMRResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class IMC_DownloadUserRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="IMC_DownloadUser", Namespace="http://imc.parus-s.ru", Order=0)]
        public IMC_DownloadUserRequestBody Body;
        
        public IMC_DownloadUserRequest() {
        }
        
        public IMC_DownloadUserRequest(IMC_DownloadUserRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class IMC_DownloadUserResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="IMC_DownloadUserResponse", Namespace="http://imc.parus-s.ru", Order=0)]
        public IMC_DownloadUserResponseBody Body;
        
        public IMC_DownloadUserResponse() {
        }
        
        public IMC_DownloadUserResponse(IMC_DownloadUserResponseBody Body) {
            this.Body = Body;
        }
    }
}

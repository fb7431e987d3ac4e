// Request and response bodies of ExchangePortType (the ones not in COMImplementation.Generated_Code.cs
// and IMC_DownloadUserRequestBody.cs). Members are written in Order sequence, in the order the client
// assigns them; a response body has @return first, then the out/ref members.
namespace TelnoVik.KZ.COM.Mtbz {
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://imc.parus-s.ru")]
    public partial class ConvertXMLToMetadataRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public byte[] XML_Fail;
        
        public ConvertXMLToMetadataRequestBody() {
        }
        
        public ConvertXMLToMetadataRequestBody(byte[] XML_Fail) {
            this.XML_Fail = XML_Fail;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://imc.parus-s.ru")]
    public partial class ConvertXMLToMetadataResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public string @return;
        
        public ConvertXMLToMetadataResponseBody() {
        }
        
        public ConvertXMLToMetadataResponseBody(string @return) {
            this.@return = @return;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://imc.parus-s.ru")]
    public partial class GetCalculationsRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public System.Nullable<long> CodeLPU;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string Date;
        
        public GetCalculationsRequestBody() {
        }
        
        public GetCalculationsRequestBody(System.Nullable<long> CodeLPU, string Date) {
            this.CodeLPU = CodeLPU;
            this.Date = Date;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://imc.parus-s.ru")]
    public partial class GetCalculationsResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public byte[] @return;
        
        public GetCalculationsResponseBody() {
        }
        
        public GetCalculationsResponseBody(byte[] @return) {
            this.@return = @return;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://imc.parus-s.ru")]
    public partial class EGIZ_2017_Pasport_getRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public System.Nullable<long> CodeLPU;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public bool CreateDocuments;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public bool FillDepartments;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public byte[] ZippedFile;
        
        public EGIZ_2017_Pasport_getRequestBody() {
        }
        
        public EGIZ_2017_Pasport_getRequestBody(System.Nullable<long> CodeLPU, bool CreateDocuments, bool FillDepartments, byte[] ZippedFile) {
            this.CodeLPU = CodeLPU;
            this.CreateDocuments = CreateDocuments;
            this.FillDepartments = FillDepartments;
            this.ZippedFile = ZippedFile;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://imc.parus-s.ru")]
    public partial class EGIZ_2017_Pasport_getResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public byte[] @return;
        
        public EGIZ_2017_Pasport_getResponseBody() {
        }
        
        public EGIZ_2017_Pasport_getResponseBody(byte[] @return) {
            this.@return = @return;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://imc.parus-s.ru")]
    public partial class ConvertDOCTORS_OFFICFUNRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public long CodeLPU;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public byte[] ZIP_FAIL;
        
        public ConvertDOCTORS_OFFICFUNRequestBody() {
        }
        
        public ConvertDOCTORS_OFFICFUNRequestBody(long CodeLPU, byte[] ZIP_FAIL) {
            this.CodeLPU = CodeLPU;
            this.ZIP_FAIL = ZIP_FAIL;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://imc.parus-s.ru")]
    public partial class ConvertDOCTORS_OFFICFUNResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public string @return;
        
        public ConvertDOCTORS_OFFICFUNResponseBody() {
        }
        
        public ConvertDOCTORS_OFFICFUNResponseBody(string @return) {
            this.@return = @return;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://imc.parus-s.ru")]
    public partial class GetUUID_PersonNumberRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string PensionNumber;
        
        public GetUUID_PersonNumberRequestBody() {
        }
        
        public GetUUID_PersonNumberRequestBody(string PensionNumber) {
            this.PensionNumber = PensionNumber;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://imc.parus-s.ru")]
    public partial class GetUUID_PersonNumberResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public string @return;
        
        public GetUUID_PersonNumberResponseBody() {
        }
        
        public GetUUID_PersonNumberResponseBody(string @return) {
            this.@return = @return;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://imc.parus-s.ru")]
    public partial class GetOrganizationStructureRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public long KodLpu;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public System.Nullable<bool> OnlyChanges;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string ConfigName;
        
        public GetOrganizationStructureRequestBody() {
        }
        
        public GetOrganizationStructureRequestBody(long KodLpu, System.Nullable<bool> OnlyChanges, string ConfigName) {
            this.KodLpu = KodLpu;
            this.OnlyChanges = OnlyChanges;
            this.ConfigName = ConfigName;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://imc.parus-s.ru")]
    public partial class GetOrganizationStructureResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public byte[] @return;
        
        public GetOrganizationStructureResponseBody() {
        }
        
        public GetOrganizationStructureResponseBody(byte[] @return) {
            this.@return = @return;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://imc.parus-s.ru")]
    public partial class GetDictionaryContentRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string Object;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string OrgUUID;
        
        public GetDictionaryContentRequestBody() {
        }
        
        public GetDictionaryContentRequestBody(string Object, string OrgUUID) {
            this.Object = Object;
            this.OrgUUID = OrgUUID;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://imc.parus-s.ru")]
    public partial class GetDictionaryContentResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public TelnoVik.KZ.COM.Mtbz.File @return;
        
        public GetDictionaryContentResponseBody() {
        }
        
        public GetDictionaryContentResponseBody(TelnoVik.KZ.COM.Mtbz.File @return) {
            this.@return = @return;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://imc.parus-s.ru")]
    public partial class CheckPersonalDataAndFOTRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public byte[] ZippedFile;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string Date;
        
        public CheckPersonalDataAndFOTRequestBody() {
        }
        
        public CheckPersonalDataAndFOTRequestBody(byte[] ZippedFile, string Date) {
            this.ZippedFile = ZippedFile;
            this.Date = Date;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://imc.parus-s.ru")]
    public partial class CheckPersonalDataAndFOTResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public bool @return;
        
        public CheckPersonalDataAndFOTResponseBody() {
        }
        
        public CheckPersonalDataAndFOTResponseBody(bool @return) {
            this.@return = @return;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://imc.parus-s.ru")]
    public partial class _IMC_UniversalExcangeRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public byte[] FileRules;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string NamePlan;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string NameUzel;
        
        public _IMC_UniversalExcangeRequestBody() {
        }
        
        public _IMC_UniversalExcangeRequestBody(byte[] FileRules, string NamePlan, string NameUzel) {
            this.FileRules = FileRules;
            this.NamePlan = NamePlan;
            this.NameUzel = NameUzel;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://imc.parus-s.ru")]
    public partial class _IMC_UniversalExcangeResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public byte[] @return;
        
        public _IMC_UniversalExcangeResponseBody() {
        }
        
        public _IMC_UniversalExcangeResponseBody(byte[] @return) {
            this.@return = @return;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://imc.parus-s.ru")]
    public partial class PutPersonsRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public System.Nullable<long> CodeLPU;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public byte[] ZippedFile;
        
        public PutPersonsRequestBody() {
        }
        
        public PutPersonsRequestBody(System.Nullable<long> CodeLPU, byte[] ZippedFile) {
            this.CodeLPU = CodeLPU;
            this.ZippedFile = ZippedFile;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://imc.parus-s.ru")]
    public partial class PutPersonsResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public byte[] @return;
        
        public PutPersonsResponseBody() {
        }
        
        public PutPersonsResponseBody(byte[] @return) {
            this.@return = @return;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://imc.parus-s.ru")]
    public partial class GetDictionaryRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string Name_Dictionary;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public long KodLpu;
        
        public GetDictionaryRequestBody() {
        }
        
        public GetDictionaryRequestBody(string Name_Dictionary, long KodLpu) {
            this.Name_Dictionary = Name_Dictionary;
            this.KodLpu = KodLpu;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://imc.parus-s.ru")]
    public partial class GetDictionaryResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public byte[] @return;
        
        public GetDictionaryResponseBody() {
        }
        
        public GetDictionaryResponseBody(byte[] @return) {
            this.@return = @return;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://imc.parus-s.ru")]
    public partial class PutNewPersonFromXMLRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public byte[] XML_Fail;
        
        public PutNewPersonFromXMLRequestBody() {
        }
        
        public PutNewPersonFromXMLRequestBody(byte[] XML_Fail) {
            this.XML_Fail = XML_Fail;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://imc.parus-s.ru")]
    public partial class PutNewPersonFromXMLResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public string @return;
        
        public PutNewPersonFromXMLResponseBody() {
        }
        
        public PutNewPersonFromXMLResponseBody(string @return) {
            this.@return = @return;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://imc.parus-s.ru")]
    public partial class GetPersonsRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string CodeLPU;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public bool OnlyActual;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public byte[] ZippedFile;
        
        public GetPersonsRequestBody() {
        }
        
        public GetPersonsRequestBody(string CodeLPU, bool OnlyActual, byte[] ZippedFile) {
            this.CodeLPU = CodeLPU;
            this.OnlyActual = OnlyActual;
            this.ZippedFile = ZippedFile;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://imc.parus-s.ru")]
    public partial class GetPersonsResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public byte[] @return;
        
        public GetPersonsResponseBody() {
        }
        
        public GetPersonsResponseBody(byte[] @return) {
            this.@return = @return;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://imc.parus-s.ru")]
    public partial class PutNewPersonRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string PensionNumber;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string Surname;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string Name;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string LastName;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=4)]
        public int Sex;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=5)]
        public string DateBirtday;
        
        public PutNewPersonRequestBody() {
        }
        
        public PutNewPersonRequestBody(string PensionNumber, string Surname, string Name, string LastName, int Sex, string DateBirtday) {
            this.PensionNumber = PensionNumber;
            this.Surname = Surname;
            this.Name = Name;
            this.LastName = LastName;
            this.Sex = Sex;
            this.DateBirtday = DateBirtday;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://imc.parus-s.ru")]
    public partial class PutNewPersonResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public string @return;
        
        public PutNewPersonResponseBody() {
        }
        
        public PutNewPersonResponseBody(string @return) {
            this.@return = @return;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://imc.parus-s.ru")]
    public partial class GetDetailsOfDoctorsRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public bool OnlyActual;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public System.Nullable<long> CodeLPU;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public bool Subordinated;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=3)]
        public bool OnlyUniversity;
        
        public GetDetailsOfDoctorsRequestBody() {
        }
        
        public GetDetailsOfDoctorsRequestBody(bool OnlyActual, System.Nullable<long> CodeLPU, bool Subordinated, bool OnlyUniversity) {
            this.OnlyActual = OnlyActual;
            this.CodeLPU = CodeLPU;
            this.Subordinated = Subordinated;
            this.OnlyUniversity = OnlyUniversity;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://imc.parus-s.ru")]
    public partial class GetDetailsOfDoctorsResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public string @return;
        
        public GetDetailsOfDoctorsResponseBody() {
        }
        
        public GetDetailsOfDoctorsResponseBody(string @return) {
            this.@return = @return;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://imc.parus-s.ru")]
    public partial class MarkDocumentsToExchangeRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public byte[] ZippedFile;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string DateBegin;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string DateEnd;
        
        public MarkDocumentsToExchangeRequestBody() {
        }
        
        public MarkDocumentsToExchangeRequestBody(byte[] ZippedFile, string DateBegin, string DateEnd) {
            this.ZippedFile = ZippedFile;
            this.DateBegin = DateBegin;
            this.DateEnd = DateEnd;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://imc.parus-s.ru")]
    public partial class MarkDocumentsToExchangeResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public bool @return;
        
        public MarkDocumentsToExchangeResponseBody() {
        }
        
        public MarkDocumentsToExchangeResponseBody(bool @return) {
            this.@return = @return;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://imc.parus-s.ru")]
    public partial class PutCalculationsRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public System.Nullable<long> CodeLPU;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string Date;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public byte[] ZippedFile;
        
        public PutCalculationsRequestBody() {
        }
        
        public PutCalculationsRequestBody(System.Nullable<long> CodeLPU, string Date, byte[] ZippedFile) {
            this.CodeLPU = CodeLPU;
            this.Date = Date;
            this.ZippedFile = ZippedFile;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://imc.parus-s.ru")]
    public partial class PutCalculationsResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public byte[] @return;
        
        public PutCalculationsResponseBody() {
        }
        
        public PutCalculationsResponseBody(byte[] @return) {
            this.@return = @return;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://imc.parus-s.ru")]
    public partial class UploadRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string ExchangePlanName;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string NodeCode;
        
        public UploadRequestBody() {
        }
        
        public UploadRequestBody(string ExchangePlanName, string NodeCode) {
            this.ExchangePlanName = ExchangePlanName;
            this.NodeCode = NodeCode;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://imc.parus-s.ru")]
    public partial class UploadResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public string @return;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public byte[] Data;
        
        public UploadResponseBody() {
        }
        
        public UploadResponseBody(string @return, byte[] Data) {
            this.@return = @return;
            this.Data = Data;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://imc.parus-s.ru")]
    public partial class DownloadRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string ExchangePlanName;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string NodeCode;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public byte[] Data;
        
        public DownloadRequestBody() {
        }
        
        public DownloadRequestBody(string ExchangePlanName, string NodeCode, byte[] Data) {
            this.ExchangePlanName = ExchangePlanName;
            this.NodeCode = NodeCode;
            this.Data = Data;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://imc.parus-s.ru")]
    public partial class DownloadResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public string @return;
        
        public DownloadResponseBody() {
        }
        
        public DownloadResponseBody(string @return) {
            this.@return = @return;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://imc.parus-s.ru")]
    public partial class GetIBDataRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string TableName;
        
        public GetIBDataRequestBody() {
        }
        
        public GetIBDataRequestBody(string TableName) {
            this.TableName = TableName;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://imc.parus-s.ru")]
    public partial class GetIBDataResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public string @return;
        
        public GetIBDataResponseBody() {
        }
        
        public GetIBDataResponseBody(string @return) {
            this.@return = @return;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://imc.parus-s.ru")]
    public partial class GetCommonNodsDataRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string ExchangePlanName;
        
        public GetCommonNodsDataRequestBody() {
        }
        
        public GetCommonNodsDataRequestBody(string ExchangePlanName) {
            this.ExchangePlanName = ExchangePlanName;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://imc.parus-s.ru")]
    public partial class GetCommonNodsDataResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public string @return;
        
        public GetCommonNodsDataResponseBody() {
        }
        
        public GetCommonNodsDataResponseBody(string @return) {
            this.@return = @return;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://imc.parus-s.ru")]
    public partial class CreateExchangeResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public string @return;
        
        public CreateExchangeResponseBody() {
        }
        
        public CreateExchangeResponseBody(string @return) {
            this.@return = @return;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://imc.parus-s.ru")]
    public partial class UpdateExchangeResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public string @return;
        
        public UpdateExchangeResponseBody() {
        }
        
        public UpdateExchangeResponseBody(string @return) {
            this.@return = @return;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://imc.parus-s.ru")]
    public partial class RegisterAllDataExceptCatalogsResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public string @return;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public bool ContinuousOperation;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public string Operation;
        
        public RegisterAllDataExceptCatalogsResponseBody() {
        }
        
        public RegisterAllDataExceptCatalogsResponseBody(string @return, bool ContinuousOperation, string Operation) {
            this.@return = @return;
            this.ContinuousOperation = ContinuousOperation;
            this.Operation = Operation;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://imc.parus-s.ru")]
    public partial class GetContinuousOperationStatusRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string Operation;
        
        public GetContinuousOperationStatusRequestBody() {
        }
        
        public GetContinuousOperationStatusRequestBody(string Operation) {
            this.Operation = Operation;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://imc.parus-s.ru")]
    public partial class GetContinuousOperationStatusResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public string @return;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public string ResultMessage;
        
        public GetContinuousOperationStatusResponseBody() {
        }
        
        public GetContinuousOperationStatusResponseBody(string @return, string ResultMessage) {
            this.@return = @return;
            this.ResultMessage = ResultMessage;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://imc.parus-s.ru")]
    public partial class GetFunctionalOptionRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string Name;
        
        public GetFunctionalOptionRequestBody() {
        }
        
        public GetFunctionalOptionRequestBody(string Name) {
            this.Name = Name;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://imc.parus-s.ru")]
    public partial class GetFunctionalOptionResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public bool @return;
        
        public GetFunctionalOptionResponseBody() {
        }
        
        public GetFunctionalOptionResponseBody(bool @return) {
            this.@return = @return;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://imc.parus-s.ru")]
    public partial class PrepareGetFileRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string FileId;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public decimal BlockSize;
        
        public PrepareGetFileRequestBody() {
        }
        
        public PrepareGetFileRequestBody(string FileId, decimal BlockSize) {
            this.FileId = FileId;
            this.BlockSize = BlockSize;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://imc.parus-s.ru")]
    public partial class PrepareGetFileResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public string @return;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public string TransferId;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public int PartQuantity;
        
        public PrepareGetFileResponseBody() {
        }
        
        public PrepareGetFileResponseBody(string @return, string TransferId, int PartQuantity) {
            this.@return = @return;
            this.TransferId = TransferId;
            this.PartQuantity = PartQuantity;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://imc.parus-s.ru")]
    public partial class GetFilePartRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string TransferId;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public int PartNumber;
        
        public GetFilePartRequestBody() {
        }
        
        public GetFilePartRequestBody(string TransferId, int PartNumber) {
            this.TransferId = TransferId;
            this.PartNumber = PartNumber;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://imc.parus-s.ru")]
    public partial class GetFilePartResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public string @return;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public byte[] PartData;
        
        public GetFilePartResponseBody() {
        }
        
        public GetFilePartResponseBody(string @return, byte[] PartData) {
            this.@return = @return;
            this.PartData = PartData;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://imc.parus-s.ru")]
    public partial class ReleaseFileRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string TransferId;
        
        public ReleaseFileRequestBody() {
        }
        
        public ReleaseFileRequestBody(string TransferId) {
            this.TransferId = TransferId;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://imc.parus-s.ru")]
    public partial class ReleaseFileResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public string @return;
        
        public ReleaseFileResponseBody() {
        }
        
        public ReleaseFileResponseBody(string @return) {
            this.@return = @return;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://imc.parus-s.ru")]
    public partial class PutFilePartRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string TransferId;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public System.Nullable<int> PartNumber;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public byte[] PartData;
        
        public PutFilePartRequestBody() {
        }
        
        public PutFilePartRequestBody(string TransferId, System.Nullable<int> PartNumber, byte[] PartData) {
            this.TransferId = TransferId;
            this.PartNumber = PartNumber;
            this.PartData = PartData;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://imc.parus-s.ru")]
    public partial class PutFilePartResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public string @return;
        
        public PutFilePartResponseBody() {
        }
        
        public PutFilePartResponseBody(string @return) {
            this.@return = @return;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://imc.parus-s.ru")]
    public partial class SaveFileFromPartsRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string TransferId;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public int PartQuantity;
        
        public SaveFileFromPartsRequestBody() {
        }
        
        public SaveFileFromPartsRequestBody(string TransferId, int PartQuantity) {
            this.TransferId = TransferId;
            this.PartQuantity = PartQuantity;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://imc.parus-s.ru")]
    public partial class SaveFileFromPartsResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public string @return;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public string FileId;
        
        public SaveFileFromPartsResponseBody() {
        }
        
        public SaveFileFromPartsResponseBody(string @return, string FileId) {
            this.@return = @return;
            this.FileId = FileId;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://imc.parus-s.ru")]
    public partial class PutFileIntoStorageRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string FileName;
        
        public PutFileIntoStorageRequestBody() {
        }
        
        public PutFileIntoStorageRequestBody(string FileName) {
            this.FileName = FileName;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://imc.parus-s.ru")]
    public partial class PutFileIntoStorageResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public string @return;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public string FileId;
        
        public PutFileIntoStorageResponseBody() {
        }
        
        public PutFileIntoStorageResponseBody(string @return, string FileId) {
            this.@return = @return;
            this.FileId = FileId;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://imc.parus-s.ru")]
    public partial class GetFileFromStorageRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string FileId;
        
        public GetFileFromStorageRequestBody() {
        }
        
        public GetFileFromStorageRequestBody(string FileId) {
            this.FileId = FileId;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://imc.parus-s.ru")]
    public partial class GetFileFromStorageResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public string @return;
        
        public GetFileFromStorageResponseBody() {
        }
        
        public GetFileFromStorageResponseBody(string @return) {
            this.@return = @return;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://imc.parus-s.ru")]
    public partial class FileExistsRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string FileName;
        
        public FileExistsRequestBody() {
        }
        
        public FileExistsRequestBody(string FileName) {
            this.FileName = FileName;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://imc.parus-s.ru")]
    public partial class FileExistsResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public bool @return;
        
        public FileExistsResponseBody() {
        }
        
        public FileExistsResponseBody(bool @return) {
            this.@return = @return;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://imc.parus-s.ru")]
    public partial class GetFRMRDateRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public byte[] DataFile;
        
        public GetFRMRDateRequestBody() {
        }
        
        public GetFRMRDateRequestBody(byte[] DataFile) {
            this.DataFile = DataFile;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://imc.parus-s.ru")]
    public partial class GetFRMRDateResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public string @return;
        
        public GetFRMRDateResponseBody() {
        }
        
        public GetFRMRDateResponseBody(string @return) {
            this.@return = @return;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://imc.parus-s.ru")]
    public partial class EGISZ_getInfoFRMRRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public byte[] DataFile;
        
        public EGISZ_getInfoFRMRRequestBody() {
        }
        
        public EGISZ_getInfoFRMRRequestBody(byte[] DataFile) {
            this.DataFile = DataFile;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://imc.parus-s.ru")]
    public partial class EGISZ_getInfoFRMRResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public string @return;
        
        public EGISZ_getInfoFRMRResponseBody() {
        }
        
        public EGISZ_getInfoFRMRResponseBody(string @return) {
            this.@return = @return;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://imc.parus-s.ru")]
    public partial class IMC_DownloadUserResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public string @return;
        
        public IMC_DownloadUserResponseBody() {
        }
        
        public IMC_DownloadUserResponseBody(string @return) {
            this.@return = @return;
        }
    }
}

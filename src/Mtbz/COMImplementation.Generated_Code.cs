/*
 * Defines the serializable message bodies for a SOAP data-exchange service, as request/response
 * pairs for UploadData, DownloadData, GetIBParameters and RegisterOnlyCatalogData, plus request
 * bodies for CreateExchange, UpdateExchange and RegisterAllDataExceptCatalogs. Each class is a
 * plain bag of public fields with data-contract attributes, and the serializer writes each field
 * as an XML element in the contract namespace, in the sequence set by its Order value. Callers
 * fill a request, either through the full constructor or by assigning fields, and hand it to the
 * service proxy. The reply is read back into the matching response class, whose @return field and
 * repeated fields such as Operation carry the outcome. The instances share no state, and no call
 * order is required beyond building a request before sending it.
 */
namespace TelnoVik.KZ.COM.Mtbz {
    
    
    /// <summary>
    /// Upload request body. The Order values 0–5 fix the element sequence on the wire, so
    /// renumbering or inserting a member changes the XML the service receives.
    /// </summary>
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    [global::System.Runtime.Serialization.DataContractAttribute(Namespace="http://imc.parus-s.ru")]
    public class UploadDataRequestBody {
        
        /// <summary>
        /// With EmitDefaultValue=false, a null ExchangePlanName is left out of the XML entirely
        /// rather than sent as an empty or nil element. The same applies to NodeCode below.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string ExchangePlanName;
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string NodeCode;
        
        /// <summary>
        /// No EmitDefaultValue here, so a null FileID is still written, as an element marked nil.
        /// The service therefore always sees a FileID element, even when the value is null.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public string FileID;
        
        /// <summary>
        /// Nullable so that "not set" can be sent: null serializes as a nil element, while true or
        /// false are written as values. This differs from the plain bool used by the Register*
        /// bodies.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=3)]
        public System.Nullable<bool> ContinuousOperation;
        
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=4)]
        public string Operation;
        
        /// <summary>
        /// A plain bool that is always serialized, because it has no EmitDefaultValue=false. A
        /// value of false is written explicitly rather than omitted.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=5)]
        public bool ContinuousOperationAllowed;
        
        /// <summary>
        /// Parameterless constructor, so a caller can create the body and assign only the fields it
        /// needs. Fields not assigned keep their defaults: null for strings and the nullable, false
        /// for the bool.
        /// </summary>
        public UploadDataRequestBody() {
        }
        
        /// <summary>
        /// Parameter names match the field names exactly. That is why each assignment below needs
        /// "this." to reach the field.
        /// </summary>
        public UploadDataRequestBody(string ExchangePlanName, string NodeCode, string FileID, System.Nullable<bool> ContinuousOperation, string Operation, bool ContinuousOperationAllowed) {
            // Without the "this." prefix, each assignment would just copy the parameter onto
            // itself and leave the field unset.
            this.ExchangePlanName = ExchangePlanName;
            this.NodeCode = NodeCode;
            this.FileID = FileID;
            this.ContinuousOperation = ContinuousOperation;
            this.Operation = Operation;
            this.ContinuousOperationAllowed = ContinuousOperationAllowed;
        }
    }

    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    [global::System.Runtime.Serialization.DataContractAttribute(Namespace="http://imc.parus-s.ru")]
    public class UploadDataResponseBody {
        
        /// <summary>
        /// The @ prefix lets the C# keyword serve as a field name. The serialized element name is
        /// "return", since @ is not part of the identifier.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public string @return;
        
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public string FileID;
        
        /// <summary>
        /// Nullable in the response, so a reply that sends this element as nil, or leaves it out,
        /// comes back as null rather than false.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public System.Nullable<bool> ContinuousOperation;
        
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=3)]
        public string Operation;
        
        public UploadDataResponseBody() {
        }
        
        public UploadDataResponseBody(string @return, string FileID, System.Nullable<bool> ContinuousOperation, string Operation) {
            this.@return = @return;
            this.FileID = FileID;
            this.ContinuousOperation = ContinuousOperation;
            this.Operation = Operation;
        }
    }

    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    [global::System.Runtime.Serialization.DataContractAttribute(Namespace="http://imc.parus-s.ru")]
    public class DownloadDataRequestBody {
        
        /// <summary>
        /// Unlike the upload request, FileID in the download request also carries
        /// EmitDefaultValue=false (Order 2). So a null FileID is left out of the XML here instead
        /// of being sent as nil.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string ExchangePlanName;
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string NodeCode;
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string FileID;
        
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=3)]
        public System.Nullable<bool> ContinuousOperation;
        
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=4)]
        public string Operation;
        
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=5)]
        public bool ContinuousOperationAllowed;
        
        public DownloadDataRequestBody() {
        }
        
        public DownloadDataRequestBody(string ExchangePlanName, string NodeCode, string FileID, System.Nullable<bool> ContinuousOperation, string Operation, bool ContinuousOperationAllowed) {
            this.ExchangePlanName = ExchangePlanName;
            this.NodeCode = NodeCode;
            this.FileID = FileID;
            this.ContinuousOperation = ContinuousOperation;
            this.Operation = Operation;
            this.ContinuousOperationAllowed = ContinuousOperationAllowed;
        }
    }

    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    [global::System.Runtime.Serialization.DataContractAttribute(Namespace="http://imc.parus-s.ru")]
    public class DownloadDataResponseBody {
        
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public string @return;
        
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public System.Nullable<bool> ContinuousOperation;
        
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public string Operation;
        
        public DownloadDataResponseBody() {
        }
        
        public DownloadDataResponseBody(string @return, System.Nullable<bool> ContinuousOperation, string Operation) {
            this.@return = @return;
            this.ContinuousOperation = ContinuousOperation;
            this.Operation = Operation;
        }
    }

    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    [global::System.Runtime.Serialization.DataContractAttribute(Namespace="http://imc.parus-s.ru")]
    public class GetIBParametersRequestBody {
        
        /// <summary>
        /// ExchangePlanName is dropped from the XML when null. NodeCode and ResultMessage have no
        /// such flag, so they are always written, as nil when null.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string ExchangePlanName;
        
        /// <summary>
        /// NodeCode is always written here, whereas in most of the other request bodies it is
        /// omitted when null. This difference changes the XML produced for a null node code.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public string NodeCode;
        
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public string ResultMessage;
        
        public GetIBParametersRequestBody() {
        }
        
        public GetIBParametersRequestBody(string ExchangePlanName, string NodeCode, string ResultMessage) {
            this.ExchangePlanName = ExchangePlanName;
            this.NodeCode = NodeCode;
            this.ResultMessage = ResultMessage;
        }
    }

    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    [global::System.Runtime.Serialization.DataContractAttribute(Namespace="http://imc.parus-s.ru")]
    public class GetIBParametersResponseBody {
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string @return;
        
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public string ResultMessage;
        
        public GetIBParametersResponseBody() {
        }
        
        public GetIBParametersResponseBody(string @return, string ResultMessage) {
            this.@return = @return;
            this.ResultMessage = ResultMessage;
        }
    }

    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    [global::System.Runtime.Serialization.DataContractAttribute(Namespace="http://imc.parus-s.ru")]
    public class CreateExchangeRequestBody {
        
        /// <summary>
        /// All four CreateExchange fields have EmitDefaultValue=false. Any combination of them can
        /// be null, and each null one is simply absent from the request.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string ExchangePlanName;
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string Parameters;
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string FilterSettings;
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string AdditionalSettings;
        
        public CreateExchangeRequestBody() {
        }
        
        /// <summary>
        /// The arguments map one-to-one onto the fields of the same names. Order in the XML comes
        /// from the attributes, not from this parameter order.
        /// </summary>
        public CreateExchangeRequestBody(string ExchangePlanName, string Parameters, string FilterSettings, string AdditionalSettings) {
            this.ExchangePlanName = ExchangePlanName;
            this.Parameters = Parameters;
            this.FilterSettings = FilterSettings;
            this.AdditionalSettings = AdditionalSettings;
        }
    }

    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    [global::System.Runtime.Serialization.DataContractAttribute(Namespace="http://imc.parus-s.ru")]
    public class UpdateExchangeRequestBody {
        
        /// <summary>
        /// All three UpdateExchange fields are left out of the XML when null, so sending an
        /// instance with only NodeCode set produces a single element.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string ExchangePlanName;
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string NodeCode;
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string AdditionalSettings;
        
        public UpdateExchangeRequestBody() {
        }
        
        public UpdateExchangeRequestBody(string ExchangePlanName, string NodeCode, string AdditionalSettings) {
            this.ExchangePlanName = ExchangePlanName;
            this.NodeCode = NodeCode;
            this.AdditionalSettings = AdditionalSettings;
        }
    }

    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    [global::System.Runtime.Serialization.DataContractAttribute(Namespace="http://imc.parus-s.ru")]
    public class RegisterOnlyCatalogDataRequestBody {
        
        /// <summary>
        /// ExchangePlanName and NodeCode are omitted when null. ContinuousOperation, a non-nullable
        /// bool, is always written.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string ExchangePlanName;
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string NodeCode;
        
        /// <summary>
        /// A plain bool rather than the nullable used by the upload and download bodies, so this
        /// request cannot express "unset". Both false and true are sent explicitly.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public bool ContinuousOperation;
        
        public RegisterOnlyCatalogDataRequestBody() {
        }
        
        public RegisterOnlyCatalogDataRequestBody(string ExchangePlanName, string NodeCode, bool ContinuousOperation) {
            this.ExchangePlanName = ExchangePlanName;
            this.NodeCode = NodeCode;
            this.ContinuousOperation = ContinuousOperation;
        }
    }

    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    [global::System.Runtime.Serialization.DataContractAttribute(Namespace="http://imc.parus-s.ru")]
    public class RegisterOnlyCatalogDataResponseBody {
        
        /// <summary>
        /// In this response, ContinuousOperation is a non-nullable bool at Order 1. A reply without
        /// that element leaves it at false, which is indistinguishable from an explicit false.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public string @return;
        
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public bool ContinuousOperation;
        
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public string Operation;
        
        public RegisterOnlyCatalogDataResponseBody() {
        }
        
        public RegisterOnlyCatalogDataResponseBody(string @return, bool ContinuousOperation, string Operation) {
            this.@return = @return;
            this.ContinuousOperation = ContinuousOperation;
            this.Operation = Operation;
        }
    }

    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    [global::System.Runtime.Serialization.DataContractAttribute(Namespace="http://imc.parus-s.ru")]
    public class RegisterAllDataExceptCatalogsRequestBody {
        
        /// <summary>
        /// Same layout as the catalog-only registration request: the two strings are dropped when
        /// null, and the bool at Order 2 is always sent.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string ExchangePlanName;
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string NodeCode;
        
        /// <summary>
        /// Always serialized. With the default constructor and no assignment, false is sent.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public bool ContinuousOperation;
        
        public RegisterAllDataExceptCatalogsRequestBody() {
        }
        
        /// <summary>
        /// Assigns all three fields in one step. The "this." prefixes are required because the
        /// parameters share the field names.
        /// </summary>
        public RegisterAllDataExceptCatalogsRequestBody(string ExchangePlanName, string NodeCode, bool ContinuousOperation) {
            this.ExchangePlanName = ExchangePlanName;
            this.NodeCode = NodeCode;
            this.ContinuousOperation = ContinuousOperation;
        }
    }
}

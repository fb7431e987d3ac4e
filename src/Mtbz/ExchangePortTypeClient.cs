namespace TelnoVik.KZ.COM.Mtbz {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class ExchangePortTypeClient : System.ServiceModel.ClientBase<ExchangePortType>, ExchangePortType {
        public ExchangePortTypeClient() {
        }
        public ExchangePortTypeClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        public ExchangePortTypeClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        public ExchangePortTypeClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        public ExchangePortTypeClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ConvertXMLToMetadataResponse ExchangePortType.ConvertXMLToMetadata(ConvertXMLToMetadataRequest request) {
            return base.Channel.ConvertXMLToMetadata(request);
        }
        
        public string ConvertXMLToMetadata(byte[] XML_Fail) {
            ConvertXMLToMetadataRequest inValue = new ConvertXMLToMetadataRequest();
            inValue.Body = new ConvertXMLToMetadataRequestBody();
            inValue.Body.XML_Fail = XML_Fail;
            ConvertXMLToMetadataResponse retVal = ((ExchangePortType)(this)).ConvertXMLToMetadata(inValue);
            return retVal.Body.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetCalculationsResponse ExchangePortType.GetCalculations(GetCalculationsRequest request) {
            return base.Channel.GetCalculations(request);
        }
        
        public byte[] GetCalculations(System.Nullable<long> CodeLPU, string Date) {
            GetCalculationsRequest inValue = new GetCalculationsRequest();
            inValue.Body = new GetCalculationsRequestBody();
            inValue.Body.CodeLPU = CodeLPU;
            inValue.Body.Date = Date;
            GetCalculationsResponse retVal = ((ExchangePortType)(this)).GetCalculations(inValue);
            return retVal.Body.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        EGIZ_2017_Pasport_getResponse ExchangePortType.EGIZ_2017_Pasport_get(EGIZ_2017_Pasport_getRequest request) {
            return base.Channel.EGIZ_2017_Pasport_get(request);
        }
        
        public byte[] EGIZ_2017_Pasport_get(System.Nullable<long> CodeLPU, bool CreateDocuments, bool FillDepartments, byte[] ZippedFile) {
            EGIZ_2017_Pasport_getRequest inValue = new EGIZ_2017_Pasport_getRequest();
            inValue.Body = new EGIZ_2017_Pasport_getRequestBody();
            inValue.Body.CodeLPU = CodeLPU;
            inValue.Body.CreateDocuments = CreateDocuments;
            inValue.Body.FillDepartments = FillDepartments;
            inValue.Body.ZippedFile = ZippedFile;
            EGIZ_2017_Pasport_getResponse retVal = ((ExchangePortType)(this)).EGIZ_2017_Pasport_get(inValue);
            return retVal.Body.@return;
        }
        
        public byte[] GetStartUpFirstFile(long OrgCode, System.DateTime CutDate) {
            return base.Channel.GetStartUpFirstFile(OrgCode, CutDate);
        }
        
        public byte[] GetListOfDoctors(bool OnlyActual, System.Nullable<long> CodeLPU, bool Subordinated, bool OnlyUniversity, System.Nullable<bool> OnlyChanges, string ConfigName) {
            return base.Channel.GetListOfDoctors(OnlyActual, CodeLPU, Subordinated, OnlyUniversity, OnlyChanges, ConfigName);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ConvertDOCTORS_OFFICFUNResponse ExchangePortType.ConvertDOCTORS_OFFICFUN(ConvertDOCTORS_OFFICFUNRequest request) {
            return base.Channel.ConvertDOCTORS_OFFICFUN(request);
        }
        
        public string ConvertDOCTORS_OFFICFUN(long CodeLPU, byte[] ZIP_FAIL) {
            ConvertDOCTORS_OFFICFUNRequest inValue = new ConvertDOCTORS_OFFICFUNRequest();
            inValue.Body = new ConvertDOCTORS_OFFICFUNRequestBody();
            inValue.Body.CodeLPU = CodeLPU;
            inValue.Body.ZIP_FAIL = ZIP_FAIL;
            ConvertDOCTORS_OFFICFUNResponse retVal = ((ExchangePortType)(this)).ConvertDOCTORS_OFFICFUN(inValue);
            return retVal.Body.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetUUID_PersonNumberResponse ExchangePortType.GetUUID_PersonNumber(GetUUID_PersonNumberRequest request) {
            return base.Channel.GetUUID_PersonNumber(request);
        }
        
        public string GetUUID_PersonNumber(string PensionNumber) {
            GetUUID_PersonNumberRequest inValue = new GetUUID_PersonNumberRequest();
            inValue.Body = new GetUUID_PersonNumberRequestBody();
            inValue.Body.PensionNumber = PensionNumber;
            GetUUID_PersonNumberResponse retVal = ((ExchangePortType)(this)).GetUUID_PersonNumber(inValue);
            return retVal.Body.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetOrganizationStructureResponse ExchangePortType.GetOrganizationStructure(GetOrganizationStructureRequest request) {
            return base.Channel.GetOrganizationStructure(request);
        }
        
        public byte[] GetOrganizationStructure(long KodLpu, System.Nullable<bool> OnlyChanges, string ConfigName) {
            GetOrganizationStructureRequest inValue = new GetOrganizationStructureRequest();
            inValue.Body = new GetOrganizationStructureRequestBody();
            inValue.Body.KodLpu = KodLpu;
            inValue.Body.OnlyChanges = OnlyChanges;
            inValue.Body.ConfigName = ConfigName;
            GetOrganizationStructureResponse retVal = ((ExchangePortType)(this)).GetOrganizationStructure(inValue);
            return retVal.Body.@return;
        }
        
        public string Test() {
            return base.Channel.Test();
        }
        
        public System.Nullable<bool> PutImportFille(byte[] import_data) {
            return base.Channel.PutImportFille(import_data);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetDictionaryContentResponse ExchangePortType.GetDictionaryContent(GetDictionaryContentRequest request) {
            return base.Channel.GetDictionaryContent(request);
        }
        
        public File GetDictionaryContent(string Object, string OrgUUID) {
            GetDictionaryContentRequest inValue = new GetDictionaryContentRequest();
            inValue.Body = new GetDictionaryContentRequestBody();
            inValue.Body.Object = Object;
            inValue.Body.OrgUUID = OrgUUID;
            GetDictionaryContentResponse retVal = ((ExchangePortType)(this)).GetDictionaryContent(inValue);
            return retVal.Body.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        CheckPersonalDataAndFOTResponse ExchangePortType.CheckPersonalDataAndFOT(CheckPersonalDataAndFOTRequest request) {
            return base.Channel.CheckPersonalDataAndFOT(request);
        }
        
        public bool CheckPersonalDataAndFOT(byte[] ZippedFile, string Date) {
            CheckPersonalDataAndFOTRequest inValue = new CheckPersonalDataAndFOTRequest();
            inValue.Body = new CheckPersonalDataAndFOTRequestBody();
            inValue.Body.ZippedFile = ZippedFile;
            inValue.Body.Date = Date;
            CheckPersonalDataAndFOTResponse retVal = ((ExchangePortType)(this)).CheckPersonalDataAndFOT(inValue);
            return retVal.Body.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        _IMC_UniversalExcangeResponse ExchangePortType._IMC_UniversalExcange(_IMC_UniversalExcangeRequest request) {
            return base.Channel._IMC_UniversalExcange(request);
        }
        
        public byte[] _IMC_UniversalExcange(byte[] FileRules, string NamePlan, string NameUzel) {
            _IMC_UniversalExcangeRequest inValue = new _IMC_UniversalExcangeRequest();
            inValue.Body = new _IMC_UniversalExcangeRequestBody();
            inValue.Body.FileRules = FileRules;
            inValue.Body.NamePlan = NamePlan;
            inValue.Body.NameUzel = NameUzel;
            _IMC_UniversalExcangeResponse retVal = ((ExchangePortType)(this))._IMC_UniversalExcange(inValue);
            return retVal.Body.@return;
        }
        
        public byte[] GetExportFile() {
            return base.Channel.GetExportFile();
        }
        
        public string GetOrganizationUUID(long OrgCode) {
            return base.Channel.GetOrganizationUUID(OrgCode);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        PutPersonsResponse ExchangePortType.PutPersons(PutPersonsRequest request) {
            return base.Channel.PutPersons(request);
        }
        
        public byte[] PutPersons(System.Nullable<long> CodeLPU, byte[] ZippedFile) {
            PutPersonsRequest inValue = new PutPersonsRequest();
            inValue.Body = new PutPersonsRequestBody();
            inValue.Body.CodeLPU = CodeLPU;
            inValue.Body.ZippedFile = ZippedFile;
            PutPersonsResponse retVal = ((ExchangePortType)(this)).PutPersons(inValue);
            return retVal.Body.@return;
        }
        
        public System.Nullable<bool> PutImportUniFile(byte[] importData) {
            return base.Channel.PutImportUniFile(importData);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetDictionaryResponse ExchangePortType.GetDictionary(GetDictionaryRequest request) {
            return base.Channel.GetDictionary(request);
        }
        
        public byte[] GetDictionary(string Name_Dictionary, long KodLpu) {
            GetDictionaryRequest inValue = new GetDictionaryRequest();
            inValue.Body = new GetDictionaryRequestBody();
            inValue.Body.Name_Dictionary = Name_Dictionary;
            inValue.Body.KodLpu = KodLpu;
            GetDictionaryResponse retVal = ((ExchangePortType)(this)).GetDictionary(inValue);
            return retVal.Body.@return;
        }
        
        public МассивСправочниковДокументов GetListOfDictionaries() {
            return base.Channel.GetListOfDictionaries();
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        PutNewPersonFromXMLResponse ExchangePortType.PutNewPersonFromXML(PutNewPersonFromXMLRequest request) {
            return base.Channel.PutNewPersonFromXML(request);
        }
        
        public string PutNewPersonFromXML(byte[] XML_Fail) {
            PutNewPersonFromXMLRequest inValue = new PutNewPersonFromXMLRequest();
            inValue.Body = new PutNewPersonFromXMLRequestBody();
            inValue.Body.XML_Fail = XML_Fail;
            PutNewPersonFromXMLResponse retVal = ((ExchangePortType)(this)).PutNewPersonFromXML(inValue);
            return retVal.Body.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetPersonsResponse ExchangePortType.GetPersons(GetPersonsRequest request) {
            return base.Channel.GetPersons(request);
        }
        
        public byte[] GetPersons(string CodeLPU, bool OnlyActual, byte[] ZippedFile) {
            GetPersonsRequest inValue = new GetPersonsRequest();
            inValue.Body = new GetPersonsRequestBody();
            inValue.Body.CodeLPU = CodeLPU;
            inValue.Body.OnlyActual = OnlyActual;
            inValue.Body.ZippedFile = ZippedFile;
            GetPersonsResponse retVal = ((ExchangePortType)(this)).GetPersons(inValue);
            return retVal.Body.@return;
        }
        
        public byte[] GetListOfMainPeople() {
            return base.Channel.GetListOfMainPeople();
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        PutNewPersonResponse ExchangePortType.PutNewPerson(PutNewPersonRequest request) {
            return base.Channel.PutNewPerson(request);
        }
        
        public string PutNewPerson(string PensionNumber, string Surname, string Name, string LastName, int Sex, string DateBirtday) {
            PutNewPersonRequest inValue = new PutNewPersonRequest();
            inValue.Body = new PutNewPersonRequestBody();
            inValue.Body.PensionNumber = PensionNumber;
            inValue.Body.Surname = Surname;
            inValue.Body.Name = Name;
            inValue.Body.LastName = LastName;
            inValue.Body.Sex = Sex;
            inValue.Body.DateBirtday = DateBirtday;
            PutNewPersonResponse retVal = ((ExchangePortType)(this)).PutNewPerson(inValue);
            return retVal.Body.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetDetailsOfDoctorsResponse ExchangePortType.GetDetailsOfDoctors(GetDetailsOfDoctorsRequest request) {
            return base.Channel.GetDetailsOfDoctors(request);
        }
        
        public string GetDetailsOfDoctors(bool OnlyActual, System.Nullable<long> CodeLPU, bool Subordinated, bool OnlyUniversity) {
            GetDetailsOfDoctorsRequest inValue = new GetDetailsOfDoctorsRequest();
            inValue.Body = new GetDetailsOfDoctorsRequestBody();
            inValue.Body.OnlyActual = OnlyActual;
            inValue.Body.CodeLPU = CodeLPU;
            inValue.Body.Subordinated = Subordinated;
            inValue.Body.OnlyUniversity = OnlyUniversity;
            GetDetailsOfDoctorsResponse retVal = ((ExchangePortType)(this)).GetDetailsOfDoctors(inValue);
            return retVal.Body.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        MarkDocumentsToExchangeResponse ExchangePortType.MarkDocumentsToExchange(MarkDocumentsToExchangeRequest request) {
            return base.Channel.MarkDocumentsToExchange(request);
        }
        
        public bool MarkDocumentsToExchange(byte[] ZippedFile, string DateBegin, string DateEnd) {
            MarkDocumentsToExchangeRequest inValue = new MarkDocumentsToExchangeRequest();
            inValue.Body = new MarkDocumentsToExchangeRequestBody();
            inValue.Body.ZippedFile = ZippedFile;
            inValue.Body.DateBegin = DateBegin;
            inValue.Body.DateEnd = DateEnd;
            MarkDocumentsToExchangeResponse retVal = ((ExchangePortType)(this)).MarkDocumentsToExchange(inValue);
            return retVal.Body.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        PutCalculationsResponse ExchangePortType.PutCalculations(PutCalculationsRequest request) {
            return base.Channel.PutCalculations(request);
        }
        
        public byte[] PutCalculations(System.Nullable<long> CodeLPU, string Date, byte[] ZippedFile) {
            PutCalculationsRequest inValue = new PutCalculationsRequest();
            inValue.Body = new PutCalculationsRequestBody();
            inValue.Body.CodeLPU = CodeLPU;
            inValue.Body.Date = Date;
            inValue.Body.ZippedFile = ZippedFile;
            PutCalculationsResponse retVal = ((ExchangePortType)(this)).PutCalculations(inValue);
            return retVal.Body.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        UploadResponse ExchangePortType.Upload(UploadRequest request) {
            return base.Channel.Upload(request);
        }
        
        public string Upload(string ExchangePlanName, string NodeCode, out byte[] Data) {
            UploadRequest inValue = new UploadRequest();
            inValue.Body = new UploadRequestBody();
            inValue.Body.ExchangePlanName = ExchangePlanName;
            inValue.Body.NodeCode = NodeCode;
            UploadResponse retVal = ((ExchangePortType)(this)).Upload(inValue);
            Data = retVal.Body.Data;
            return retVal.Body.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        DownloadResponse ExchangePortType.Download(DownloadRequest request) {
            return base.Channel.Download(request);
        }
        
        public string Download(string ExchangePlanName, string NodeCode, byte[] Data) {
            DownloadRequest inValue = new DownloadRequest();
            inValue.Body = new DownloadRequestBody();
            inValue.Body.ExchangePlanName = ExchangePlanName;
            inValue.Body.NodeCode = NodeCode;
            inValue.Body.Data = Data;
            DownloadResponse retVal = ((ExchangePortType)(this)).Download(inValue);
            return retVal.Body.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        UploadDataResponse ExchangePortType.UploadData(UploadDataRequest request) {
            return base.Channel.UploadData(request);
        }
        
        public string UploadData(string ExchangePlanName, string NodeCode, ref string FileID, ref System.Nullable<bool> ContinuousOperation, ref string Operation, bool ContinuousOperationAllowed) {
            UploadDataRequest inValue = new UploadDataRequest();
            inValue.Body = new UploadDataRequestBody();
            inValue.Body.ExchangePlanName = ExchangePlanName;
            inValue.Body.NodeCode = NodeCode;
            inValue.Body.FileID = FileID;
            inValue.Body.ContinuousOperation = ContinuousOperation;
            inValue.Body.Operation = Operation;
            inValue.Body.ContinuousOperationAllowed = ContinuousOperationAllowed;
            UploadDataResponse retVal = ((ExchangePortType)(this)).UploadData(inValue);
            FileID = retVal.Body.FileID;
            ContinuousOperation = retVal.Body.ContinuousOperation;
            Operation = retVal.Body.Operation;
            return retVal.Body.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        DownloadDataResponse ExchangePortType.DownloadData(DownloadDataRequest request) {
            return base.Channel.DownloadData(request);
        }
        
        public string DownloadData(string ExchangePlanName, string NodeCode, string FileID, ref System.Nullable<bool> ContinuousOperation, ref string Operation, bool ContinuousOperationAllowed) {
            DownloadDataRequest inValue = new DownloadDataRequest();
            inValue.Body = new DownloadDataRequestBody();
            inValue.Body.ExchangePlanName = ExchangePlanName;
            inValue.Body.NodeCode = NodeCode;
            inValue.Body.FileID = FileID;
            inValue.Body.ContinuousOperation = ContinuousOperation;
            inValue.Body.Operation = Operation;
            inValue.Body.ContinuousOperationAllowed = ContinuousOperationAllowed;
            DownloadDataResponse retVal = ((ExchangePortType)(this)).DownloadData(inValue);
            ContinuousOperation = retVal.Body.ContinuousOperation;
            Operation = retVal.Body.Operation;
            return retVal.Body.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetIBParametersResponse ExchangePortType.GetIBParameters(GetIBParametersRequest request) {
            return base.Channel.GetIBParameters(request);
        }
        
        public string GetIBParameters(string ExchangePlanName, string NodeCode, ref string ResultMessage) {
            GetIBParametersRequest inValue = new GetIBParametersRequest();
            inValue.Body = new GetIBParametersRequestBody();
            inValue.Body.ExchangePlanName = ExchangePlanName;
            inValue.Body.NodeCode = NodeCode;
            inValue.Body.ResultMessage = ResultMessage;
            GetIBParametersResponse retVal = ((ExchangePortType)(this)).GetIBParameters(inValue);
            ResultMessage = retVal.Body.ResultMessage;
            return retVal.Body.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetIBDataResponse ExchangePortType.GetIBData(GetIBDataRequest request) {
            return base.Channel.GetIBData(request);
        }
        
        public string GetIBData(string TableName) {
            GetIBDataRequest inValue = new GetIBDataRequest();
            inValue.Body = new GetIBDataRequestBody();
            inValue.Body.TableName = TableName;
            GetIBDataResponse retVal = ((ExchangePortType)(this)).GetIBData(inValue);
            return retVal.Body.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetCommonNodsDataResponse ExchangePortType.GetCommonNodsData(GetCommonNodsDataRequest request) {
            return base.Channel.GetCommonNodsData(request);
        }
        
        public string GetCommonNodsData(string ExchangePlanName) {
            GetCommonNodsDataRequest inValue = new GetCommonNodsDataRequest();
            inValue.Body = new GetCommonNodsDataRequestBody();
            inValue.Body.ExchangePlanName = ExchangePlanName;
            GetCommonNodsDataResponse retVal = ((ExchangePortType)(this)).GetCommonNodsData(inValue);
            return retVal.Body.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        CreateExchangeResponse ExchangePortType.CreateExchange(CreateExchangeRequest request) {
            return base.Channel.CreateExchange(request);
        }
        
        public string CreateExchange(string ExchangePlanName, string Parameters, string FilterSettings, string AdditionalSettings) {
            CreateExchangeRequest inValue = new CreateExchangeRequest();
            inValue.Body = new CreateExchangeRequestBody();
            inValue.Body.ExchangePlanName = ExchangePlanName;
            inValue.Body.Parameters = Parameters;
            inValue.Body.FilterSettings = FilterSettings;
            inValue.Body.AdditionalSettings = AdditionalSettings;
            CreateExchangeResponse retVal = ((ExchangePortType)(this)).CreateExchange(inValue);
            return retVal.Body.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        UpdateExchangeResponse ExchangePortType.UpdateExchange(UpdateExchangeRequest request) {
            return base.Channel.UpdateExchange(request);
        }
        
        public string UpdateExchange(string ExchangePlanName, string NodeCode, string AdditionalSettings) {
            UpdateExchangeRequest inValue = new UpdateExchangeRequest();
            inValue.Body = new UpdateExchangeRequestBody();
            inValue.Body.ExchangePlanName = ExchangePlanName;
            inValue.Body.NodeCode = NodeCode;
            inValue.Body.AdditionalSettings = AdditionalSettings;
            UpdateExchangeResponse retVal = ((ExchangePortType)(this)).UpdateExchange(inValue);
            return retVal.Body.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        RegisterOnlyCatalogDataResponse ExchangePortType.RegisterOnlyCatalogData(RegisterOnlyCatalogDataRequest request) {
            return base.Channel.RegisterOnlyCatalogData(request);
        }
        
        public string RegisterOnlyCatalogData(string ExchangePlanName, string NodeCode, ref bool ContinuousOperation, out string Operation) {
            RegisterOnlyCatalogDataRequest inValue = new RegisterOnlyCatalogDataRequest();
            inValue.Body = new RegisterOnlyCatalogDataRequestBody();
            inValue.Body.ExchangePlanName = ExchangePlanName;
            inValue.Body.NodeCode = NodeCode;
            inValue.Body.ContinuousOperation = ContinuousOperation;
            RegisterOnlyCatalogDataResponse retVal = ((ExchangePortType)(this)).RegisterOnlyCatalogData(inValue);
            ContinuousOperation = retVal.Body.ContinuousOperation;
            Operation = retVal.Body.Operation;
            return retVal.Body.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        RegisterAllDataExceptCatalogsResponse ExchangePortType.RegisterAllDataExceptCatalogs(RegisterAllDataExceptCatalogsRequest request) {
            return base.Channel.RegisterAllDataExceptCatalogs(request);
        }
        
        public string RegisterAllDataExceptCatalogs(string ExchangePlanName, string NodeCode, ref bool ContinuousOperation, out string Operation) {
            RegisterAllDataExceptCatalogsRequest inValue = new RegisterAllDataExceptCatalogsRequest();
            inValue.Body = new RegisterAllDataExceptCatalogsRequestBody();
            inValue.Body.ExchangePlanName = ExchangePlanName;
            inValue.Body.NodeCode = NodeCode;
            inValue.Body.ContinuousOperation = ContinuousOperation;
            RegisterAllDataExceptCatalogsResponse retVal = ((ExchangePortType)(this)).RegisterAllDataExceptCatalogs(inValue);
            ContinuousOperation = retVal.Body.ContinuousOperation;
            Operation = retVal.Body.Operation;
            return retVal.Body.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetContinuousOperationStatusResponse ExchangePortType.GetContinuousOperationStatus(GetContinuousOperationStatusRequest request) {
            return base.Channel.GetContinuousOperationStatus(request);
        }
        
        public string GetContinuousOperationStatus(string Operation, out string ResultMessage) {
            GetContinuousOperationStatusRequest inValue = new GetContinuousOperationStatusRequest();
            inValue.Body = new GetContinuousOperationStatusRequestBody();
            inValue.Body.Operation = Operation;
            GetContinuousOperationStatusResponse retVal = ((ExchangePortType)(this)).GetContinuousOperationStatus(inValue);
            ResultMessage = retVal.Body.ResultMessage;
            return retVal.Body.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetFunctionalOptionResponse ExchangePortType.GetFunctionalOption(GetFunctionalOptionRequest request) {
            return base.Channel.GetFunctionalOption(request);
        }
        
        public bool GetFunctionalOption(string Name) {
            GetFunctionalOptionRequest inValue = new GetFunctionalOptionRequest();
            inValue.Body = new GetFunctionalOptionRequestBody();
            inValue.Body.Name = Name;
            GetFunctionalOptionResponse retVal = ((ExchangePortType)(this)).GetFunctionalOption(inValue);
            return retVal.Body.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        PrepareGetFileResponse ExchangePortType.PrepareGetFile(PrepareGetFileRequest request) {
            return base.Channel.PrepareGetFile(request);
        }
        
        public string PrepareGetFile(string FileId, decimal BlockSize, out string TransferId, out int PartQuantity) {
            PrepareGetFileRequest inValue = new PrepareGetFileRequest();
            inValue.Body = new PrepareGetFileRequestBody();
            inValue.Body.FileId = FileId;
            inValue.Body.BlockSize = BlockSize;
            PrepareGetFileResponse retVal = ((ExchangePortType)(this)).PrepareGetFile(inValue);
            TransferId = retVal.Body.TransferId;
            PartQuantity = retVal.Body.PartQuantity;
            return retVal.Body.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetFilePartResponse ExchangePortType.GetFilePart(GetFilePartRequest request) {
            return base.Channel.GetFilePart(request);
        }
        
        public string GetFilePart(string TransferId, int PartNumber, out byte[] PartData) {
            GetFilePartRequest inValue = new GetFilePartRequest();
            inValue.Body = new GetFilePartRequestBody();
            inValue.Body.TransferId = TransferId;
            inValue.Body.PartNumber = PartNumber;
            GetFilePartResponse retVal = ((ExchangePortType)(this)).GetFilePart(inValue);
            PartData = retVal.Body.PartData;
            return retVal.Body.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ReleaseFileResponse ExchangePortType.ReleaseFile(ReleaseFileRequest request) {
            return base.Channel.ReleaseFile(request);
        }
        
        public string ReleaseFile(string TransferId) {
            ReleaseFileRequest inValue = new ReleaseFileRequest();
            inValue.Body = new ReleaseFileRequestBody();
            inValue.Body.TransferId = TransferId;
            ReleaseFileResponse retVal = ((ExchangePortType)(this)).ReleaseFile(inValue);
            return retVal.Body.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        PutFilePartResponse ExchangePortType.PutFilePart(PutFilePartRequest request) {
            return base.Channel.PutFilePart(request);
        }
        
        public string PutFilePart(string TransferId, System.Nullable<int> PartNumber, byte[] PartData) {
            PutFilePartRequest inValue = new PutFilePartRequest();
            inValue.Body = new PutFilePartRequestBody();
            inValue.Body.TransferId = TransferId;
            inValue.Body.PartNumber = PartNumber;
            inValue.Body.PartData = PartData;
            PutFilePartResponse retVal = ((ExchangePortType)(this)).PutFilePart(inValue);
            return retVal.Body.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SaveFileFromPartsResponse ExchangePortType.SaveFileFromParts(SaveFileFromPartsRequest request) {
            return base.Channel.SaveFileFromParts(request);
        }
        
        public string SaveFileFromParts(string TransferId, int PartQuantity, out string FileId) {
            SaveFileFromPartsRequest inValue = new SaveFileFromPartsRequest();
            inValue.Body = new SaveFileFromPartsRequestBody();
            inValue.Body.TransferId = TransferId;
            inValue.Body.PartQuantity = PartQuantity;
            SaveFileFromPartsResponse retVal = ((ExchangePortType)(this)).SaveFileFromParts(inValue);
            FileId = retVal.Body.FileId;
            return retVal.Body.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        PutFileIntoStorageResponse ExchangePortType.PutFileIntoStorage(PutFileIntoStorageRequest request) {
            return base.Channel.PutFileIntoStorage(request);
        }
        
        public string PutFileIntoStorage(string FileName, out string FileId) {
            PutFileIntoStorageRequest inValue = new PutFileIntoStorageRequest();
            inValue.Body = new PutFileIntoStorageRequestBody();
            inValue.Body.FileName = FileName;
            PutFileIntoStorageResponse retVal = ((ExchangePortType)(this)).PutFileIntoStorage(inValue);
            FileId = retVal.Body.FileId;
            return retVal.Body.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetFileFromStorageResponse ExchangePortType.GetFileFromStorage(GetFileFromStorageRequest request) {
            return base.Channel.GetFileFromStorage(request);
        }
        
        public string GetFileFromStorage(string FileId) {
            GetFileFromStorageRequest inValue = new GetFileFromStorageRequest();
            inValue.Body = new GetFileFromStorageRequestBody();
            inValue.Body.FileId = FileId;
            GetFileFromStorageResponse retVal = ((ExchangePortType)(this)).GetFileFromStorage(inValue);
            return retVal.Body.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        FileExistsResponse ExchangePortType.FileExists(FileExistsRequest request) {
            return base.Channel.FileExists(request);
        }
        
        public bool FileExists(string FileName) {
            FileExistsRequest inValue = new FileExistsRequest();
            inValue.Body = new FileExistsRequestBody();
            inValue.Body.FileName = FileName;
            FileExistsResponse retVal = ((ExchangePortType)(this)).FileExists(inValue);
            return retVal.Body.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetFRMRDateResponse ExchangePortType.GetFRMRDate(GetFRMRDateRequest request) {
            return base.Channel.GetFRMRDate(request);
        }
        
        public string GetFRMRDate(byte[] DataFile) {
            GetFRMRDateRequest inValue = new GetFRMRDateRequest();
            inValue.Body = new GetFRMRDateRequestBody();
            inValue.Body.DataFile = DataFile;
            GetFRMRDateResponse retVal = ((ExchangePortType)(this)).GetFRMRDate(inValue);
            return retVal.Body.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        EGISZ_getInfoFRMRResponse ExchangePortType.EGISZ_getInfoFRMR(EGISZ_getInfoFRMRRequest request) {
            return base.Channel.EGISZ_getInfoFRMR(request);
        }
        
        public string EGISZ_getInfoFRMR(byte[] DataFile) {
            EGISZ_getInfoFRMRRequest inValue = new EGISZ_getInfoFRMRRequest();
            inValue.Body = new EGISZ_getInfoFRMRRequestBody();
            inValue.Body.DataFile = DataFile;
            EGISZ_getInfoFRMRResponse retVal = ((ExchangePortType)(this)).EGISZ_getInfoFRMR(inValue);
            return retVal.Body.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        IMC_DownloadUserResponse ExchangePortType.IMC_DownloadUser(IMC_DownloadUserRequest request) {
            return base.Channel.IMC_DownloadUser(request);
        }
        
        public string IMC_DownloadUser(string NameUser, string PasswordUser, string TapeDownload, string LPU) {
            IMC_DownloadUserRequest inValue = new IMC_DownloadUserRequest();
            inValue.Body = new IMC_DownloadUserRequestBody();
            inValue.Body.NameUser = NameUser;
            inValue.Body.PasswordUser = PasswordUser;
            inValue.Body.TapeDownload = TapeDownload;
            inValue.Body.LPU = LPU;
            IMC_DownloadUserResponse retVal = ((ExchangePortType)(this)).IMC_DownloadUser(inValue);
            return retVal.Body.@return;
        }
        
        public byte[] GetExportFileForFHD(byte[] UnloadingDirectory) {
            return base.Channel.GetExportFileForFHD(UnloadingDirectory);
        }
        
        public string DownloadStruktOrg(byte[] DataFile) {
            return base.Channel.DownloadStruktOrg(DataFile);
        }
    }
}

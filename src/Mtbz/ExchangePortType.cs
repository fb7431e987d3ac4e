using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace TelnoVik.KZ.COM.Mtbz
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace = "http://imc.parus-s.ru", ConfigurationName = "Mtbz.ExchangePortType")]
    public interface ExchangePortType
    {
        [System.ServiceModel.OperationContractAttribute(Action = "http://imc.parus-s.ru#Exchange:ConvertXMLToMetadata", ReplyAction = "*")]
        TelnoVik.KZ.COM.Mtbz.ConvertXMLToMetadataResponse ConvertXMLToMetadata(TelnoVik.KZ.COM.Mtbz.ConvertXMLToMetadataRequest request);

        [System.ServiceModel.OperationContractAttribute(Action = "http://imc.parus-s.ru#Exchange:GetCalculations", ReplyAction = "*")]
        TelnoVik.KZ.COM.Mtbz.GetCalculationsResponse GetCalculations(TelnoVik.KZ.COM.Mtbz.GetCalculationsRequest request);

        [System.ServiceModel.OperationContractAttribute(Action = "http://imc.parus-s.ru#Exchange:EGIZ_2017_Pasport_get", ReplyAction = "*")]
        TelnoVik.KZ.COM.Mtbz.EGIZ_2017_Pasport_getResponse EGIZ_2017_Pasport_get(TelnoVik.KZ.COM.Mtbz.EGIZ_2017_Pasport_getRequest request);

        [System.ServiceModel.OperationContractAttribute(Action = "http://imc.parus-s.ru#Exchange:GetStartUpFirstFile", ReplyAction = "*")]
        [return: System.ServiceModel.MessageParameterAttribute(Name = "return")]
        byte[] GetStartUpFirstFile(long OrgCode, System.DateTime CutDate);

        [System.ServiceModel.OperationContractAttribute(Action = "http://imc.parus-s.ru#Exchange:GetListOfDoctors", ReplyAction = "*")]
        [return: System.ServiceModel.MessageParameterAttribute(Name = "return")]
        byte[] GetListOfDoctors(bool OnlyActual, System.Nullable<long> CodeLPU, bool Subordinated, bool OnlyUniversity, System.Nullable<bool> OnlyChanges, string ConfigName);

        [System.ServiceModel.OperationContractAttribute(Action = "http://imc.parus-s.ru#Exchange:ConvertDOCTORS_OFFICFUN", ReplyAction = "*")]
        TelnoVik.KZ.COM.Mtbz.ConvertDOCTORS_OFFICFUNResponse ConvertDOCTORS_OFFICFUN(TelnoVik.KZ.COM.Mtbz.ConvertDOCTORS_OFFICFUNRequest request);

        [System.ServiceModel.OperationContractAttribute(Action = "http://imc.parus-s.ru#Exchange:GetUUID_PersonNumber", ReplyAction = "*")]
        TelnoVik.KZ.COM.Mtbz.GetUUID_PersonNumberResponse GetUUID_PersonNumber(TelnoVik.KZ.COM.Mtbz.GetUUID_PersonNumberRequest request);

        [System.ServiceModel.OperationContractAttribute(Action = "http://imc.parus-s.ru#Exchange:GetOrganizationStructure", ReplyAction = "*")]
        TelnoVik.KZ.COM.Mtbz.GetOrganizationStructureResponse GetOrganizationStructure(TelnoVik.KZ.COM.Mtbz.GetOrganizationStructureRequest request);

        [System.ServiceModel.OperationContractAttribute(Action = "http://imc.parus-s.ru#Exchange:Test", ReplyAction = "*")]
        [return: System.ServiceModel.MessageParameterAttribute(Name = "return")]
        string Test();

        [System.ServiceModel.OperationContractAttribute(Action = "http://imc.parus-s.ru#Exchange:PutImportFille", ReplyAction = "*")]
        [return: System.ServiceModel.MessageParameterAttribute(Name = "return")]
        System.Nullable<bool> PutImportFille(byte[] import_data);

        [System.ServiceModel.OperationContractAttribute(Action = "http://imc.parus-s.ru#Exchange:GetDictionaryContent", ReplyAction = "*")]
        TelnoVik.KZ.COM.Mtbz.GetDictionaryContentResponse GetDictionaryContent(TelnoVik.KZ.COM.Mtbz.GetDictionaryContentRequest request);

        [System.ServiceModel.OperationContractAttribute(Action = "http://imc.parus-s.ru#Exchange:CheckPersonalDataAndFOT", ReplyAction = "*")]
        TelnoVik.KZ.COM.Mtbz.CheckPersonalDataAndFOTResponse CheckPersonalDataAndFOT(TelnoVik.KZ.COM.Mtbz.CheckPersonalDataAndFOTRequest request);

        [System.ServiceModel.OperationContractAttribute(Action = "http://imc.parus-s.ru#Exchange:_IMC_UniversalExcange", ReplyAction = "*")]
        TelnoVik.KZ.COM.Mtbz._IMC_UniversalExcangeResponse _IMC_UniversalExcange(TelnoVik.KZ.COM.Mtbz._IMC_UniversalExcangeRequest request);

        [System.ServiceModel.OperationContractAttribute(Action = "http://imc.parus-s.ru#Exchange:GetExportFile", ReplyAction = "*")]
        [return: System.ServiceModel.MessageParameterAttribute(Name = "return")]
        byte[] GetExportFile();

        [System.ServiceModel.OperationContractAttribute(Action = "http://imc.parus-s.ru#Exchange:GetOrganizationUUID", ReplyAction = "*")]
        [return: System.ServiceModel.MessageParameterAttribute(Name = "return")]
        string GetOrganizationUUID(long OrgCode);

        [System.ServiceModel.OperationContractAttribute(Action = "http://imc.parus-s.ru#Exchange:PutPersons", ReplyAction = "*")]
        TelnoVik.KZ.COM.Mtbz.PutPersonsResponse PutPersons(TelnoVik.KZ.COM.Mtbz.PutPersonsRequest request);

        [System.ServiceModel.OperationContractAttribute(Action = "http://imc.parus-s.ru#Exchange:PutImportUniFile", ReplyAction = "*")]
        [return: System.ServiceModel.MessageParameterAttribute(Name = "return")]
        System.Nullable<bool> PutImportUniFile(byte[] importData);

        [System.ServiceModel.OperationContractAttribute(Action = "http://imc.parus-s.ru#Exchange:GetDictionary", ReplyAction = "*")]
        TelnoVik.KZ.COM.Mtbz.GetDictionaryResponse GetDictionary(TelnoVik.KZ.COM.Mtbz.GetDictionaryRequest request);

        [System.ServiceModel.OperationContractAttribute(Action = "http://imc.parus-s.ru#Exchange:GetListOfDictionaries", ReplyAction = "*")]
        [return: System.ServiceModel.MessageParameterAttribute(Name = "return")]
        МассивСправочниковДокументов GetListOfDictionaries();

        [System.ServiceModel.OperationContractAttribute(Action = "http://imc.parus-s.ru#Exchange:PutNewPersonFromXML", ReplyAction = "*")]
        TelnoVik.KZ.COM.Mtbz.PutNewPersonFromXMLResponse PutNewPersonFromXML(TelnoVik.KZ.COM.Mtbz.PutNewPersonFromXMLRequest request);

        [System.ServiceModel.OperationContractAttribute(Action = "http://imc.parus-s.ru#Exchange:GetPersons", ReplyAction = "*")]
        TelnoVik.KZ.COM.Mtbz.GetPersonsResponse GetPersons(TelnoVik.KZ.COM.Mtbz.GetPersonsRequest request);

        [System.ServiceModel.OperationContractAttribute(Action = "http://imc.parus-s.ru#Exchange:GetListOfMainPeople", ReplyAction = "*")]
        [return: System.ServiceModel.MessageParameterAttribute(Name = "return")]
        byte[] GetListOfMainPeople();

        [System.ServiceModel.OperationContractAttribute(Action = "http://imc.parus-s.ru#Exchange:PutNewPerson", ReplyAction = "*")]
        TelnoVik.KZ.COM.Mtbz.PutNewPersonResponse PutNewPerson(TelnoVik.KZ.COM.Mtbz.PutNewPersonRequest request);

        [System.ServiceModel.OperationContractAttribute(Action = "http://imc.parus-s.ru#Exchange:GetDetailsOfDoctors", ReplyAction = "*")]
        TelnoVik.KZ.COM.Mtbz.GetDetailsOfDoctorsResponse GetDetailsOfDoctors(TelnoVik.KZ.COM.Mtbz.GetDetailsOfDoctorsRequest request);

        [System.ServiceModel.OperationContractAttribute(Action = "http://imc.parus-s.ru#Exchange:MarkDocumentsToExchange", ReplyAction = "*")]
        TelnoVik.KZ.COM.Mtbz.MarkDocumentsToExchangeResponse MarkDocumentsToExchange(TelnoVik.KZ.COM.Mtbz.MarkDocumentsToExchangeRequest request);

        [System.ServiceModel.OperationContractAttribute(Action = "http://imc.parus-s.ru#Exchange:PutCalculations", ReplyAction = "*")]
        TelnoVik.KZ.COM.Mtbz.PutCalculationsResponse PutCalculations(TelnoVik.KZ.COM.Mtbz.PutCalculationsRequest request);

        [System.ServiceModel.OperationContractAttribute(Action = "http://imc.parus-s.ru#Exchange:Upload", ReplyAction = "*")]
        TelnoVik.KZ.COM.Mtbz.UploadResponse Upload(TelnoVik.KZ.COM.Mtbz.UploadRequest request);

        [System.ServiceModel.OperationContractAttribute(Action = "http://imc.parus-s.ru#Exchange:Download", ReplyAction = "*")]
        TelnoVik.KZ.COM.Mtbz.DownloadResponse Download(TelnoVik.KZ.COM.Mtbz.DownloadRequest request);

        [System.ServiceModel.OperationContractAttribute(Action = "http://imc.parus-s.ru#Exchange:UploadData", ReplyAction = "*")]
        TelnoVik.KZ.COM.Mtbz.UploadDataResponse UploadData(TelnoVik.KZ.COM.Mtbz.UploadDataRequest request);

        [System.ServiceModel.OperationContractAttribute(Action = "http://imc.parus-s.ru#Exchange:DownloadData", ReplyAction = "*")]
        TelnoVik.KZ.COM.Mtbz.DownloadDataResponse DownloadData(TelnoVik.KZ.COM.Mtbz.DownloadDataRequest request);

        [System.ServiceModel.OperationContractAttribute(Action = "http://imc.parus-s.ru#Exchange:GetIBParameters", ReplyAction = "*")]
        TelnoVik.KZ.COM.Mtbz.GetIBParametersResponse GetIBParameters(TelnoVik.KZ.COM.Mtbz.GetIBParametersRequest request);

        [System.ServiceModel.OperationContractAttribute(Action = "http://imc.parus-s.ru#Exchange:GetIBData", ReplyAction = "*")]
        TelnoVik.KZ.COM.Mtbz.GetIBDataResponse GetIBData(TelnoVik.KZ.COM.Mtbz.GetIBDataRequest request);

        [System.ServiceModel.OperationContractAttribute(Action = "http://imc.parus-s.ru#Exchange:GetCommonNodsData", ReplyAction = "*")]
        TelnoVik.KZ.COM.Mtbz.GetCommonNodsDataResponse GetCommonNodsData(TelnoVik.KZ.COM.Mtbz.GetCommonNodsDataRequest request);

        [System.ServiceModel.OperationContractAttribute(Action = "http://imc.parus-s.ru#Exchange:CreateExchange", ReplyAction = "*")]
        TelnoVik.KZ.COM.Mtbz.CreateExchangeResponse CreateExchange(TelnoVik.KZ.COM.Mtbz.CreateExchangeRequest request);

        [System.ServiceModel.OperationContractAttribute(Action = "http://imc.parus-s.ru#Exchange:UpdateExchange", ReplyAction = "*")]
        TelnoVik.KZ.COM.Mtbz.UpdateExchangeResponse UpdateExchange(TelnoVik.KZ.COM.Mtbz.UpdateExchangeRequest request);

        [System.ServiceModel.OperationContractAttribute(Action = "http://imc.parus-s.ru#Exchange:RegisterOnlyCatalogData", ReplyAction = "*")]
        TelnoVik.KZ.COM.Mtbz.RegisterOnlyCatalogDataResponse RegisterOnlyCatalogData(TelnoVik.KZ.COM.Mtbz.RegisterOnlyCatalogDataRequest request);

        [System.ServiceModel.OperationContractAttribute(Action = "http://imc.parus-s.ru#Exchange:RegisterAllDataExceptCatalogs", ReplyAction = "*")]
        TelnoVik.KZ.COM.Mtbz.RegisterAllDataExceptCatalogsResponse RegisterAllDataExceptCatalogs(TelnoVik.KZ.COM.Mtbz.RegisterAllDataExceptCatalogsRequest request);

        [System.ServiceModel.OperationContractAttribute(Action = "http://imc.parus-s.ru#Exchange:GetContinuousOperationStatus", ReplyAction = "*")]
        TelnoVik.KZ.COM.Mtbz.GetContinuousOperationStatusResponse GetContinuousOperationStatus(TelnoVik.KZ.COM.Mtbz.GetContinuousOperationStatusRequest request);

        [System.ServiceModel.OperationContractAttribute(Action = "http://imc.parus-s.ru#Exchange:GetFunctionalOption", ReplyAction = "*")]
        TelnoVik.KZ.COM.Mtbz.GetFunctionalOptionResponse GetFunctionalOption(TelnoVik.KZ.COM.Mtbz.GetFunctionalOptionRequest request);

        [System.ServiceModel.OperationContractAttribute(Action = "http://imc.parus-s.ru#Exchange:PrepareGetFile", ReplyAction = "*")]
        TelnoVik.KZ.COM.Mtbz.PrepareGetFileResponse PrepareGetFile(TelnoVik.KZ.COM.Mtbz.PrepareGetFileRequest request);

        [System.ServiceModel.OperationContractAttribute(Action = "http://imc.parus-s.ru#Exchange:GetFilePart", ReplyAction = "*")]
        TelnoVik.KZ.COM.Mtbz.GetFilePartResponse GetFilePart(TelnoVik.KZ.COM.Mtbz.GetFilePartRequest request);

        [System.ServiceModel.OperationContractAttribute(Action = "http://imc.parus-s.ru#Exchange:ReleaseFile", ReplyAction = "*")]
        TelnoVik.KZ.COM.Mtbz.ReleaseFileResponse ReleaseFile(TelnoVik.KZ.COM.Mtbz.ReleaseFileRequest request);

        [System.ServiceModel.OperationContractAttribute(Action = "http://imc.parus-s.ru#Exchange:PutFilePart", ReplyAction = "*")]
        TelnoVik.KZ.COM.Mtbz.PutFilePartResponse PutFilePart(TelnoVik.KZ.COM.Mtbz.PutFilePartRequest request);

        [System.ServiceModel.OperationContractAttribute(Action = "http://imc.parus-s.ru#Exchange:SaveFileFromParts", ReplyAction = "*")]
        TelnoVik.KZ.COM.Mtbz.SaveFileFromPartsResponse SaveFileFromParts(TelnoVik.KZ.COM.Mtbz.SaveFileFromPartsRequest request);

        [System.ServiceModel.OperationContractAttribute(Action = "http://imc.parus-s.ru#Exchange:PutFileIntoStorage", ReplyAction = "*")]
        TelnoVik.KZ.COM.Mtbz.PutFileIntoStorageResponse PutFileIntoStorage(TelnoVik.KZ.COM.Mtbz.PutFileIntoStorageRequest request);

        [System.ServiceModel.OperationContractAttribute(Action = "http://imc.parus-s.ru#Exchange:GetFileFromStorage", ReplyAction = "*")]
        TelnoVik.KZ.COM.Mtbz.GetFileFromStorageResponse GetFileFromStorage(TelnoVik.KZ.COM.Mtbz.GetFileFromStorageRequest request);

        [System.ServiceModel.OperationContractAttribute(Action = "http://imc.parus-s.ru#Exchange:FileExists", ReplyAction = "*")]
        TelnoVik.KZ.COM.Mtbz.FileExistsResponse FileExists(TelnoVik.KZ.COM.Mtbz.FileExistsRequest request);

        [System.ServiceModel.OperationContractAttribute(Action = "http://imc.parus-s.ru#Exchange:GetFRMRDate", ReplyAction = "*")]
        TelnoVik.KZ.COM.Mtbz.GetFRMRDateResponse GetFRMRDate(TelnoVik.KZ.COM.Mtbz.GetFRMRDateRequest request);

        [System.ServiceModel.OperationContractAttribute(Action = "http://imc.parus-s.ru#Exchange:EGISZ_getInfoFRMR", ReplyAction = "*")]
        TelnoVik.KZ.COM.Mtbz.EGISZ_getInfoFRMRResponse EGISZ_getInfoFRMR(TelnoVik.KZ.COM.Mtbz.EGISZ_getInfoFRMRRequest request);

        [System.ServiceModel.OperationContractAttribute(Action = "http://imc.parus-s.ru#Exchange:IMC_DownloadUser", ReplyAction = "*")]
        TelnoVik.KZ.COM.Mtbz.IMC_DownloadUserResponse IMC_DownloadUser(TelnoVik.KZ.COM.Mtbz.IMC_DownloadUserRequest request);

        [System.ServiceModel.OperationContractAttribute(Action = "http://imc.parus-s.ru#Exchange:GetExportFileForFHD", ReplyAction = "*")]
        [return: System.ServiceModel.MessageParameterAttribute(Name = "return")]
        byte[] GetExportFileForFHD(byte[] UnloadingDirectory);

        [System.ServiceModel.OperationContractAttribute(Action = "http://imc.parus-s.ru#Exchange:DownloadStruktOrg", ReplyAction = "*")]
        [return: System.ServiceModel.MessageParameterAttribute(Name = "return")]
        string DownloadStruktOrg(byte[] DataFile);
    }

    [ComVisible(true)]
    public enum Sex
    {
        [XmlEnum("Мужской")]
        Male,

        [XmlEnum("Женский")]
        Female,
    }

    /// <summary>
    /// Тип занятости
    /// </summary>
    [ComVisible(true)]
    public enum TypeEmployment
    {
        [XmlEnum("")]
        Empty = -1,
        [XmlEnum("ОсновноеМестоРаботы")]
        PrimaryWorkplace,
        [XmlEnum("ВнутреннееСовместительство")]
        InternalPartTime,
        [XmlEnum("ВнешнееСовместительство")]
        ExternalPartTime
    }

    [ComVisible(true)]
    public enum TypeEmploymentRef
    {
        [XmlEnum("ОсновноеМестоРаботы")]
        [Description("Основное Место Работы")]
        PrimaryWorkplace,
        [XmlEnum("ВнутреннееСовместительство")]
        [Description("Внутреннее Совместительство")]
        InternalPartTime,
        [XmlEnum("Совместительство")]
        [Description("Внешнее Совместительство")]
        ExternalPartTime,
        [XmlEnum("")]
        [Description("Пустое значение")]
        Empty = -1
    }
}

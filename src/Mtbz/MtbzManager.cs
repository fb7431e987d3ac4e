/*
 * Exposes to COM the exchanges with the Mtbz server: building export documents, writing them as
 * XML, downloading reference books and uploading an employee data file. The server operations each
 * build a new MtbzServerInteractionClient from the enterprise list and the options resolved in the
 * constructor. Failures come back as Result values, which become fatal reports through
 * IUserInteraction. The RefDescriptions table maps reference names to relative file name bases,
 * and GetReferenceFileNameBase reads it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using TelnoVik.KZ.Common;
using TelnoVik.KZ.Common.XmlSerialization;
using TelnoVik.KZ.Controls;
using TelnoVik.KZ.Core;
using TelnoVik.KZ.Forms;
using CSharpFunctionalExtensions;
using Microsoft.Win32;

namespace TelnoVik.KZ.COM.Mtbz
{
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDispatch)]
    public class MtbzManager
    {
        /// <summary>
        /// These services are resolved once in the constructor and shared by every method, while
        /// the enterprise list is resolved again on each server call.
        /// </summary>
        private readonly IKZ _ikz;
        private readonly IOptions _options;
        private readonly IUserInteraction _userInteraction;
        private readonly IKTableManager _tableManager;

        public MtbzManager(IKZ ikz)
        {
            _ikz = ikz;
            _options = _ikz.GetService<IOptions>();
            _userInteraction = _ikz.GetService<IUserInteraction>();
            _tableManager = _ikz.GetService<IKTableManager>();
        }

        /// <summary>
        /// Создать ФУФ для дальнейшего заполнения
        /// </summary>
        public object CreateFuf()
        {
            // Every collection starts empty, so a caller can add items to each one without null
            // checks. The result is returned as object, and SerializeFuf also takes object and
            // recovers the type at run time.
            var result = new MtbzFuf
                {
                    Accruals = new Accruals(),
                    Employees = new Employees(),
                    Subdivisions = new Subdivisions(),
                    FOTs = new FOTs(),
                    StatePositions = new StatePositions(),
                };
            return result;
        }

        public void SerializeFuf(string nameFile, object mtbzFuf)
        {
            try
            {
                // The argument's runtime type decides the format. An MtbzFuf gets root element
                // Exchange in the exchange namespace, and an MtbzSimplifiedFuf gets root element
                // Описание with no namespace. Any other object, or null, makes the method return
                // without writing or showing anything.
                var fuf = mtbzFuf as MtbzFuf;
                if (fuf != null)
                {
                    var fufSerializer = GenericSerializer
                        .CreateSerializer<MtbzFuf>("Exchange", "http://exchange.example/ahd_salary",
                                          SerializeEncoding.Default, AppendXmlDeclaration.Yes, null);
                    fufSerializer.WriteFile(fuf, nameFile);
                }
                else
                {
                    var simplifiedFuf = mtbzFuf as MtbzSimplifiedFuf;
                    if (simplifiedFuf != null)
                    {
                        var fufSerializer = GenericSerializer
                            .CreateSerializer<MtbzSimplifiedFuf>("Описание", null,
                                              SerializeEncoding.Default, AppendXmlDeclaration.Yes, null);
                        fufSerializer.WriteFile(simplifiedFuf, nameFile);
                    }
                    else
                    {
                        return;
                    }
                }

                // Reached only after one of the two branches has written the file; the message
                // offers to open the file's folder.
                MsgBox.ShowOpenFolderMsg("Файл " + nameFile + " успешно сохранен", Path.GetDirectoryName(nameFile), "Учёт-Плюс", MessageBoxImage.Asterisk);
            }
            catch (InvalidOperationException e)
            {
                // Only InvalidOperationException is handled here, which is what XmlSerializer
                // throws for serialization errors; any other exception reaches the caller.
                _userInteraction.MakeReport(SharedEnums.UserInteractionEventLevel.Fatal, "Ошибка сохранения файла " + nameFile + ":\n\n" + e.AllExceptionMessages());
            }
        }

        public object CreateSimplifiedFuf()
        {
            var result = new MtbzSimplifiedFuf();
            return result;
        }

        public int DownloadReferenceToFile(string xmlFileName, string referenceName)
        {
            // forceOverwrite is true, so an existing file at the caller's path is replaced without
            // asking. The result is 1 on success and 0 on failure, and failures have already been
            // reported to the user.
            var msic = new MtbzServerInteractionClient(MtbzHelpers.GetOptions(_ikz.GetService<IEnterpriseList>(), _options), _ikz);
            var result = msic.DownloadReferenceToFile(referenceName, xmlFileName, true).DecorateFailureString(err => "Ошибка скачивания справочника " + referenceName + " с сервера МТБЗ:\n" + err);
            if (result.IsFailure)
                _userInteraction.MakeReport(SharedEnums.UserInteractionEventLevel.Fatal, result.Error);
            return result.IsSuccess ? 1 : 0;
        }

        internal int FillReferenceFromFile<T, TItem>(IKTable table, string xmlFileName, string referenceName) where T : class, IMtbzReference, new() where TItem : class, IMtbzReferenceItem, new()
        {
            // Loads the XML reference file into the given table through the converter, with T and
            // TItem choosing the reference and item types the XML is read as. Returns 1 or 0, like
            // DownloadReferenceToFile.
            var converter = new MtbzReferenceToTabConverter<T, TItem>(_ikz);
            var result = converter.FillTableReferenceFromXml(table, xmlFileName).DecorateFailureString(err => "Ошибка заполнения справочника МТБЗ '" + referenceName + "' из файла '" + xmlFileName + "':\n" + err);
            if (result.IsFailure)
                _userInteraction.MakeReport(SharedEnums.UserInteractionEventLevel.Fatal, result.Error);
            return result.IsSuccess ? 1 : 0;
        }

        internal void DownloadReference<T, TItem>(string referenceName, string fileNameBase) where T : class, IMtbzReference, new() where TItem : class, IMtbzReferenceItem, new()
        {
            // Both files share one base name: for example, T_GUIDE\mtbz_positions gives
            // mtbz_positions.xml and mtbz_positions.tab. _options.UpdatePath turns each into a
            // full path.
            var refTabFileName = fileNameBase + ".tab";
            var refXmlFileName = fileNameBase + ".xml";
            var refTabPath = _options.UpdatePath(refTabFileName);
            var refXmlPath = _options.UpdatePath(refXmlFileName);
            var msic = new MtbzServerInteractionClient(MtbzHelpers.GetOptions(_ikz.GetService<IEnterpriseList>(), _options), _ikz);
            // forceOverwrite is false here, so an existing XML file makes the client ask the user
            // before replacing it. Conversion to the .tab table runs only after a successful
            // download. The download error prefix is added to any failure in the chain, including
            // conversion failures.
            var result =
                msic.DownloadReferenceToFile(referenceName, refXmlPath, false)
                    .OnSuccess(s =>
                        {
                            var converter = new MtbzReferenceToTabConverter<T, TItem>(_ikz);
                            return converter.CreateAndSaveTableReferenceFromXml(refXmlPath, refTabPath);
                        })
                    .DecorateFailureString(err => "Ошибка скачивания справочника " + referenceName + " с сервера МТБЗ:\n" + err);
            if (result.IsFailure)
                _userInteraction.MakeReport(SharedEnums.UserInteractionEventLevel.Fatal, result.Error);
        }

        public void UploadEmployeesDataFile()
        {
            // Cancelling the dialog ends the method with no report.
            var openFileDialog = new OpenFileDialog
                {
                    Title = "Выберите файл для загрузки на сервер МТБЗ",
                    CheckFileExists = true,
                    Filter = "XML файлы (*.xml)|*.xml|Все файлы|*.*",
                    FilterIndex = 0,
                    RestoreDirectory = true,
                };
            if (openFileDialog.ShowDialog() != true)
                return;

            var filePathName = openFileDialog.FileName;

            var msic = new MtbzServerInteractionClient(MtbzHelpers.GetOptions(_ikz.GetService<IEnterpriseList>(), _options), _ikz);
            // The server response is appended to a log file beside the chosen file, named by
            // adding .log to its full name, and the success message points the user to it.
            var responseFileName = filePathName + ".log";
            var result =
                msic.UploadEmployeesDataFile(filePathName, responseFileName)
                    .DecorateFailureString(err => "Ошибка отправки файла '" + filePathName + "' на сервер МТБЗ.\nТекст ошибки:\n" + err);
            if (result.IsFailure)
                _userInteraction.MakeReport(SharedEnums.UserInteractionEventLevel.Fatal, result.Error);
            else
                _userInteraction.MakeReport(SharedEnums.UserInteractionEventLevel.Message, "Файл '" + filePathName + "' отправлен на сервер МТБЗ.\nТекст ответа сервера в файле '" + responseFileName + "'");
        }

        /// <summary>
        /// Relative base names without extension, under T_GUIDE. DownloadReference adds .xml and
        /// .tab to them, and RefDescriptions maps each reference name to one of them.
        /// </summary>
        public static string SubdivisionsRefFileNameBase
        {
            get { return @"T_GUIDE\mtbz_subdivisions"; }
        }

        public static string StatePositionsRefFileNameBase
        {
            get { return @"T_GUIDE\mtbz_statepositions"; }
        }

        public static string PositionsRefFileNameBase
        {
            get { return @"T_GUIDE\mtbz_positions"; }
        }

        public static string EmployeesRefFileNameBase
        {
            get { return @"T_GUIDE\mtbz_employees"; }
        }

        public static string IndividualRefFileNameBase
        {
            get { return @"T_GUIDE\mtbz_individuals"; }
        }

        public static string SpecRefFileNameBase
        {
            get { return @"T_GUIDE\mtbz_spec"; }
        }

        /// <summary>
        /// COM interop exposes only instance members, so these wrappers make the constant names
        /// readable from COM clients, which cannot reach the static file name bases above.
        /// </summary>
        public string MtbzSubdivisionsReferenceName
        {
            get { return _MtbzSubdivisionsReferenceName; }
        }

        public string MtbzStatePositionsReferenceName
        {
            get { return _MtbzStatePositionsReferenceName; }
        }

        public string MtbzPositionsReferenceName
        {
            get { return _MtbzPositionsReferenceName; }
        }

        public string MtbzEmployeesReferenceName
        {
            get { return _MtbzEmployeesReferenceName; }
        }


        public string MtbzIndividualsReferenceName
        {
            get { return _MtbzIndividualsReferenceName; }
        }

        public string MtbzSpecialtiesReferenceName
        {
            get { return _MtbzSpecialtiesReferenceName; }
        }

        /// <summary>
        /// Looks the name up with the dictionary's default case-sensitive comparison. For example,
        /// _ИМЦ_ФизическиеЛица gives T_GUIDE\mtbz_individuals, an unknown or differently cased name
        /// gives a failure quoting it, and a null name makes TryGetValue throw
        /// ArgumentNullException.
        /// </summary>
        internal static Result<string> GetReferenceFileNameBase(string referenceName)
        {
            RefDescr refDescr;
            if (!RefDescriptions.TryGetValue(referenceName, out refDescr))
                return Result.Fail<string>("Неверное имя справочника МТБЗ '" + referenceName + "'");
            return Result.Ok(refDescr.RefFileNameBase);
        }

        internal struct RefDescr
        {
            public string RefFileNameBase;
        }

        /// <summary>
        /// Holds one entry for each of the six reference names. The constants can be used here
        /// before their declarations because they are compile-time constants.
        /// </summary>
        internal static Dictionary<string, RefDescr> RefDescriptions = new Dictionary<string, RefDescr>()
            {
                { _MtbzSubdivisionsReferenceName, new RefDescr() { RefFileNameBase = SubdivisionsRefFileNameBase} },
                { _MtbzStatePositionsReferenceName, new RefDescr() { RefFileNameBase = StatePositionsRefFileNameBase} },
                { _MtbzPositionsReferenceName, new RefDescr() { RefFileNameBase = PositionsRefFileNameBase} },
                { _MtbzEmployeesReferenceName, new RefDescr() { RefFileNameBase = EmployeesRefFileNameBase} },
                { _MtbzIndividualsReferenceName, new RefDescr() { RefFileNameBase = IndividualRefFileNameBase} },
                { _MtbzSpecialtiesReferenceName, new RefDescr() { RefFileNameBase = SpecRefFileNameBase } },
            };

        /// <summary>
        /// These names serve as the RefDescriptions keys and are exposed through the instance
        /// properties above.
        /// </summary>
        private const string _MtbzSubdivisionsReferenceName = "_ИМЦ_ПодразделенияОрганизаций";
        private const string _MtbzStatePositionsReferenceName = "_ИМЦ_ЭК_ШтатныеДолжности";
        private const string _MtbzPositionsReferenceName = "_ИМЦ_ДолжностиОрганизаций";
        private const string _MtbzEmployeesReferenceName = "_ИМЦ_СотрудникиОрганизаций";
        private const string _MtbzIndividualsReferenceName = "_ИМЦ_ФизическиеЛица";
        private const string _MtbzSpecialtiesReferenceName = "_ИМЦ_СпециальностиДПО";
    }
}

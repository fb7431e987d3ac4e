/*
 * Holds the accrual record used in Mtbz exchange files and the client for the Mtbz web service.
 * Accrual hides its DateTime values from XmlSerializer and exposes year-month-day string proxies
 * under the element names. The client downloads a reference book with GetDictionary and writes the
 * returned bytes to a file. To upload an employee data file, it packs the file into a gzip tar
 * archive, sends it with PutCalculations, unpacks the single file in the answer and reads it as an
 * UploadResult, logging responses and exceptions.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using System.Windows.Input;
using CSharpFunctionalExtensions;
using TelnoVik.KZ.Common;
using TelnoVik.KZ.Common.XmlSerialization;
using TelnoVik.KZ.Controls;
using TelnoVik.KZ.Core;
using TelnoVik.KZ.Forms;


namespace TelnoVik.KZ.COM.Mtbz
{
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDispatch)]
    public class Accrual
    {
        public Accrual()
        {
        }

        public string UID_Sot { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// IsNullable makes XmlSerializer write a null value as an empty element marked xsi:nil
        /// rather than leaving the element out; the same holds for KFO, STF, HoursWorked and
        /// NormWorked.
        /// </summary>
        [XmlElement(IsNullable = true)]
        public int? KEK { get; set; }

        [XmlElement(IsNullable = true)]
        public int? KFO { get; set; }

        [XmlElement(IsNullable = true)]
        public string STF { get; set; }

        /// <summary>
        /// Hidden from XmlSerializer; DateStr carries it as text under the element name Date, and
        /// DateBegin and DateEnd follow the same pattern.
        /// </summary>
        [XmlIgnore]
        public DateTime Date { get; set; }

        [XmlElement("Date")]
        public string DateStr
        {
            // Formats through ToXmlString and parses through ToDateTime, so only the date part
            // survives a round trip.
            get { return Date.ToXmlString(); }
            set { Date = value.ToDateTime(); }
        }

        public double Summ { get; set; }

        public bool ThisSalary { get; set; }

        public string UID_Subdiv { get; set; }

        [XmlIgnore]
        public DateTime DateBegin { get; set; }

        [XmlElement("DateBegin")]
        public string DateBeginStr
        {
            get { return DateBegin.ToXmlString(); }
            set { DateBegin = value.ToDateTime(); }
        }

        [XmlIgnore]
        public DateTime DateEnd { get; set; }

        [XmlElement("DateEnd")]
        public string DateEndStr
        {
            get { return DateEnd.ToXmlString(); }
            set { DateEnd = value.ToDateTime(); }
        }

        [XmlElement(IsNullable = true)]
        public int? HoursWorked { get; set; }

        [XmlElement(IsNullable = true)]
        public int? NormWorked { get; set; }
    }

    public class MtbzServerInteractionClient
    {

        /// <summary>
        /// The archiver is created once per client for gzip tar archives, and it both packs the
        /// upload and unpacks the server's answer.
        /// </summary>
        public MtbzServerInteractionClient(MtbzServiceOptions options, IServiceProviderT serviceProvider)
        {
            Options = options;
            ServiceProvider = serviceProvider;
            UserInteraction = serviceProvider.GetService<IUserInteraction>();
            Archiver = serviceProvider.GetService<IArchiverFactory>().CreateArchiver(ArchiveType.GzipTar);
            ServiceHelper = new MtbzServiceHelper(Options);
        }

        public MtbzServiceOptions Options { get; }
        protected IUserInteraction UserInteraction { get; }
        protected IServiceProviderT ServiceProvider { get; }
        protected IArchiver Archiver { get; }
        protected MtbzServiceHelper ServiceHelper { get; }

        public Result<string> DownloadReferenceToFile(string referenceName, string fileName, bool forceOverwrite)
        {
            try
            {
                // The wait cursor is restored when the block is left, including through the early
                // returns below.
                using (new MouseOverrideCursorKeeper(Cursors.Wait))
                {
                    var fi = new FileInfo(fileName);
                    if (!Directory.Exists(fi.DirectoryName))
                        return Result.Fail<string>("Папка " + fi.DirectoryName + " не найдена. Файл справочника не может быть записан");

                    // Set when the file exists and overwriting is allowed, either by
                    // forceOverwrite or by the user answering Yes. Any other answer ends with a
                    // Cancel result and leaves the file untouched.
                    var needToDelete = false;

                    if (System.IO.File.Exists(fileName))
                    {
                        if (!forceOverwrite)
                        {
                            if (UserInteraction.AskForAccept(SharedEnums.UserInteractionEventLevel.Warning, "Файл " + fileName + " существует. Перезаписать?") != SharedEnums.UserReaction.Yes)
                                return Result.Cancel<string>("Файл " + fileName + " существует");
                        }
                        needToDelete = true;
                    }

                    var channel = ServiceHelper.CreateChannel();
                    var request = new GetDictionaryRequest(new GetDictionaryRequestBody()
                    {
                        KodLpu = Options.LpuCode,
                        Name_Dictionary = referenceName,
                    });
                    var response = channel.GetDictionary(request);
                    var responseData = response.Body.@return;

                    // The old file is removed only after the server has answered, so a failed
                    // request leaves it in place. The delete is needed because FileMode.CreateNew
                    // throws when the file already exists.
                    if (needToDelete)
                        System.IO.File.Delete(fileName);

                    using (var stream = new FileStream(fileName, FileMode.CreateNew, FileAccess.ReadWrite))
                    {
                        stream.Write(responseData, 0, responseData.Length);
                    }
                }
                return Result.Ok(fileName);
            }
            catch (Exception ex)
            {
                // Every exception, whether from the service call or from file access, becomes a
                // failure result carrying all nested messages.
                return Result.Fail<string>("Ошибка загрузки справочника '" + referenceName + "'.\nТекст ошибки:\n" + ex.AllExceptionMessages());
            }
        }

        /// <summary>
        /// Shape of the XML document inside the upload response archive: the root element is root,
        /// and the property names match its child element names.
        /// </summary>
        [XmlRoot("root")]
        public class UploadResult
        {
            public int РезультатЗагрузки { get; set; }
            public string ДетальнаяИнформацияПоВыгрузке { get; set; }
        }

        private string GetDefaultLogFileName(string filePathName)
        {
            return filePathName + ".log";
        }

        private string FormatLogMessage(DateTime dateTime, string caption, string message)
        {
            // Each entry starts with Options.LpuCode and the time in the current culture's general
            // format. Then come the caption (Message when null), the text and a separator line.
            var logMessage = string.Format("CodeLpu={0}, Date={1:G}\n", Options.LpuCode, dateTime)
                + (caption ?? "Message") + ":\n"
                + message + "\n"
                + "========================================\n";
            return logMessage;
        }

        public Result UploadEmployeesDataFile(string filePathName, string logFilePathName)
        {
            // A null log path falls back to the data file's path with .log appended. The temp file
            // list and the extraction folder are declared outside the try, so the finally block
            // can remove them whichever step fails.
            var logFileName = logFilePathName ?? GetDefaultLogFileName(filePathName);
            var filesToDelete = new List<string>();
            string extractTempPath = null;
            try
            {
                using (new MouseOverrideCursorKeeper(Cursors.Wait))
                {
                    if (!System.IO.File.Exists(filePathName))
                        return Result.Fail("Не найден файл " + filePathName);

                    var tempPath = Path.GetTempPath();
                    // ArchiverUtils names the archive for this archiver in the system temp folder,
                    // and the extraction folder gets a random name there.
                    var tmpArchiveFullName = Path.Combine(tempPath, ArchiverUtils.GenerateTempArchiveFileName(Archiver));

                    var fileToSend = Path.GetFileName(filePathName);
                    var fileDir = Path.GetDirectoryName(filePathName);

                    extractTempPath = Path.Combine(tempPath, Path.GetRandomFileName());
                    Directory.CreateDirectory(extractTempPath);

                    IList<string> responseFileList = null;
                    // Only the chosen file is packed, taken from its own folder. Each OnSuccess
                    // step runs only when the previous one succeeded, and the first failure
                    // becomes the method's result.
                    return Archiver.Compress(tmpArchiveFullName, fileDir, fileToSend, null, null)
                                   .OnSuccess(() =>
                                           {
                                               var tmpArchiveBytes = System.IO.File.ReadAllBytes(tmpArchiveFullName);
                                               filesToDelete.Add(tmpArchiveFullName);

                                               var channel = ServiceHelper.CreateChannel();
                                               // The request carries Options.LpuCode, today's date
                                               // in year-month-day form and the archive bytes, and
                                               // the reply body holds the server's answer as a byte
                                               // array.
                                               var request = new PutCalculationsRequest(new PutCalculationsRequestBody()
                                               {
                                                   CodeLPU = Options.LpuCode,
                                                   Date = DateTime.Now.Date.ToXmlString(),
                                                   ZippedFile = tmpArchiveBytes,
                                               });
                                               var response = channel.PutCalculations(request);
                                               return response.Body.@return;
                                           })
                                   .OnSuccess(
                                       responseBytes =>
                                           {
                                               // An empty answer is a failure; otherwise the bytes
                                               // are saved to a second temp archive and listed
                                               // before anything is extracted.
                                               if (responseBytes.Length == 0)
                                                   return Result.Fail("Пустой ответ сервера");

                                               var tmpResponseFullName = Path.Combine(tempPath, ArchiverUtils.GenerateTempArchiveFileName(Archiver));
                                               System.IO.File.WriteAllBytes(tmpResponseFullName, responseBytes);
                                               filesToDelete.Add(tmpResponseFullName);

                                               return Archiver.GetFileList(tmpResponseFullName)
                                                   .OnSuccess(fileList =>
                                                       {
                                                           responseFileList = fileList;
                                                           // The answer must hold exactly one file: for
                                                           // example, two names give a failure stating the
                                                           // count 2 and both names. The list is kept in
                                                           // responseFileList because the next step needs the
                                                           // names after extraction.
                                                           if (fileList.Count != 1)
                                                               return Result.Fail(string.Format("В ответе сервера количество файлов ({0}) не совпадает с ожидаемым (файлы в ответе сервера: {1})", fileList.Count, string.Join(",", fileList)));
                                                           return Archiver.Extract(tmpResponseFullName, extractTempPath, "*", null, null);
                                                       })
                                                   .DecorateFailureString(err => "Ошибка распаковки архива ответа: " + err);
                                           })
                                   .OnSuccess(() =>
                                                   responseFileList
                                                       .Select(fileName => Path.Combine(extractTempPath, fileName))
                                                       .ToList())
                                   .OnSuccess(
                                       fileList =>
                                           {
                                               // The raw response text is appended to the log
                                               // before it is parsed, so the log keeps it even when
                                               // deserialization fails.
                                               var responseFullName = fileList[0];
                                               var responseContent = System.IO.File.ReadAllText(responseFullName);
                                               var logMessage = FormatLogMessage(DateTime.Now, "Response", responseContent);
                                               System.IO.File.AppendAllText(logFileName, logMessage);
                                               filesToDelete.Add(responseFullName);

                                               var uploadResult = GenericSerializer<UploadResult>.Deserialize(responseContent);
                                               // Any nonzero РезультатЗагрузки counts as success,
                                               // while zero gives a failure carrying
                                               // ДетальнаяИнформацияПоВыгрузке.
                                               if (uploadResult.РезультатЗагрузки != 0)
                                                   return Result.Ok();
                                               return Result.Fail("Сервер вернул ошибку загрузки файла:\n" + uploadResult.ДетальнаяИнформацияПоВыгрузке);
                                           });
                }
            }
            catch (Exception ex)
            {
                // The exception text is written to the log with the caption Exception and also
                // returned as the failure message.
                var msg = ex.AllExceptionMessages();

                var logMessage = FormatLogMessage(DateTime.Now, "Exception", msg);
                System.IO.File.AppendAllText(logFileName, logMessage);
                return Result.Fail(msg);
            }
            finally
            {
                // Removes the temp archives and the extracted response file added above, then the
                // extraction folder itself.
                filesToDelete.ForEach(fileName => System.IO.File.Delete(fileName));
                if (extractTempPath != null)
                    Directory.Delete(extractTempPath);
            }
        }
    }
}

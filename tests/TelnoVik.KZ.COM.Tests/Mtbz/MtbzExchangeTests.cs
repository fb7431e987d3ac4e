/*
 * Runs the service calls against a local ExchangeServer over the channel that MtbzServiceHelper
 * builds from MtbzHelpers.GetOptions. The constructor starts the server first, then writes a
 * reference file into the server's folder, an enterprise list and an options.ini pointing at the
 * server, and creates KZApp last. Options and Channel are rebuilt on every access, so a test that
 * rewrites options.ini before touching them gets a channel with the new credentials. The tests
 * cover reading a reference, failing answers, uploading an archive and reading the archived
 * result, and that every other contract operation reaches the server.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using System.ServiceModel.Description;
using MtbzExchange;
using TelnoVik.KZ.COM.Mtbz;
using TelnoVik.KZ.Common;
using TelnoVik.KZ.Common.XmlSerialization;
using TelnoVik.KZ.Core;
using Xunit;
using File = System.IO.File;

namespace TelnoVik.KZ.COM.Tests.Mtbz
{
    /// <summary>
    /// The service calls of MtbzServerInteractionClient (whose methods hold a WPF wait cursor) through the channel the
    /// project builds (MtbzServiceHelper over MtbzHelpers.GetOptions) against the stand-in service on 127.0.0.1.
    /// </summary>
    public sealed class MtbzExchangeTests : IDisposable
    {
        /// <summary>
        /// Reference name used both for the file the server serves (the name plus .xml) and for the
        /// request.
        /// </summary>
        private const string Specialties = "_ИМЦ_СпециальностиДПО";
        private readonly TestKzHome _home = new TestKzHome();
        /// <summary>
        /// Started before any file is written, because options.ini needs its Url.
        /// </summary>
        private readonly ExchangeServer _server;
        private readonly KZApp _kz;

        public MtbzExchangeTests()
        {
            // The last two arguments are the credentials the server checks; a differently crypted
            // password in options.ini gets a 401 from it.
            _server = new ExchangeServer(_home.PathOf("service"), "kz", "mtbz12");
            _home.Write(@"service\" + Specialties + ".xml", "<Dictionary_information><Элемент><Код>1</Код></Элемент></Dictionary_information>");
            // Enterprise 1 with LPU code 5501, which options.ini selects as BaseEnterprise; the
            // code shows up in the not-found message and in the folder name of an upload.
            _home.Write("enterprises.ini", "[1]\nLpuCode=5501\n");
            // Writes the crypted form that matches the server's credentials; AFailingAnswerThrows
            // overwrites it to check a refused login.
            WriteOptions("ICAgIGFz"); // mtbz12
            // Created after the files above are written; Options takes its enterprise list and
            // options services on each use.
            _kz = new KZApp(true);
        }

        public void Dispose()
        {
            _server.Dispose();
            _home.Dispose();
        }

        private void WriteOptions(string cryptedPassword)
        {
            // Spaces around the Url are part of the written value, and the tests still expect the
            // channel to reach the server with it.
            _home.Write("options.ini", "[system]\nBaseEnterprise=1\n[mtbz]\nMTBZServ= " + _server.Url + " \nMTBZUser=kz\nMTBZPass=" + cryptedPassword + "\n");
        }

        /// <summary>
        /// Read anew on every access, so options written after construction are seen.
        /// </summary>
        private MtbzServiceOptions Options => MtbzHelpers.GetOptions(_kz.GetService<IEnterpriseList>(), _kz.GetService<IOptions>());

        /// <summary>
        /// A new channel per access, built from the current Options.
        /// </summary>
        private ExchangePortType Channel => new MtbzServiceHelper(Options).CreateChannel();

        [Fact]
        public void GetDictionaryAnswersTheReferenceFile()
        {
            // The body is wrapped in the request message type the contract method takes.
            var response = Channel.GetDictionary(new GetDictionaryRequest(new GetDictionaryRequestBody
            {
                KodLpu = Options.LpuCode,
                Name_Dictionary = Specialties,
            }));

            // The return bytes must equal the reference file byte for byte.
            Assert.Equal(File.ReadAllBytes(_home.PathOf(@"service\" + Specialties + ".xml")), response.Body.@return);
        }

        [Theory]
        [InlineData("ICAgIGFz", "_ИМЦ_Неизвестный", "Справочник '_ИМЦ_Неизвестный' не найден (КодЛПУ 5501)")]
        [InlineData("ICAgIGFy", Specialties, "401")]
        public void AFailingAnswerThrows(string cryptedPassword, string referenceName, string message)
        {
            // Overwrites the constructor's options before Options or Channel is first read.
            WriteOptions(cryptedPassword);

            // ThrowsAny, since a fault and a refused login come back as different exception types.
            var ex = Assert.ThrowsAny<Exception>(() => Channel.GetDictionary(new GetDictionaryRequest(new GetDictionaryRequestBody
            {
                KodLpu = Options.LpuCode,
                Name_Dictionary = referenceName,
            })));

            // The text is looked for across AllExceptionMessages rather than Message: a missing
            // reference carries its name and LPU code 5501, a refused login carries 401.
            Assert.Contains(message, ex.AllExceptionMessages());
        }

        /// <summary>The steps of MtbzServerInteractionClient.UploadEmployeesDataFile: pack, PutCalculations, unpack, read.</summary>
        [Theory]
        [InlineData("<Exchange xmlns=\"http://exchange.example/ahd_salary\"><Accruals /></Exchange>", 1, "загружено файлов 1 (fuf.xml)")]
        [InlineData("<Exchange>", 0, "fuf.xml: ")]
        public void PutCalculationsTakesTheArchiveAndAnswersAnArchivedResult(string content, int expected, string detail)
        {
            // The answer is read back below with this same archiver.
            var archiver = _kz.GetService<IArchiverFactory>().CreateArchiver(ArchiveType.GzipTar);
            var file = _home.Write(@"upload\fuf.xml", content);
            var archive = _home.PathOf(ArchiverUtils.GenerateTempArchiveFileName(archiver));
            // Packs only fuf.xml from the upload folder into the archive.
            Assert.True(archiver.Compress(archive, Path.GetDirectoryName(file), Path.GetFileName(file), null, null).IsSuccess);
            // The server names the folder it unpacks into from the LPU code and this date.
            var date = DateTime.Now.Date.ToXmlString();

            var response = Channel.PutCalculations(new PutCalculationsRequest(new PutCalculationsRequestBody
            {
                CodeLPU = Options.LpuCode,
                Date = date,
                ZippedFile = File.ReadAllBytes(archive),
            }));

            // The archive was unpacked into ReceivedFolder under 5501_ plus the date, and the file
            // arrives unchanged.
            Assert.Equal(content, File.ReadAllText(Path.Combine(_server.ReceivedFolder, "5501_" + date, "fuf.xml")));
            var answer = _home.PathOf(ArchiverUtils.GenerateTempArchiveFileName(archiver));
            // The return bytes are an archive too; they are written to disk so the archiver can
            // list and extract them.
            File.WriteAllBytes(answer, response.Body.@return);
            // The answer archive holds exactly one file, result.xml.
            Assert.Equal(new[] { "result.xml" }, archiver.GetFileList(answer).Value);
            Assert.True(archiver.Extract(answer, _home.PathOf("answer"), "*", null, null).IsSuccess);
            // Read with the UploadResult type the client uses, so its element names are checked as
            // well.
            var result = GenericSerializer<MtbzServerInteractionClient.UploadResult>.Deserialize(File.ReadAllText(_home.PathOf(@"answer\result.xml")));
            // A well-formed Exchange document counts as one loaded file; the unclosed one in the
            // second case loads none, and its detail starts with the file name.
            Assert.Equal(expected, result.РезультатЗагрузки);
            Assert.Contains(detail, result.ДетальнаяИнформацияПоВыгрузке);
        }

        /// <summary>
        /// Every operation of the contract goes through the channel under its own element and SOAPAction (the stand-in
        /// names the operation it received in its fault), and its answer is described under the operation's name.
        /// </summary>
        [Fact]
        public void TheChannelCarriesEveryOperationOfTheContract()
        {
            // Operation descriptions come from the contract type itself, not from the server.
            var contract = ContractDescription.GetContract(typeof(ExchangePortType));
            // GetDictionary and PutCalculations are tested above; the count of 50 fails as soon as
            // the contract gains or loses an operation.
            var others = contract.Operations.Where(o => o.Name != "GetDictionary" && o.Name != "PutCalculations").ToList();
            Assert.Equal(50, others.Count);

            foreach (var operation in others)
            {
                var method = operation.SyncMethod;
                // Each parameter gets an empty value of its type, see Empty.
                var args = method.GetParameters().Select(p => Empty(p.ParameterType)).ToArray();
                // Invoking through reflection wraps the channel's exception in
                // TargetInvocationException.
                var ex = Assert.Throws<TargetInvocationException>(() => { method.Invoke(Channel, args); });

                // The server faults on each of these operations and names it, which shows the
                // request arrived under that operation's name.
                Assert.IsType<FaultException>(ex.InnerException);
                Assert.Equal("Операция " + operation.Name + " не поддерживается", ex.InnerException.Message);
                // Messages[1] is the reply; its body is named after the operation plus Response,
                // either as the wrapper or as its single part.
                var reply = operation.Messages[1].Body;
                Assert.Equal(operation.Name + "Response", reply.WrapperName ?? reply.Parts.Single().Name);
            }
        }

        /// <summary>
        /// Plain parameter types get their default value (null for reference types); a message
        /// contract type gets an instance that holds a new empty object of its Body field's type.
        /// </summary>
        private static object Empty(Type type)
        {
            if (type.GetCustomAttribute<MessageContractAttribute>() == null)
                return type.IsValueType ? Activator.CreateInstance(type) : null;
            // The wrapper is built through its constructor that takes the body as its only
            // argument.
            var body = type.GetField("Body").FieldType;
            return Activator.CreateInstance(type, Activator.CreateInstance(body));
        }
    }
}

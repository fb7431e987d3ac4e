// Stand-in for the MTBZ exchange web service (SOAP 1.1, contract namespace http://imc.parus-s.ru) that the add-in's
// MtbzServerInteractionClient calls: listens on 127.0.0.1, asks for HTTP Basic authorisation on every request (without
// a challenge, so a client must send it preemptively) and answers GetDictionary and PutCalculations.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.Linq;
using ICSharpCode.SharpZipLib.GZip;
using ICSharpCode.SharpZipLib.Tar;

namespace MtbzExchange
{
    /// <summary>
    /// GetDictionary(Name_Dictionary, KodLpu): the bytes of the file &lt;folder&gt;/&lt;Name_Dictionary&gt;.xml.
    /// PutCalculations(CodeLPU, Date, ZippedFile): unpacks the gzip-tar into &lt;folder&gt;/received/&lt;CodeLPU&gt;_&lt;Date&gt;/ and
    /// answers a gzip-tar holding one file, result.xml:
    /// &lt;root&gt;&lt;РезультатЗагрузки&gt;n&lt;/РезультатЗагрузки&gt;&lt;ДетальнаяИнформацияПоВыгрузке&gt;..&lt;/ДетальнаяИнформацияПоВыгрузке&gt;&lt;/root&gt;,
    /// n the number of files received when every one is well-formed XML, else 0 with the errors.
    /// Anything else (an unknown reference, operation or archive) is answered with a SOAP fault.
    /// </summary>
    public sealed class ExchangeServer : IDisposable
    {
        public const string Namespace = "http://imc.parus-s.ru";
        private const string SoapNamespace = "http://schemas.xmlsoap.org/soap/envelope/";

        private readonly HttpListener _listener = new HttpListener();
        private readonly Thread _thread;
        private readonly string _authorization;

        /// <param name="folder">References as &lt;name&gt;.xml; received uploads go to its sub folder "received".</param>
        /// <param name="port">0: a free port.</param>
        public ExchangeServer(string folder, string userName, string password, int port = 0)
        {
            Folder = Path.GetFullPath(folder);
            _authorization = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(userName + ":" + password));
            Url = "http://127.0.0.1:" + (port == 0 ? FreePort() : port) + "/exchange";
            _listener.Prefixes.Add(Url + "/");
            _listener.Start();
            _thread = new Thread(Serve) { IsBackground = true, Name = "MtbzExchange" };
            _thread.Start();
        }

        public string Folder { get; }

        /// <summary>The address to give the client (option MTBZServ).</summary>
        public string Url { get; }

        public string ReceivedFolder => Path.Combine(Folder, "received");

        public void Dispose()
        {
            _listener.Close();
            _thread.Join(5000);
        }

        private static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        private void Serve()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = _listener.GetContext();
                }
                catch (Exception) when (!_listener.IsListening)
                {
                    return;
                }
                catch (HttpListenerException)
                {
                    return;
                }
                try
                {
                    Answer(context);
                }
                catch (Exception ex)
                {
                    Console.Error.WriteLine(ex);
                }
                finally
                {
                    context.Response.Close();
                }
            }
        }

        private void Answer(HttpListenerContext context)
        {
            var request = context.Request;
            var response = context.Response;
            if (request.HttpMethod != "POST")
            {
                response.StatusCode = 405;
                return;
            }
            if (request.Headers["Authorization"] != _authorization)
            {
                response.StatusCode = 401;
                return;
            }
            XElement operation;
            using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
                operation = XDocument.Load(reader).Root?.Element(XName.Get("Body", SoapNamespace))?.Elements().FirstOrDefault();
            var soapAction = (request.Headers["SOAPAction"] ?? "").Trim('"');
            XElement result;
            try
            {
                if (operation == null || operation.Name.Namespace != Namespace || soapAction != Namespace + "#Exchange:" + operation.Name.LocalName)
                    throw new SoapFault("Неизвестная операция: " + soapAction);
                switch (operation.Name.LocalName)
                {
                    case "GetDictionary":
                        result = Reply("GetDictionary", GetDictionary(Value(operation, "Name_Dictionary"), Value(operation, "KodLpu")));
                        break;
                    case "PutCalculations":
                        result = Reply("PutCalculations", PutCalculations(Value(operation, "CodeLPU"), Value(operation, "Date"),
                            Convert.FromBase64String(Value(operation, "ZippedFile"))));
                        break;
                    default:
                        throw new SoapFault("Операция " + operation.Name.LocalName + " не поддерживается");
                }
            }
            catch (Exception ex) when (ex is SoapFault || ex is FormatException || ex is IOException || ex is TarException || ex is GZipException)
            {
                response.StatusCode = 500;
                result = new XElement(XName.Get("Fault", SoapNamespace),
                    new XElement("faultcode", "s:Server"),
                    new XElement("faultstring", ex.Message));
            }
            var envelope = new XElement(XName.Get("Envelope", SoapNamespace), new XAttribute(XNamespace.Xmlns + "s", SoapNamespace),
                new XElement(XName.Get("Body", SoapNamespace), result));
            response.ContentType = "text/xml; charset=utf-8";
            var bytes = new UTF8Encoding(false).GetBytes(envelope.ToString(SaveOptions.DisableFormatting));
            response.ContentLength64 = bytes.Length;
            response.OutputStream.Write(bytes, 0, bytes.Length);
        }

        private static string Value(XElement operation, string name)
        {
            return (string)operation.Element(XName.Get(name, Namespace)) ?? "";
        }

        private static XElement Reply(string operation, byte[] result)
        {
            return new XElement(XName.Get(operation + "Response", Namespace),
                new XElement(XName.Get("return", Namespace), Convert.ToBase64String(result)));
        }

        private byte[] GetDictionary(string name, string lpuCode)
        {
            var file = Path.Combine(Folder, name + ".xml");
            if (name.Length == 0 || name.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0 || !File.Exists(file))
                throw new SoapFault("Справочник '" + name + "' не найден (КодЛПУ " + lpuCode + ")");
            return File.ReadAllBytes(file);
        }

        private byte[] PutCalculations(string lpuCode, string date, byte[] zippedFile)
        {
            var target = Path.Combine(ReceivedFolder, lpuCode + "_" + date);
            Directory.CreateDirectory(target);
            var received = new List<string>();
            var errors = new List<string>();
            using (var tar = new TarInputStream(new GZipInputStream(new MemoryStream(zippedFile)), Encoding.UTF8))
            {
                TarEntry entry;
                while ((entry = tar.GetNextEntry()) != null)
                {
                    if (entry.IsDirectory)
                        continue;
                    var name = Path.GetFileName(entry.Name);
                    var path = Path.Combine(target, name);
                    using (var output = File.Create(path))
                        tar.CopyEntryContents(output);
                    received.Add(name);
                    try
                    {
                        XDocument.Load(path);
                    }
                    catch (XmlException ex)
                    {
                        errors.Add(name + ": " + ex.Message);
                    }
                }
            }
            if (received.Count == 0)
                errors.Add("Архив не содержит файлов");
            var detail = errors.Count == 0
                ? "КодЛПУ " + lpuCode + ", дата " + date + ": загружено файлов " + received.Count + " (" + string.Join(", ", received) + ")"
                : "КодЛПУ " + lpuCode + ", дата " + date + ": " + string.Join("; ", errors);
            var answer = new XDocument(new XDeclaration("1.0", "utf-8", null),
                new XElement("root",
                    new XElement("РезультатЗагрузки", errors.Count == 0 ? received.Count : 0),
                    new XElement("ДетальнаяИнформацияПоВыгрузке", detail)));
            return Pack("result.xml", answer);
        }

        private static byte[] Pack(string name, XDocument document)
        {
            var content = new MemoryStream();
            using (var writer = XmlWriter.Create(content, new XmlWriterSettings { Encoding = new UTF8Encoding(false) }))
                document.Save(writer);
            var data = content.ToArray();
            var archive = new MemoryStream();
            using (var tar = new TarOutputStream(new GZipOutputStream(archive), Encoding.UTF8))
            {
                var entry = TarEntry.CreateTarEntry(name);
                entry.Size = data.Length;
                entry.ModTime = DateTime.UtcNow;
                tar.PutNextEntry(entry);
                tar.Write(data, 0, data.Length);
                tar.CloseEntry();
            }
            return archive.ToArray();
        }

        private sealed class SoapFault : Exception
        {
            public SoapFault(string message) : base(message)
            {
            }
        }
    }
}

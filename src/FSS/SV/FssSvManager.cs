/*
 * Exposes to COM clients three factory methods that return empty registry objects of FSS.ELN
 * types, and one method that writes a filled object to an XML file. A COM caller creates a
 * registry with one of the Create methods, fills it through late binding, and passes it back to
 * SerializeFuf with a file path. The root element written depends on the runtime type of the
 * object passed in.
 */
namespace TelnoVik.KZ.COM.FSS.SV
{
    using System.Runtime.InteropServices;

    using NLog;

    using TelnoVik.KZ.COM.Forms;
    using TelnoVik.KZ.Common;
    using TelnoVik.KZ.Common.XmlSerialization;
    using TelnoVik.KZ.Core;
    using TelnoVik.KZ.Core.DataBaseManager;
    using TelnoVik.KZ.Core.Helpers;
    using TelnoVik.KZ.Core.KTables;


    using FSS = TelnoVik.KZ.FSS;

    /// <summary>
    /// Интеграция с СВ
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    public class FssSvManager
    {
        private readonly IKZ _ikz;
        private readonly IOptions _options;
        private readonly IKTableManager _tableManager;

        /// <summary>
        /// Resolves the options and the table manager from the given service provider once, so
        /// every later call works with the same instances.
        /// </summary>
        public FssSvManager(IKZ ikz)
        {
            _ikz = ikz;
            _options = _ikz.GetService<IOptions>();
            _tableManager = _ikz.GetService<IKTableManager>();
        }

        public object CreateRegistrySv()
        {
            return new FSS.ELN.SubmitCovidWorkerRegistryRequestListType();
        }

        public object CreateRegistryInsured()
        {
            return new FSS.ELN.SVInsuredRegistryType();
        }

        public object CreateRegistryWorker2023()
        {
            return new FSS.ELN.Submit2023WorkerRegistrRequestListType();
        }

        /// <summary>
        /// Picks the root element name from the runtime type: 2023 worker registry, Covid worker
        /// registry or insured data. Any other object, including null, matches no case, so nothing
        /// is written and no error is raised. A blank or whitespace namespace is passed on as null.
        /// </summary>
        public void SerializeFuf(string nameFile, object svFuf, string defnamespace = null)
        {
            switch (svFuf)
            {
                case FSS.ELN.Submit2023WorkerRegistrRequestListType registry2023:
                    // Each branch writes UTF-8 with an XML declaration always included, to the
                    // path given in nameFile.
                    GenericSerializer.CreateSerializer<FSS.ELN.Submit2023WorkerRegistrRequestListType>(
                        "submit2023WorkerRegistrRequest",
                        string.IsNullOrWhiteSpace(defnamespace) ? null : defnamespace,
                        SerializeEncoding.Utf8,
                        AppendXmlDeclaration.Always).WriteFile(registry2023, nameFile);
                    break;
                case FSS.ELN.SubmitCovidWorkerRegistryRequestListType registry:
                    GenericSerializer.CreateSerializer<FSS.ELN.SubmitCovidWorkerRegistryRequestListType>(
                        "submitCovidWorkerRegistrRequest",
                        string.IsNullOrWhiteSpace(defnamespace) ? null : defnamespace,
                        SerializeEncoding.Utf8,
                        AppendXmlDeclaration.Always).WriteFile(registry, nameFile);
                        break;
                case FSS.ELN.SVInsuredRegistryType svInsured:
                    GenericSerializer.CreateSerializer<FSS.ELN.SVInsuredRegistryType>(
                        "insuredData", 
                        string.IsNullOrWhiteSpace(defnamespace) ? null : defnamespace, 
                        SerializeEncoding.Utf8, 
                        AppendXmlDeclaration.Always).WriteFile(svInsured, nameFile);
                    break;
            }
        }

    }
}

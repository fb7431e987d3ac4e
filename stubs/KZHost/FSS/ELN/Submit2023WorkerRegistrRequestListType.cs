// Stand-in for the KZ host's Submit2023WorkerRegistrRequestListType and Worker2023Type (TelnoVik.KZ.FSS.ELN): the
// 2023 registry of workers, a worker with position and employment dates.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace TelnoVik.KZ.FSS.ELN
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    [XmlType("submit2023WorkerRegistrRequestListType")]
    public class Submit2023WorkerRegistrRequestListType : FssRegistryRequestListType
    {
        [XmlElement("worker")]
        public List<Worker2023Type> Workers { get; set; } = new List<Worker2023Type>();

        /// <summary>Adds an empty worker for a script to fill.</summary>
        public Worker2023Type AddWorker()
        {
            var worker = new Worker2023Type();
            Workers.Add(worker);
            return worker;
        }
    }

    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    [XmlType("worker2023Type")]
    public class Worker2023Type : FssRegistryPersonType
    {
        [XmlElement("position")]
        public string Position { get; set; }

        [XmlElement("employmentDate", DataType = "date")]
        public DateTime EmploymentDate { get; set; }

        [XmlElement("dismissalDate", DataType = "date")]
        public DateTime DismissalDate { get; set; }

        public bool ShouldSerializeEmploymentDate() => EmploymentDate != default(DateTime);
        public bool ShouldSerializeDismissalDate() => DismissalDate != default(DateTime);
    }
}

// Stand-in for the KZ host's SubmitCovidWorkerRegistryRequestListType and CovidWorkerType (TelnoVik.KZ.FSS.ELN): the
// registry of workers on sick leave for the coronavirus restrictions, a worker with the period of the restriction.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace TelnoVik.KZ.FSS.ELN
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    [XmlType("submitCovidWorkerRegistrRequestListType")]
    public class SubmitCovidWorkerRegistryRequestListType : FssRegistryRequestListType
    {
        [XmlElement("worker")]
        public List<CovidWorkerType> Workers { get; set; } = new List<CovidWorkerType>();

        /// <summary>Adds an empty worker for a script to fill.</summary>
        public CovidWorkerType AddWorker()
        {
            var worker = new CovidWorkerType();
            Workers.Add(worker);
            return worker;
        }
    }

    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    [XmlType("covidWorkerType")]
    public class CovidWorkerType : FssRegistryPersonType
    {
        [XmlElement("dateFrom", DataType = "date")]
        public DateTime DateFrom { get; set; }

        [XmlElement("dateTo", DataType = "date")]
        public DateTime DateTo { get; set; }

        public bool ShouldSerializeDateFrom() => DateFrom != default(DateTime);
        public bool ShouldSerializeDateTo() => DateTo != default(DateTime);
    }
}

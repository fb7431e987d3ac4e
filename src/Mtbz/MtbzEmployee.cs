/*
 * Holds one employee record that COM clients fill through late binding and that XmlSerializer
 * writes out. Each of the four date properties has a backing field, so its setter can pass the
 * value through ToEmptyIfNotValid before storing it. The nullable end date uses ToNullIfNotValid
 * instead.
 */
using System;
using System.Xml.Serialization;
using TelnoVik.KZ.Core;

namespace TelnoVik.KZ.COM.Mtbz
{
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDispatch)]
    public class MtbzEmployee
    {
        /// <summary>
        /// Creates Position and Subdivision up front, so callers can set their fields on a new
        /// record without first assigning the nested objects.
        /// </summary>
        public MtbzEmployee()
        {
            Position = new MtbzPosition();
            Subdivision = new MtbzSubdivisionBase();
        }

        public string UID_Sot { get; set; }

        public string UID_FL { get; set; }

        /// <summary>
        /// DataType "date" makes XmlSerializer write only the date part, so any time of day in the
        /// stored value is not serialized.
        /// </summary>
        [XmlElement(DataType = "date")]
        public DateTime DateBirth
        {
            get { return _dateBirth;  }
            set { _dateBirth = value.ToEmptyIfNotValid(); }
        }

        [XmlElement(DataType = "date")]
        public DateTime DateStart
        {
            get { return _dateStart; }
            set { _dateStart = value.ToEmptyIfNotValid(); }
        }

        /// <summary>
        /// Unlike the other dates this one is nullable, and its setter uses ToNullIfNotValid, so
        /// the stored value may be null rather than an empty date.
        /// </summary>
        [XmlElement(DataType = "date")]
        public DateTime? DateEnd
        {
            get { return _dateEnd; }
            set { _dateEnd = value.ToNullIfNotValid(); }
        }

        [XmlElement(DataType = "date")]
        public DateTime DateEntry
        {
            get { return _dateEntry; }
            set { _dateEntry = value.ToEmptyIfNotValid(); }
        }


        public TypeEmployment TypeEmployment { get; set; }

        public double NumberBets { get; set; }

        public string Schedule { get; set; }

        public Sex Sex { get; set; }

        public string UID_SHP { get; set; }

        public string Surname { get; set; }

        public string Name { get; set; }

        public string MiddleName { get; set; }

        public string SNILS { get; set; }
        
        public string INN { get; set; }

        public MtbzPosition Position { get; set; }

        public MtbzSubdivisionBase Subdivision { get; set; }

        private DateTime? _dateEnd;

        private DateTime _dateBirth;

        private DateTime _dateStart;

        private DateTime _dateEntry;
    }
}

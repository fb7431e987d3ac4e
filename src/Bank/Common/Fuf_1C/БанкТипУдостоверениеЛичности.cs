/*
 * Identity document data for bank XML; every field, including the issue date, is a plain string
 * written as a child element.
 */
namespace TelnoVik.KZ.COM.Bank.Common.Fuf_1C
{
    public class БанкТипУдостоверениеЛичности
    {
        public string ВидДокумента { get; set; }

        public string Номер { get; set; }

        public string Серия { get; set; }

        public string ДатаВыдачи { get; set; }

        public string КемВыдан { get; set; }

        public string КодВидаДокумента { get; set; }

        public string КодПодразделения { get; set; }
    }
}

/*
 * Holds one person's registry data. LastName, FirstName and SecondName are computed from Fio
 * through FioHelper on every read, so only Fio needs to be set.
 */
using TelnoVik.KZ.COM.Bank.Common.Helpers;
using TelnoVik.KZ.COM.ChecksRegistry.Interfaces;

namespace TelnoVik.KZ.COM.ChecksRegistry
{
    public class ChecksRegistryPersonData : IChecksRegistryPersonData
    {
        public string Fio { get; set; }
        public string Account { get; set; }
        public string Tn { get; set; } // табельный, нужен ВТБ
        public string Position { get; set; }
        /// <summary>
        /// ChecksRegistryManager sets this only when the bank is Vtb; otherwise it stays 0.
        /// </summary>
        public double Salary { get; set; }
        public string Department { get; set; }
        public string LastName { get { return FioHelper.GetFamilia(Fio); } }
        public string FirstName { get { return FioHelper.GetName(Fio); } }
        public string SecondName { get { return FioHelper.GetPatronymic(Fio); } }
    }
}

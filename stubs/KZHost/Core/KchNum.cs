// Stand-in for the KZ host's KchNum, KchFieldConfig and KchFieldValKind (TelnoVik.KZ.Core): the fields of a personal
// card (К.Ч.) and how each is kept.
namespace TelnoVik.KZ.Core
{
    public enum KchNum
    {
        no_num = 0,
        Kch02_F = 2,
        Kch03_I = 3,
        Kch04_O = 4,
        Kch05_Pasport = 5,
        Kch06_DatRogd = 6,
        Surname = Kch02_F,
        Name = Kch03_I,
        Patronymic = Kch04_O,
        Passport = Kch05_Pasport,
        /// <summary>The department (its code in References.Departments) the person belongs to.</summary>
        idOrg = 10,
        /// <summary>The dismissal date.</summary>
        DateFIx = 20,
        IspDoljnBeginWork = 30,
        IspDoljnEndWork = 31,
        Телефон_регистр = 40,
        Емайл_адрес = 41
    }

    public enum KchFieldValKind
    {
        /// <summary>One value.</summary>
        single,
        /// <summary>Values that each start at a date.</summary>
        dated
    }

    public class KchFieldConfig
    {
        public KchFieldConfig(KchNum num, bool ispDoljn, KchFieldValKind fieldKind)
        {
            Num = num;
            IspDoljn = ispDoljn;
            FieldKind = fieldKind;
        }

        public KchNum Num { get; }

        /// <summary>True when the field is kept per position (combine), not per person.</summary>
        public bool IspDoljn { get; }

        public KchFieldValKind FieldKind { get; }
    }
}

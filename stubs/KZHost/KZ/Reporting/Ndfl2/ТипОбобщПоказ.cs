// Stand-in for the KZ host's ТипОбобщПоказ and ТипСумСтавка, the 6-NDFL section 1 types of the FNS schema (KZ.Reporting.Ndfl2).

namespace KZ.Reporting.Ndfl2
{
    /// <summary>Обобщенные показатели (6-NDFL section 1, element ОбобщПоказ).</summary>
    public class ТипОбобщПоказ
    {
        /// <summary>Sums by tax rate (element СумСтавка).</summary>
        public ТипСумСтавка[] СумСтавка { get; set; }

        /// <summary>Line 060: number of persons who received income.</summary>
        public int КолФЛДоход { get; set; }

        /// <summary>Line 070: tax withheld.</summary>
        public decimal УдержНалИт { get; set; }

        /// <summary>Line 080: tax not withheld.</summary>
        public decimal НеУдержНалИт { get; set; }

        /// <summary>Line 090: tax returned.</summary>
        public decimal ВозврНалИт { get; set; }
    }

    /// <summary>Sums at one tax rate (6-NDFL section 1, element СумСтавка).</summary>
    public class ТипСумСтавка
    {
        /// <summary>Line 010: tax rate, per cent.</summary>
        public int Ставка { get; set; }

        /// <summary>Line 020: income accrued.</summary>
        public decimal НачислДох { get; set; }

        /// <summary>Line 025: of it, dividends.</summary>
        public decimal НачислДохДив { get; set; }

        /// <summary>Line 030: deductions.</summary>
        public decimal ВычетНал { get; set; }

        /// <summary>Line 040: tax calculated.</summary>
        public decimal ИсчислНал { get; set; }

        /// <summary>Line 045: of it, on dividends.</summary>
        public decimal ИсчислНалДив { get; set; }

        /// <summary>Line 050: fixed advance payments.</summary>
        public decimal АвансПлат { get; set; }
    }
}

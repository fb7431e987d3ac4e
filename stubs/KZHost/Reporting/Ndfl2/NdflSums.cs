// Stand-in support (TelnoVik.KZ.Reporting.Ndfl2): arithmetic on the 6-NDFL section 1 totals.
using System.Linq;
using KZ.Reporting.Ndfl2;

namespace TelnoVik.KZ.Reporting.Ndfl2
{
    internal static class NdflSums
    {
        public static ТипОбобщПоказ Empty()
        {
            return new ТипОбобщПоказ { СумСтавка = new ТипСумСтавка[0] };
        }

        /// <summary>The rate's entry of the totals, appended when missing.</summary>
        public static ТипСумСтавка Rate(ТипОбобщПоказ totals, int rate)
        {
            var entry = (totals.СумСтавка ?? new ТипСумСтавка[0]).FirstOrDefault(s => s.Ставка == rate);
            if (entry == null)
            {
                entry = new ТипСумСтавка { Ставка = rate };
                totals.СумСтавка = (totals.СумСтавка ?? new ТипСумСтавка[0]).Concat(new[] { entry }).ToArray();
            }
            return entry;
        }

        /// <summary>Adds (sign 1) or takes away (sign -1) the source totals to or from the target, rate by rate.</summary>
        public static void Add(ТипОбобщПоказ target, ТипОбобщПоказ source, int sign)
        {
            target.КолФЛДоход += sign * source.КолФЛДоход;
            target.УдержНалИт += sign * source.УдержНалИт;
            target.НеУдержНалИт += sign * source.НеУдержНалИт;
            target.ВозврНалИт += sign * source.ВозврНалИт;
            foreach (var src in source.СумСтавка ?? new ТипСумСтавка[0])
            {
                var dst = Rate(target, src.Ставка);
                dst.НачислДох += sign * src.НачислДох;
                dst.НачислДохДив += sign * src.НачислДохДив;
                dst.ВычетНал += sign * src.ВычетНал;
                dst.ИсчислНал += sign * src.ИсчислНал;
                dst.ИсчислНалДив += sign * src.ИсчислНалДив;
                dst.АвансПлат += sign * src.АвансПлат;
            }
        }
    }
}

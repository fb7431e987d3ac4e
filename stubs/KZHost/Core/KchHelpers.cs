// Stand-in for the KZ host's KchHelpers and IspDoljnChainHelpers (TelnoVik.KZ.Core): reading a personal card.
using System;
using System.Linq;

namespace TelnoVik.KZ.Core
{
    public static class KchHelpers
    {
        public static string GetStringValue(this IKch kch, KchNum num)
        {
            return kch.GetValue(num)?.Value ?? "";
        }

        /// <summary>"Фамилия Имя Отчество" from the card, without empty parts.</summary>
        public static string GetFIO(this IKch kch)
        {
            var parts = new[] { KchNum.Kch02_F, KchNum.Kch03_I, KchNum.Kch04_O }
                .Select(n => kch.GetStringValue(n).Trim())
                .Where(p => p.Length > 0);
            return string.Join(" ", parts);
        }
    }

    public static class IspDoljnChainHelpers
    {
        /// <summary>
        /// The name of the card's position (for the person's card: of the main position) when the position is held
        /// at the date (between its begin and end of work); otherwise "".
        /// </summary>
        public static string GetDoljnDescription(IKch kch, DateTime date, IOptions options, IReferences references)
        {
            if (!(kch is LsKch card))
                return "";
            var ls = card.Owner;
            var combine = card.Combine != 0 ? card.Combine : ls.IspDoljnList.BaseCombineId;
            if (!ls.IspDoljnList.TryGetValue(combine, out var doljn))
                return "";
            var position = ls.Kch(combine);
            var begin = position.GetStringValue(KchNum.IspDoljnBeginWork).ToKDate();
            var end = position.GetStringValue(KchNum.IspDoljnEndWork).ToKDate();
            if (begin.IsValid() && date.Date < begin || end.IsValid() && date.Date > end)
                return "";
            return (doljn.Name ?? "").Trim();
        }
    }
}

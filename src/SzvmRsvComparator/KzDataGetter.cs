/*
 * Adds personal-account data to report items. Fill groups both lists by the digits of the SNILS
 * and finds each person's account with DefineIdBySnils. It reads that account once per person and
 * stores its work periods in every item of the group. Items that are also in isAbsentInRsv get
 * that month's accrual total from GetSumm. People with no matching account are skipped, so
 * LsDataLoaded stays false and ReportItem reports a warning for them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelnoVik.KZ.COM.Bank.Common.Helpers;
using TelnoVik.KZ.Common;
using TelnoVik.KZ.Core;
using usefulLib;

namespace TelnoVik.KZ.COM.SzvmRsvComparator
{
    internal class KzDataGetter
    {
        private readonly ManagersCommon _managersCommon;
        public KzDataGetter(ManagersCommon managersCommon)
        {
            _managersCommon = managersCommon;
        }

        public void Fill(List<ReportItem> isAbsentInSzvm, List<ReportItem> isAbsentInRsv)
        { 
            var reportItems = isAbsentInSzvm.Concat(isAbsentInRsv);
            // Grouping on digits only lets "123-456-789 01" and "12345678901" match, and each
            // account is read once per person.
            foreach (var group in reportItems.GroupBy(item => item.PersonItem.Snils.GetDigits()))
            {
                var snils = group.Key;
                PersonId personId = DefineIdBySnils(snils);
                if (personId == PersonId.EmptyId)
                    continue;
                // The account is disposed once all of this person's items are filled.
                using (ILS ls = _managersCommon.LSList.ReadLS(personId, LSReadFlags.RoleOfKz))
                {
                    foreach (var reportItem in group)
                    {
                        reportItem.StagRows = GetStagRows(ls);
                        reportItem.LsDataLoaded = true;
                        double totalSumm;
                        // Contains compares by ReportItem equality (SNILS text and month), not by
                        // reference.
                        if (isAbsentInRsv.Contains(reportItem) && GetSumm(ls, reportItem.AbsMonth, out totalSumm))
                        {
                            reportItem.HaveSumms = true;
                            reportItem.TotalSumm = totalSumm;
                            reportItem.LsDataLoaded = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds up the Sum of every element whose mv equals absMonth and whose absolute value
        /// exceeds 1e-8, taking only accrual rows (IsNach) whose code Vid is not 1. It returns true
        /// if any such element exists. For example, elements 1000 and −200 give true and 800, and
        /// elements 100 and −100 give true and 0.
        /// </summary>
        private bool GetSumm(ILSData ls, int absMonth, out double summ)
        {
            summ = 0;
            var haveMonth = false;
            foreach (IRowNU rowNu in ls.RowNUList)
            {
                if (!rowNu.IsNach || rowNu.Code.Vid == 1)
                    continue;
                foreach (ISumElem sumElem in rowNu.SumVect)
                {
                    if (sumElem.mv != absMonth || Math.Abs(sumElem.Sum) <= 0.00000001)
                        continue;
                    haveMonth = true;
                    summ += sumElem.Sum;
                }
            }
            return haveMonth;
        }

        /// <summary>
        /// Searches the list visible under the current filter first, then the read-access list; the
        /// first entry whose SNILS digits match exactly wins, and EmptyId means none matched.
        /// </summary>
        private PersonId DefineIdBySnils(string snils)
        {
            LsListElem lsListElem = LsListHelpers.VisibleWithCurrentFilter(_managersCommon.LSList)
                                                 .Concat(LsListHelpers.WithReadAccess(_managersCommon.LSList))
                                                 .FirstOrDefault(item => string.CompareOrdinal(item.Snils.GetDigits(), snils) == 0);
            if (lsListElem !=null)
                return lsListElem.Id;
            return PersonId.EmptyId;
        }

        /// <summary>
        /// Takes only positions whose IdHost is 0. Each becomes a StagItem with its Kod and a range
        /// built from the begin-work and end-work card values.
        /// </summary>
        private static IList<StagItem> GetStagRows(ILSData ls)
        {
            return ls.IspDoljnList
                     .Where(dolgn => dolgn.Value.IdHost == 0)
                     .Select(dolgn => new {dolgn, db = ls.Kch(dolgn.Key).GetValue(KchNum.IspDoljnBeginWork).Value.ToKDate()})
                     .Select(a => new {a, de = ls.Kch(a.dolgn.Key).GetValue(KchNum.IspDoljnEndWork).Value.ToKDate()})
                     .Select(a => new StagItem
                                     {
                                         CombineExternCode = a.a.dolgn.Value.Kod, 
                                         CombinePeriod = new DateRange(a.a.db, a.de)
                                     })
                     .ToList(); ;
        }
    }
}

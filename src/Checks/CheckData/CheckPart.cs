/*
 * Builds a tree of slip sections. Each part holds its rows and, while grouping levels remain,
 * splits them into child parts by source or by subject, taking one level per list entry in list
 * order. A level is dropped when all of the part's rows share one value for it, so no subtotal
 * with a single child is made. Child groups whose rows all have zero sum and zero Rv are left out.
 * Child names join a label with the external code looked up through the references object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelnoVik.KZ.COM.Checks.Enums;
using TelnoVik.KZ.Core;

namespace TelnoVik.KZ.COM.Checks.CheckData
{
    internal class CheckPart
    {
        private IReferences _references;
        public GroupType GroupType { get; }
        public string Name { get; }
        public List<Row> Rows { get; }
        public List<CheckPart> InnerParts { get; set; }

        /// <summary>
        /// Only an exact zero passes the double.Epsilon test, and an empty Rows list also gives
        /// true.
        /// </summary>
        public bool IsNull
        {
            get { return Rows.All(p => Math.Abs(p.Summ) < double.Epsilon && Math.Abs(p.Rv) < double.Epsilon); }
        }

        public double Itogo
        {
            get { return Rows.Select(p => p.Summ).Sum(); }
        }

        public CheckPart(IReferences references, string name, List<Row> rows, List<GroupType> groupList, GroupType groupType = GroupType.IspDolgn)
        {
            _references = references;
            Name = name;
            Rows = rows;
            GroupType = groupType;
            // The list is copied so that removing levels here leaves the caller's list, which
            // sibling parts share, unchanged.
            List<GroupType> affectInnerGroups = new List<GroupType>(groupList);
            if (affectInnerGroups.Contains(GroupType.Source))
                if (rows.Select(r => r.Src).Distinct().Count() <= 1)
                    affectInnerGroups.Remove(GroupType.Source);
            if (affectInnerGroups.Contains(GroupType.Subject))
                if (rows.Select(r => r.Subject).Distinct().Count() <= 1)
                    affectInnerGroups.Remove(GroupType.Subject);

            // When no levels are left, InnerParts stays null rather than becoming an empty list.
            if (affectInnerGroups.Count<=0)
                return;
            
            InnerParts = new List<CheckPart>(1);
            FillInnerParts(Rows, affectInnerGroups, InnerParts);
        }

        private void FillInnerParts(List<Row> rows, List<GroupType> groupList, List<CheckPart> innerParts)
        {
            // Only the first level is handled here; each child gets the remaining levels and
            // recurses through the constructor. A level other than Source or Subject adds no
            // children.
            GroupType curGroupType = groupList.First();
            List<GroupType> innerGroupsTypes = groupList.Where(p => p != curGroupType).ToList();

            if (curGroupType == GroupType.Source)
            {
                foreach (var src in rows.GroupBy(p => p.Src))
                {
                    string name = "Итого по источнику: " + _references.Sources.IntToExtOrDefault(src.Key);
                    var newPart = new CheckPart(_references, name, src.ToList(), innerGroupsTypes, GroupType.Source);
                    if (!newPart.IsNull)
                        innerParts.Add(newPart);
                }
            }
            else if (curGroupType == GroupType.Subject)
            {
                foreach (var subj in rows.GroupBy(p => p.Subject))
                {
                    string name = "Итого по объекту: " + _references.Subjects.IntToExtOrDefault(subj.Key);
                    var newPart = new CheckPart(_references, name, subj.ToList(), innerGroupsTypes, GroupType.Subject);
                    if (!newPart.IsNull)
                        innerParts.Add(newPart);
                }
            }
        }
    }
}

// Stand-in for the KZ host's LsListElem and LsListElemAccessLevel (TelnoVik.KZ.Core): one entry of the list of
// personal accounts and the current user's rights on it.
using System;

namespace TelnoVik.KZ.Core
{
    [Flags]
    public enum LsListElemAccessLevel
    {
        None = 0,
        /// <summary>The account is visible in the list.</summary>
        ReadModel = 1,
        /// <summary>The account's calculation data may be read.</summary>
        ReadAnyCalculationData = 2
    }

    public class LsListElem
    {
        public LsListElem(PersonId id, int tn, string snils, int selectOrder, bool visibleWithCurrentFilter, LsListElemAccessLevel accessLevel)
        {
            Id = id;
            Tn = tn;
            Snils = snils ?? "";
            SelectOrder = selectOrder;
            VisibleWithCurrentFilter = visibleWithCurrentFilter;
            AccessLevel = accessLevel;
        }

        public PersonId Id { get; }
        public int Tn { get; }
        public string Snils { get; }

        /// <summary>The order in which the account was marked in the list; 0 when it is not marked.</summary>
        public int SelectOrder { get; }

        public bool GlobalSelected => SelectOrder > 0;
        public bool VisibleWithCurrentFilter { get; }
        public LsListElemAccessLevel AccessLevel { get; }

        public bool HasReadAccess => AccessLevel.HasFlag(LsListElemAccessLevel.ReadModel | LsListElemAccessLevel.ReadAnyCalculationData);
    }
}

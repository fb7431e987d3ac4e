// Stand-in for the KZ host's ILsList and LSReadFlags (TelnoVik.KZ.Core): the list of personal accounts and reading them.
using System;
using System.Collections.Generic;

namespace TelnoVik.KZ.Core
{
    [Flags]
    public enum LSReadFlags
    {
        None = 0,
        OnlyRead = 0x1,
        WithoutLocking = 0x2,
        /// <summary>A failed read gives null instead of an exception.</summary>
        NoErrorForDb = 0x4,
        Principal = 0x8,
        DontLoadDismiss = 0x10,
        MiscCheck = 0x20,
        SkipVtb = 0x40,
        RoleOfKz = 0x80,
        PrintData = 0x100,
        ikReadHierarchy = 0x200,
        ikReadAccess = 0x400
    }

    public interface ILsList
    {
        /// <summary>The accounts the current user sees (with ReadModel access), in list order.</summary>
        IList<LsListElem> Full { get; }

        /// <summary>The index in Full of the account with the personnel number; -1 when there is none.</summary>
        int FindByTn(int tn);

        LsListElemAccessLevel GetAccessLevel(PersonId id);

        PersonId IdFromTn(int tn);

        /// <summary>The personnel number of the account; 0 when there is none.</summary>
        int TnFromId(PersonId id);

        /// <summary>The account open in the host.</summary>
        ILSData GetGlobalLSData();

        /// <summary>The account's data; null for an unknown account (or any failure with NoErrorForDb).</summary>
        ILS ReadLS(PersonId id, LSReadFlags flags = LSReadFlags.None);
    }
}

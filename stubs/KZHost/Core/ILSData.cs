// Stand-in for the KZ host's ILSData, ILS, IKch and the account's position list (TelnoVik.KZ.Core): the data of one
// personal account.
using System;
using System.Collections.Generic;

namespace TelnoVik.KZ.Core
{
    public interface ILSData
    {
        int Tn { get; }

        /// <summary>The card of a position (combine); 0 is the person's own card.</summary>
        IKch Kch(int combine);

        IIspDoljnList IspDoljnList { get; }

        IRowNUList RowNUList { get; }
    }

    /// <summary>An account read from the list; disposing releases it.</summary>
    public interface ILS : ILSData, IDisposable
    {
    }

    /// <summary>A personal card (К.Ч.): the field values of the person or of one position.</summary>
    public interface IKch
    {
        /// <summary>The value in force at the host's current date; an unset field has the value "".</summary>
        KchValue GetValue(KchNum num);
    }

    public class KchValue
    {
        public KchValue(string value, DateTime date)
        {
            Value = value ?? "";
            Date = date;
        }

        public string Value { get; }

        /// <summary>The date the value starts at (EmptyDate for a single-valued field).</summary>
        public DateTime Date { get; }
    }

    /// <summary>The person's positions (combines) by combine id.</summary>
    public interface IIspDoljnList : IReadOnlyDictionary<int, IIspDoljn>
    {
        /// <summary>The combine of the main position.</summary>
        int BaseCombineId { get; }
    }

    public interface IIspDoljn
    {
        /// <summary>The combine this one is subordinate to; 0 for an independent position.</summary>
        int IdHost { get; }

        /// <summary>The external code of the position.</summary>
        string Kod { get; }

        string Name { get; }
    }

    /// <summary>The calculation rows of the account.</summary>
    public interface IRowNUList : IEnumerable<IRowNU>
    {
        /// <summary>Moves the sums of the source row into the target row (adding those of the same months) and drops the source row.</summary>
        void MergeRows(RowNUCode source, RowNUCode target);
    }
}

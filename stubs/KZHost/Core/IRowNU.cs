// Stand-in for the KZ host's IRowNU and RowNUCode (TelnoVik.KZ.Core): a calculation row (начисление/удержание) of an
// account.
using System;
using System.Collections.Generic;
using System.Globalization;
using TelnoVik.KZ.Common;

namespace TelnoVik.KZ.Core
{
    /// <summary>The code of a row: the kind (internal code of References.Tvx) before the point, the row's number after it.</summary>
    public struct RowNUCode : IEquatable<RowNUCode>
    {
        public RowNUCode(double code)
        {
            Code = code;
        }

        public double Code { get; }

        public int Vid => (int)Math.Floor(Code);

        public bool Equals(RowNUCode other) => Math.Abs(Code - other.Code) < 1e-9;

        public override bool Equals(object obj) => obj is RowNUCode other && Equals(other);

        public override int GetHashCode() => Math.Round(Code, 6).GetHashCode();

        public override string ToString() => Code.ToString(CultureInfo.InvariantCulture);
    }

    public interface IRowNU
    {
        RowNUCode Code { get; }

        /// <summary>The internal code with the row's number (the double form of Code).</summary>
        double IntCode { get; }

        double ExtCode { get; }

        string CodeShortName { get; }

        /// <summary>True for an accrual, false for a deduction or payment.</summary>
        bool IsNach { get; }

        /// <summary>0 for a real sum; above 0 for an imaginary one (1 counted in income, more: other kinds).</summary>
        int IsMnim { get; }

        /// <summary>The position (combine) the row belongs to.</summary>
        int IspDoljn { get; }

        int PodrRaw { get; }

        /// <summary>The source of financing as kept in the row (0: the position's).</summary>
        byte SrcRaw { get; }

        byte Src { get; }

        /// <summary>The cost object as kept in the row (0: the position's).</summary>
        int SubjectRaw { get; }

        int Subject { get; }

        IEnumerable<ISumElem> SumVect { get; }
    }
}

// Stand-in for the KZ host's ISumElem (TelnoVik.KZ.Common): one sum of a calculation row (month m, paid for month mv,
// sum, working time), with its payment date and payments; and the plain classes that carry them.
using System;
using System.Collections.Generic;

namespace TelnoVik.KZ.Common
{
    public interface ISumElem
    {
        /// <summary>The absolute month of the calculation.</summary>
        int m { get; }
        /// <summary>The absolute month the sum is for.</summary>
        int mv { get; }
        double Sum { get; }
        /// <summary>The working time.</summary>
        float rv { get; }
        /// <summary>The date of payment.</summary>
        IKDate Date { get; }
        int PaysCount();
        ISumPay GetPay(int index);
    }

    /// <summary>A date of the host's scripts: IsValid answers 1 for a set date, 0 for none.</summary>
    public interface IKDate
    {
        int IsValid();
        DateTime ToDateTime();
    }

    /// <summary>One payment of a sum, made by the cash statement IdVed.</summary>
    public interface ISumPay
    {
        int IdVed { get; }
        double Sum { get; }
    }

    public class KDate : IKDate
    {
        public KDate()
        {
        }

        public KDate(DateTime value)
        {
            Value = value;
        }

        /// <summary>DateTime.MinValue when no date is set.</summary>
        public DateTime Value { get; set; }

        public int IsValid() => Value > DateTime.MinValue ? 1 : 0;

        public DateTime ToDateTime() => Value;

        public override string ToString() => IsValid() == 1 ? Value.ToString("dd.MM.yyyy") : "";
    }

    public class SumPay : ISumPay
    {
        public int IdVed { get; set; }
        public double Sum { get; set; }
    }

    public class SumElem : ISumElem
    {
        public int m { get; set; }
        public int mv { get; set; }
        public double Sum { get; set; }
        public float rv { get; set; }
        public KDate Date { get; set; } = new KDate();
        IKDate ISumElem.Date => Date;
        public List<SumPay> Pays { get; } = new List<SumPay>();

        public int PaysCount() => Pays.Count;

        public ISumPay GetPay(int index) => Pays[index];
    }
}

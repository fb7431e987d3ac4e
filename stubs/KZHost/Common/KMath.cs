// Stand-in for the KZ host's KMath (TelnoVik.KZ.Common): rounding of money.
using System;

namespace TelnoVik.KZ.Common
{
    public static class KMath
    {
        /// <summary>
        /// Rounds half away from zero on the decimal value as written (2.675 gives 2.68, -0.5 gives -1), to digits places
        /// after the point; a negative digits rounds to tens, hundreds, ...
        /// </summary>
        public static double Round(double value, int digits)
        {
            if (double.IsNaN(value) || double.IsInfinity(value))
                return value;
            if (digits < 0)
            {
                var factor = Math.Pow(10, -digits);
                return Round(value / factor, 0) * factor;
            }
            if (Math.Abs(value) >= 7.9e27 || digits > 15)
                return Math.Round(value, Math.Min(digits, 15), MidpointRounding.AwayFromZero);
            return (double)Math.Round((decimal)value, digits, MidpointRounding.AwayFromZero);
        }

        /// <summary>True when value differs from 0 by less than 1e-8, as the host compares sums with zero.</summary>
        public static bool IsEqualToZero(this double value) => Math.Abs(value) < 1e-8;
    }
}

/*
 * Holds head-count figures as COM-visible properties. RabCorrection turns the raw Rab figure into
 * a whole number using a ParamsFss4 object that callers pass as object. InitFlags clears only the
 * four flag properties and leaves the counts as they are.
 */
using System;
using System.Runtime.InteropServices;
using TelnoVik.KZ.Common;

namespace TelnoVik.KZ.COM.Forms.FSS4
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    public class ChislFss4
    {
        #region Свойства
        public double Rab { get; set; }

        public double Inv { get; set; }

        public double Vred { get; set; }

        public int IncRab { get; set; }

        public int FlagIpIncRab { get; set; }

        public int IpRab { get; set; }

        public int FlagInv { get; set; }

        public int FlagVred { get; set; }

        public int FlagIncRab { get; set; }
        #endregion

        public ChislFss4()
        {
            Rab = 0.0;
            Inv = 0.0;
            Vred = 0.0;
            FlagIpIncRab = 0;
            IpRab = 0;
            FlagInv = 0;
            FlagVred = 0;
            FlagIncRab = 0;
        }

        public void InitFlags()
        {
            FlagIpIncRab = 0;
            FlagInv = 0;
            FlagVred = 0;
            FlagIncRab = 0;
        }

        /// <summary>
        /// Params must be a ParamsFss4, or the cast throws InvalidCastException.
        /// </summary>
        public void RabCorrection(double attest, object Params)
        {
            ParamsFss4 params1 = (ParamsFss4)Params;

            // When the year is before 2016 and the type code is 112 or 120, Rab is replaced by
            // IpRab. In that case the division and rounding below are skipped.
            if (params1.Iyear < 2016)
            {
                if (params1.KodTipOrg == 112 || params1.KodTipOrg == 120)
                {
                    Rab = IpRab;
                    return;
                }
            }

            // Exactly one of the two values is divided by CountMesPeriod minus MesDnpd. With 12
            // and 0, a Rab of 120 becomes 10; or, when the mean-quantity flag is set, an attest of
            // 24 adds 2 to Rab.
            if (!params1.IsMeanQuantityPeriod)
                Rab /= params1.CountMesPeriod - params1.MesDnpd; 
            
            if (params1.IsMeanQuantityPeriod)
            {
                attest /= params1.CountMesPeriod - params1.MesDnpd;
                Rab += attest;
            }
            
            // The value before rounding is saved for comparison. When Fshc is 1 and rounding moved
            // Rab by more than 0.001, Rab is raised by one more.
            double rab_save = Rab;
            Rab = KMath.Round(Rab, 0);
            if (params1.Fshc == 1 && Math.Abs(rab_save - Rab) > 0.001)
                Rab += 1;
        }

        public double GetRab()
        {
            return Rab;
        }

        public int GetInv(object Params)
        {
            return 0;
        }

        public int GetVred(object Params)
        {
            return 0;
        }
    }
}

/*
 * Keeps running totals in six parallel arrays of five slots each, plus eight scalar properties
 * that callers set directly. The Add methods add a sum into one slot and the Get methods read it
 * back. The readonly fields Period through Month3 give callers the slot numbers 0 to 4. Initial
 * sets every slot and every property to zero so one object can collect a new run. The class is
 * exposed to COM with an automatic dispatch interface, so COM clients reach its members by late
 * binding.
 */
using System.Runtime.InteropServices;

namespace TelnoVik.KZ.COM.Forms.FSS4
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    public class BlFss4
    {
        #region Поля
        /// <summary>
        /// This is the length of every array, so vidPerTravmaBl must be 0 to 4; any other value
        /// makes an Add or Get method throw IndexOutOfRangeException.
        /// </summary>
        private const int CntPerTravmaBl = 5;

        /// <summary>
        /// Period has no initializer and so is 0. With PeriodSovm through Month3 it gives the slot
        /// numbers 0 to 4 that callers pass as vidPerTravmaBl.
        /// </summary>
        public readonly int Period;
        public readonly int PeriodSovm = 1;
        public readonly int Month1 = 2;
        public readonly int Month2 = 3;
        public readonly int Month3 = 4;

        /// <summary>
        /// The arrays are allocated once and are never replaced; only Initial clears them.
        /// </summary>
        private double[] _travma = new double[CntPerTravmaBl];
        private double[] _profBl = new double[CntPerTravmaBl];
        private double[] _otpusk = new double[CntPerTravmaBl];
        private double[] _otpDor = new double[CntPerTravmaBl];
        private double[] _preven = new double[CntPerTravmaBl];
        private double[] _uglubl = new double[CntPerTravmaBl];
        #endregion
        #region Методы
        /// <summary>
        /// Each Add method adds to the slot rather than overwriting it. For example, AddTravma(100,
        /// Month1) followed by AddTravma(50, Month1) leaves GetTravma(2) at 150.
        /// </summary>
        public void AddTravma(double sum, int vidPerTravmaBl)
        {
            _travma[vidPerTravmaBl] += sum;
        }

        public void AddProfBl(double sum, int vidPerTravmaBl)
        {
            _profBl[vidPerTravmaBl] += sum;
        }

        public void AddOtpusk(double sum, int vidPerTravmaBl)
        {
            _otpusk[vidPerTravmaBl] += sum;
        }

        public void AddOtpDor(double sum, int vidPerTravmaBl)
        {
            _otpDor[vidPerTravmaBl] += sum;
        }

        public void AddPreven(double sum, int vidPerTravmaBl)
        {
            _preven[vidPerTravmaBl] += sum;
        }

        public void AddUglubl(double sum, int vidPerTravmaBl)
        {
            _uglubl[vidPerTravmaBl] += sum;
        }

        /// <summary>
        /// The Get methods return the stored total and leave it in place, so reading does not reset
        /// a slot.
        /// </summary>
        public double GetTravma(int vidPerTravmaBl)
        {
            return _travma[vidPerTravmaBl];
        }

        public double GetProfBl(int vidPerTravmaBl)
        {
            return _profBl[vidPerTravmaBl];
        }

        public double GetOtpusk(int vidPerTravmaBl)
        {
            return _otpusk[vidPerTravmaBl];
        }

        public double GetOtpDor(int vidPerTravmaBl)
        {
            return _otpDor[vidPerTravmaBl];
        }

        public double GetPreven(int vidPerTravmaBl)
        {
            return _preven[vidPerTravmaBl];
        }

        public double GetUglubl(int vidPerTravmaBl)
        {
            return _uglubl[vidPerTravmaBl];
        }
        #endregion
        #region IBaseFss4
        public int ChislTravma { get; set; }

        public int ChislProfBl { get; set; }

        public double TravmaDni { get; set; }

        public double TravmaDniSovm { get; set; }

        public double ProfBlDni { get; set; }

        public double ProfBlDniSovm { get; set; }

        public double OtpuskDni { get; set; }

        public double OtpDorDni { get; set; }
        #endregion

        /// <summary>
        /// A new instance already starts at zero, so this only matters when an object is reused;
        /// without the call, totals from the previous run carry over.
        /// </summary>
        public void Initial()
        {
            for (int i = 0; i < CntPerTravmaBl; i++)
            {
                _travma[i] = 0;
                _profBl[i] = 0;
                _otpusk[i] = 0;
                _otpDor[i] = 0;
                _preven[i] = 0;
                _uglubl[i] = 0;
            }
            ChislTravma = 0;
            ChislProfBl = 0;
            TravmaDni = 0;
            TravmaDniSovm = 0;
            ProfBlDni = 0;
            ProfBlDniSovm = 0;
            OtpuskDni = 0;
            OtpDorDni = 0;
        }
    }
}

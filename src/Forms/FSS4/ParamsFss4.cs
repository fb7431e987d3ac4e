/*
 * A COM-visible settings bag for producing the report. The constructor loads numeric and string
 * options from the "fss4" table through the IOptions service of a new KZApp, turns the numbers
 * into ints with StringHelpers.ToInt, clamps BoIf to 0–4, reads MsgKorr only when Trav is 0 and
 * marks every month as worked. The other fields keep their defaults for callers to fill.
 * CountMesPeriod is the value BaseFss4.Initial and LsReestrFss4.Initial use as the period length.
 */
namespace TelnoVik.KZ.COM.Forms.FSS4
{
    using TelnoVik.KZ.Common;
    using TelnoVik.KZ.Core;

    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDispatch)]
    public class ParamsFss4
    {
        /// <summary>
        /// Table name used by every opt.Get call in the constructor.
        /// </summary>
        const string TabName = "fss4";

        public int Oinv;

        public int Finv;

        public int Trav;

        public int Tm;

        public int MilTr;

        public int Flv;

        public int Farm;

        public int RoundTr;

        public int RoundSs;

        public int RvRecBl;

        public int TypeRvBl;

        public int Satt;

        public int Satt22;

        public int Chit;

        public int FpOkved;

        public string MPropAr01;

        public string MPropAr02;

        public int Tbalg;

        public int Nsetb;
        
        public int P209Xm;

        public int TrNegSum;

        public int KorTravma;

        public int TrFid;

        public int Budj;

        /// <summary>
        /// Like XmlFileName, OpenNewXml, KorrOrCall, StopWork, Reestr, XmlAddOrReplace and
        /// XmlDataOrg, it has the same name as a result Panel4Fss produces. The string fields start
        /// as "" rather than null.
        /// </summary>
        public string NomKorr = "";
        
        public int First;

        public string XmlFileName = "";
        
        public int OpenNewXml;
        
        public int KorrOrCall;
        
        public int StopWork;
        
        public int Reestr;
        
        public int XmlAddOrReplace;


        public int XmlDataOrg;
        
        public int Fske;
        
        public int Fshc;
        
        public int Nrez;
        
        public int Iyear;
        
        public int KodTipOrg;
        
        public int NomerSetkiTarif;
        
        public int CodOrgTbl;
        
        public int AbsMesBeg;
        
        public int AbsMesEnd;
        
        /// <summary>
        /// Read as the number of months in the period. Only 1–12 gives a quarter in BaseFss4, and
        /// the default of 0 makes every period total 0.
        /// </summary>
        public int CountMesPeriod;
        
        public int Mes1;
        
        public int Mes2;
        
        public int Mes3;
        
        public int MesDnpd;
        
        public int FlagYearCreate;
        
        public int ProcInv;
        
        public int RetCode;
        
        public int MsgKorr;

        //
        // тысл.класс склада. 
        //
        public int BoIf;

        //
        // для попадения в col.NNN_0  (в Documents)
        //
        public string Rns = "";
        
        public string KodPod = "";
        
        public string Year = "";
        
        public string KodOp = "";
        
        public string Period = "";
        
        public string NameOrg = "";
        
        public string NameRuk = "";
        
        public string NameGlavBuh = "";
        
        public string NameOnvNalKart = "";
        
        public string Inn = "";
        
        public string Kpp = "";

        public string Ogrn = "";

        public string Okved = "";

        public string NameVed = "";

        public string Phone = "";

        public string Adres = "";
        
        /// <summary>
        /// One flag per month, indexed 0–11; the constructor sets every entry to 1.
        /// </summary>
        public int[] WorkMes = new int[12];
        
        public string Fadr = "";
        
        public string Email = "";
        
        
        public bool ReportEmpty;

       //
       // опция по умолчанию максимальное среднесписочное для вычисления класса агрегации тыс.класса
       //
        public bool IsMeanQuantityPeriod = false;

        /// <summary>
        /// Each construction fetches the options service again, and any failure there propagates
        /// out of the constructor.
        /// </summary>
        public ParamsFss4()
        {
            IOptions opt = ((IKZ)new KZApp(true)).GetService<IOptions>();

            this.Oinv = StringHelpers.ToInt(opt.Get("OINV", TabName));
            this.Finv = StringHelpers.ToInt(opt.Get("FINV", TabName));
            this.Trav = StringHelpers.ToInt(opt.Get("TRAV", TabName));
            this.Tm = StringHelpers.ToInt(opt.Get("TM", TabName));
            this.MilTr = StringHelpers.ToInt(opt.Get("MilTr", TabName));
            this.Flv = StringHelpers.ToInt(opt.Get("FLV", TabName));
            this.Farm = StringHelpers.ToInt(opt.Get("FARM", TabName));
            this.RoundTr = StringHelpers.ToInt(opt.Get("ROUND_TR", TabName));
            this.RoundSs = StringHelpers.ToInt(opt.Get("ROUND_SS", TabName));
            this.RvRecBl = StringHelpers.ToInt(opt.Get("RV_REC_BL", TabName));
            this.TypeRvBl = StringHelpers.ToInt(opt.Get("TypeRvBl", TabName));
            this.Satt = StringHelpers.ToInt(opt.Get("SATT", TabName));
            this.Satt22 = StringHelpers.ToInt(opt.Get("SATT_22", TabName));
            this.Chit = StringHelpers.ToInt(opt.Get("CHIT", TabName));
            this.FpOkved = StringHelpers.ToInt(opt.Get("FP_OKVED", TabName));
            // These two are kept as trimmed strings; Trim needs Get to return a non-null string
            // here.
            this.MPropAr01 = opt.Get("MPropAr01", TabName).Trim();
            this.MPropAr02 = opt.Get("MPropAr02", TabName).Trim();
            this.Tbalg = StringHelpers.ToInt(opt.Get("TBALG", TabName));
            this.Nsetb = StringHelpers.ToInt(opt.Get("NSETB", TabName));
            this.P209Xm = StringHelpers.ToInt(opt.Get("p209xm", TabName));

            this.TrNegSum = StringHelpers.ToInt(opt.Get("TrNegSum", TabName));
            this.KorTravma = StringHelpers.ToInt(opt.Get("KorTravma", TabName));
            this.TrFid = StringHelpers.ToInt(opt.Get("tr_fid", TabName));
            this.BoIf = StringHelpers.ToInt(opt.Get("BoIf", TabName));

            // Keeps BoIf within 0–4; for example 7 becomes 4 and −1 becomes 0.
            if (this.BoIf < 0)
            {
                this.BoIf = 0;
            }
            
            if (this.BoIf > 4)
            {
                this.BoIf = 4;
            }

            // When Trav is not 0, MsgKorr is not read and stays 0.
            if (this.Trav == 0)
            {
                this.MsgKorr = StringHelpers.ToInt(opt.Get("MsgKorr", TabName));
            }

            for (int mesCounter = 0; mesCounter < 12; mesCounter++)
            {
                    this.WorkMes[mesCounter] = 1;
            }
        }
    }
}

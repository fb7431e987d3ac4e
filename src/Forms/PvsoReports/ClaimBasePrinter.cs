/*
 * Base class for printers that fill FSS claim workbooks with enterprise details. The constructor
 * takes options, references, the script service and the personal-account list from a new KZApp,
 * creates the office service and reads the NotPrnDate option. Derived printers open a template
 * with CreateBook, then call the Print* helpers. These read enterprise variables through ent.Var
 * and pass them to PvsoPrinter2017, which spreads the characters across cells of named ranges
 * using a sparse column step. PrintString and its siblings skip null or empty text, so a missing
 * value leaves the template cell as it was.
 */
using System;
using System.IO;
using TelnoVik.KZ.Common;
using TelnoVik.KZ.Core;
using TelnoVik.KZ.Core.Helpers;
using TelnoVik.KZ.Fss.Pvso;
using TelnoVik.KZ.OfficeInterop;
using usefulLib;

namespace TelnoVik.KZ.COM.Forms.PvsoReports
{
    public class ClaimBasePrinter
    {
        /// <summary>
        /// Narrower column step used by derived printers for name and SNILS fields; the helpers
        /// here default to 5.
        /// </summary>
        protected const int MiddleSparse = 4;
        protected IOfficeService _office;
        protected IOptions _options;
        protected IReferences _references;
        protected IScriptService _scriptService;
        protected ILsList _lsList;

        protected const string Resouce = "T_FSSTBL";
        protected const string ReportDirectory = "REPORTS";
        /// <summary>
        /// True when the pvso option NotPrnDate converts to 1; PrintPodpisant then leaves
        /// InsurerSignDate unfilled.
        /// </summary>
        private readonly bool _notPrintDate;

        public ClaimBasePrinter()
        {
            IKZ kz = new KZApp(true);
            _options = kz.GetService<IOptions>();
            _references = kz.GetService<IReferences>();
            _scriptService = kz.GetService<IScriptService>();
            _lsList = kz.GetService<ILsList>();
            _office = _options.CreateOfficeService(null);
            _notPrintDate = StringHelpers.ToInt(_options.Get("NotPrnDate", "pvso")) == 1;
        }

        protected IWorkbook CreateBook(string bookName)
        {
            // Templates are looked up by name under FssBenefits\PrintTemplates inside the ZPL path
            // for LS.
            string fileName = Path.Combine(_options.GetZplPathForLS(), @"FssBenefits\PrintTemplates\" + bookName);
            IWorkbook book = _office.CreateWorkbook(fileName);
            // The grid is hidden only when the selected office includes the OpenOffice flag; other
            // office kinds keep the template's grid setting.
            if (_office.GetSelectedOffice().HasFlag(OfficeKind.OpenOffice))
                book.ShowGrid(false);

            return book;
        }

        protected IWorkbook OpenBook(string fileName)
        {
            IWorkbook book = _office.OpenWorkbook(fileName);
            if (_office.GetSelectedOffice().HasFlag(OfficeKind.OpenOffice))
                book.ShowGrid(false);

            return book;
        }

        protected void PrintInventoryEnterpriseInfo(IEnterprise ent, IWorksheet sh)
        {
            //наименование плательщика
            PvsoPrinter2017.PrintStringInTwoRow(ent.Var("ИМЯП").Trim(), sh, "EMPLOYER1", "EMPLOYER2", 55, 87);
            //наименование ФСС
            PvsoPrinter2017.PrintStringInTwoRow(ent.Var("ИМЯФСС").Trim(), sh, "FssName1", "FssName2", 75, 87);

            // After the two-row names, the shared registration fields and the signer block are
            // printed in inventory mode.
            PrintCommonEnterpriseInfo(ent, sh);
            PrintPodpisant(ent, sh, true);
        }

        protected void PrintEnterpriseInfo(IEnterprise ent, IWorksheet sh)
        {
            PrintString(ent.Var("ИМЯФСС"), sh, "FSSName");

            string orgNameLong = ent.Var("ИМЯП2").Trim();
            string orgName = ent.Var("ИМЯП").Trim();

            var maxLenOrgClaim = PvsoPrinter2017.RangeCapacity(sh.Range("CLAIM_ORG_NAME"));
            // The short name is used unless it is blank or exceeds the range capacity. For
            // example, with a capacity of 40 and a 50-character short name, the long name ИМЯП2 is
            // printed if it is non-empty, otherwise the short name is printed anyway.
            if (orgName.Length > maxLenOrgClaim || string.IsNullOrWhiteSpace(orgName))
            {
                if (orgNameLong.Length > 0)
                {
                    PrintString(orgNameLong, sh, "CLAIM_ORG_NAME");
                }
                else
                {
                    PrintString(orgName, sh, "CLAIM_ORG_NAME");
                }
            }
            else
            {
                PrintString(orgName, sh, "CLAIM_ORG_NAME");
            }

            PrintCommonEnterpriseInfo(ent, sh);
            PrintAddress(ent, sh);
            PrintBank(ent, sh);
            PrintPodpisant(ent, sh, false);
        }

        /// <summary>
        /// Same choice between short and long names as PrintEnterpriseInfo, but capacity is
        /// computed here as (columns / sparse) × rows. For example, 60 columns with sparse 3 and 2
        /// rows give 20 × 2 = 40 characters. A whitespace-only long name counts as missing.
        /// </summary>
        protected void PrintOrgNameClaim(IEnterprise ent, IWorksheet sh, string nameRange, int sparse)
        {
            IRange range = sh.Range(nameRange);
            var numChars = range.ColumnsCount / sparse;
            var numLines = range.RowsCount / 1;
            var totalLen = numChars * numLines;
            string orgNameLong = ent.Var("ИМЯП2").Trim();
            string orgName = ent.Var("ИМЯП").Trim();
            if (orgName.Length > totalLen || string.IsNullOrWhiteSpace(orgName))
            {
                if (!string.IsNullOrWhiteSpace(orgNameLong))
                {
                    PvsoPrinter2017.PrintStringToRange(orgNameLong, sh.Range(nameRange), sparse);
                }
                else
                {
                    PvsoPrinter2017.PrintStringToRange(orgName, sh.Range(nameRange), sparse);
                }
            }
            else
            {
                PvsoPrinter2017.PrintStringToRange(orgName, sh.Range(nameRange), sparse);
            }
        }

        protected void PrintTerrOrgCode(IEnterprise ent, IWorksheet sh)
        {
            string kpodch = ent.Var("КПОДЧ");
            if (!string.IsNullOrWhiteSpace(kpodch))
            {
                // Only the first four characters of КПОДЧ go to EMPL_TERR_ORG_NO, and nothing is
                // printed when КПОДЧ is blank.
                PrintString(StringHelpers.SafeSubstring(kpodch, 0, 4), sh, "EMPL_TERR_ORG_NO");
            }
        }

        protected void PrintFssRegNumber(IEnterprise ent, IWorksheet sh, int sparse = 5)
        {
            // Если 5-ый символ КПОДЧ='2' и ФССНОМ0 не пустой, то печатаем ФССНОМ0 (реквизиты плательщика), ФССНОМ  (страхователь)
            // Иначе ФССНОМ

            string fssNom = ent.Var("ФССНОМ");
            string fssNom0 = ent.Var("ФССНОМ0");
            string kpodch = ent.Var("КПОДЧ");
            // The test needs exactly five characters; a longer КПОДЧ with '2' in fifth place takes
            // the else branch, and EMPL_REG_NO2 then stays untouched.
            if (kpodch.Length == 5 && kpodch[4] == '2' && !string.IsNullOrWhiteSpace(fssNom0))
            {
                PrintString(fssNom0, sh, "EMPL_REG_NO");
                PrintString(fssNom, sh, "EMPL_REG_NO2");
            }
            else
            {
                PrintString(fssNom, sh, "EMPL_REG_NO");
            }
        }

        protected void PrintEnterpriseInn(IEnterprise ent, IWorksheet sh, int sparse = 5)
        {
            string inn = ent.Var("ИНН").Trim();
            // A 10-character INN is padded to 12 with two leading zeros, e.g. "1234567890" becomes
            // "001234567890"; other lengths print as they are.
            if (inn.Length == 10) inn = "00" + inn;
            PrintString(inn, sh, "EMPL_INN");
        }

        /// <summary>
        /// Prints the subordination code, the registration number (or both numbers under the КПОДЧ
        /// rule), the INN padded to 12 characters and the КОДПОСУЧ value as KPP.
        /// </summary>
        protected void PrintCommonEnterpriseInfo(IEnterprise ent, IWorksheet sh)
        {
            string fssNom = ent.Var("ФССНОМ");
            string fssNom0 = ent.Var("ФССНОМ0");
            string kpodch = ent.Var("КПОДЧ");

            PrintString(kpodch, sh, "EMPL_PARENT_NO");

            // Если 5-ый символ КПОДЧ='2' и ФССНОМ0 не пустой, то печатаем ФССНОМ0 (реквизиты плательщика), ФССНОМ  (страхователь)
            // Иначе ФССНОМ
            if (kpodch.Length == 5 && kpodch[4] == '2' && !string.IsNullOrWhiteSpace(fssNom0))
            {
                PrintString(fssNom0, sh, "EMPL_REG_NO");
                PrintString(fssNom, sh, "EMPL_REG_NO2");
            }
            else
            {
                PrintString(fssNom, sh, "EMPL_REG_NO");
            }

            string inn = ent.Var("ИНН").Trim();
            if (inn.Length == 10) inn = "00" + inn;
            PrintString(inn, sh, "EMPL_INN");
            PrintString(ent.Var("КОДПОСУЧ").Trim(), sh, "EMPL_KPP");
        }

        protected void PrintPodpisant(IEnterprise ent, IWorksheet sh, bool isInventory)
        {
            // The signing date is today's date as dd.MM.yyyy unless _notPrintDate is set.
            if (!_notPrintDate)
            {
                DateTime currDate = DateTime.Now;
                sh.Range("InsurerSignDate").Value = string.Format("{0:dd.MM.yyyy}", currDate);
            }

            string phone = "";
            string email = "";
            string pilphNameandpost = ent.Var("ПИЛФССАВТ").Trim();

            string pilphNameandpostParams = pilphNameandpost;

            int piltn = StringHelpers.Atoi(ent.Var("ПИЛФССТН"));
            // With no positive tab number in ПИЛФССТН, the signer text is ПИЛФССАВТ as it is, and
            // the phone and email can only come from the enterprise variables below.
            if (piltn <= 0)
            {
                pilphNameandpostParams = pilphNameandpost;
            }
            else
            {
                var pid = _lsList.IdFromTn(piltn);
                // An unknown tab number or an unreadable person ends the method early, so phone,
                // email and signer name are not printed at all.
                if (pid == PersonId.EmptyId)
                    return;

                using (ILS ls = _lsList.ReadLS(pid, LSReadFlags.PrintData | (LSReadFlags) 0x40000000))
                {
                    if (ls == null)
                        return;

                    IKch kch = ls.Kch(0);
                    string isDolzn = IspDoljnChainHelpers.GetDoljnDescription(kch, DateTime.Now, _options, _references);

                    // The person's FIO, prefixed with "post, " when a post description exists, is
                    // used only when ПИЛФССАВТ is blank. The phone and email are taken from the
                    // person in either case.
                    if (string.IsNullOrWhiteSpace(pilphNameandpost))
                    {
                        pilphNameandpost = kch.GetFIO();
                        pilphNameandpostParams = !string.IsNullOrEmpty(isDolzn) ? isDolzn + ", " + pilphNameandpost : pilphNameandpost;
                    }

                    phone = kch.GetStringValue(KchNum.Телефон_регистр).Trim();
                    email = kch.GetStringValue(KchNum.Емайл_адрес).Trim();
                }
            }

            string phf = ent.Var("ПИЛФССТЕЛ").Trim();
            // The enterprise phone ПИЛФССТЕЛ takes priority, and the person's phone is used only
            // when it is blank; the email below follows the same rule.
            string phone2 = string.IsNullOrWhiteSpace(phf) ? phone : phf;

            // The width passed to PreparePhoneNumber is 12 for the inventory form and 17 for the
            // claim.
            PrintString(
                PvsoPrinter2017.PreparePhoneNumber(
                    phone2, isInventory
                        ? 12
                        : 17), sh, "InsurerPhone");

            string email2 = ent.Var("ПИЛФССЭЛП").Trim();
            string email3 = string.IsNullOrWhiteSpace(email2) ? email : email2;
            var rangeName = "InsurerEmail";
            PrintStringWithoutSeparators(email3, sh, rangeName);
            // The email is printed before DeleteEmailRowIfNeed gets the same text and range name,
            // so that call sees the value just written.
            PvsoPrinter2017.DeleteEmailRowIfNeed(sh, email3, rangeName);
            // The claim puts the whole signer text into one range; the inventory splits it across
            // two rows.
            if (!isInventory)
                sh.Range("InsurerPostAndFio").Value = pilphNameandpostParams;
            else
                PvsoPrinter2017.PrintStringInTwoRow(pilphNameandpostParams, sh, "InsurerPostAndFio1", "InsurerPostAndFio2", 87, 87);
        }

        private void PrintAddress(IEnterprise ent, IWorksheet sh)
        {
            // The address string АДРП is parsed by a script Adres object in code page 1251 before
            // its parts are read.
            IAdres adr = _scriptService.CreateScriptObject<IAdres>();
            adr.CodePage = TCodePage.cp1251;
            adr.Initial(ent.Var("АДРП"), 0);

            PrintString(adr.GetIndex().ToString().Trim(), sh, "AdrReg.Index");
            PrintString(adr.GetAdres("РЕГИОН", "ГНИ").Trim(), sh, "AdrReg.Region");
            PrintString(adr.GetAdres("РАЙОН", "ГНИ").Trim(), sh, "AdrReg.District");
            string city = adr.GetAdres("ГОРОД", "ГНИ").Trim();
            string npunkt = adr.GetAdres("НПУНКТ", "ГНИ").Trim();
            // When the city part is empty, the settlement name fills AdrReg.City.
            PrintString(city.Length > 0 ? city : npunkt, sh, "AdrReg.City");
            PrintString(adr.GetAdres("УЛИЦА", "ГНИ").Trim(), sh, "AdrReg.Street");
            PrintString(adr.GetHouse(), sh, "AdrReg.House");
            PrintString(adr.GetBuilding(), sh, "AdrReg.Building");
            PrintString(adr.GetFlat(), sh, "AdrReg.Flat");
        }

        protected void PrintBank(IEnterprise ent, IWorksheet sh)
        {
            PrintString(ent.Var("БАНК"), sh, "ACCOUNT_NAME");
            PrintString(PvsoPrinter2017.PrepareBankAccount(ent.Var("РСЧ")), sh, "ACCOUNT");
            PrintString(ent.Var("БИК"), sh, "ACCOUNT_BIC");
            PrintString(ent.Var("НОМЛСФК"), sh, "ExchequerAccount");
            PrintString(ent.Var("КБК"), sh, "KBK");
        }

        protected void PrintString(string s, IWorksheet sh, string rangeName)
        {
            if (string.IsNullOrEmpty(s)) return;
            // Always uses a step of 5 columns per character; use PrintStringToRange for another
            // step.
            PvsoPrinter2017.PrintStringToRange(s, sh.Range(rangeName), 5);
        }

        protected void PrintStringToRange(string s, IRange range, int sparse = 5)
        {
            if (string.IsNullOrEmpty(s)) return;
            PvsoPrinter2017.PrintStringToRange(s, range, sparse);
        }

        protected void PrintStringWithoutSeparators(string s, IWorksheet sh, string rangeName)
        {
            if (string.IsNullOrEmpty(s)) return;
            PvsoPrinter2017.PrintStringToRangeWithoutSeparators(s, sh.Range(rangeName));
        }

        /// <summary>
        /// Builds a one-row range on the given row spanning the same columns as the named range.
        /// For example, a range with FirstColumn 10 and ColumnsCount 20 gives columns 10..29 of
        /// that row.
        /// </summary>
        protected IRange MakeRange(IWorksheet sh, int row, string nameRange)
        {
            return sh.Range(row,
                            sh.Range(nameRange).FirstColumn,
                            row,
                            sh.Range(nameRange).FirstColumn + sh.Range(nameRange).ColumnsCount - 1);
        }

        protected void PrintDouble(double sum, IWorksheet sh, string nameRange, int sparse = 5)
        {
            // The text from ToStringF2 is split on '.', so it must contain a dot for split[1] to
            // exist; the part before it is rubles and the part after is kopecks.
            var split = StringHelpers.ToStringF2(sum).Split('.');
            string rub = split[0];
            string kop = split[1];
            string rangeRub = nameRange + "Rub";
            string rangeKop = nameRange + "Kop";
            var maxLen = PvsoPrinter2017.RangeCapacity(sh.Range(rangeRub), sparse);
            int subRub = maxLen - rub.Length;
            // Rubles are right-aligned by left-padding with spaces up to the capacity of the Rub
            // range. For example, a capacity of 8 and 1234.50 give "    1234" and "50".
            if (subRub > 0)
            {
                rub = new string(' ', subRub) + rub;
            }
            PvsoPrinter2017.PrintStringToRange(rub, sh.Range(rangeRub), sparse);
            PvsoPrinter2017.PrintStringToRange(kop, sh.Range(rangeKop), sparse);
        }

        /// <summary>
        /// Same as PrintDouble, but the Rub and Kop ranges are moved to currentLine through
        /// MakeRange, so one named range can serve every repeated block.
        /// </summary>
        protected void PrintDoubleToCurrentLine(double sum, IWorksheet sh, string nameRange, int currentLine, int sparse)
        {
            var split = StringHelpers.ToStringF2(sum).Split('.');
            string rub = split[0];
            string kop = split[1];
            string rangeRub = nameRange + "Rub";
            string rangeKop = nameRange + "Kop";
            IRange rr = MakeRange(sh, currentLine, rangeRub);
            IRange rk = MakeRange(sh, currentLine, rangeKop);
            var maxLen = PvsoPrinter2017.RangeCapacity(rr, sparse);
            int subRub = maxLen - rub.Length;
            if (subRub > 0)
            {
                rub = new string(' ', subRub) + rub;
            }
            PvsoPrinter2017.PrintStringToRange(rub, rr, sparse);
            PvsoPrinter2017.PrintStringToRange(kop, rk, sparse);
        }

        public string GetResourceWorkDir(string resource)
        {
            // The folder is the local or remote ZPL path, depending on where the resource is
            // located, followed by the resource name and a trailing backslash.
            return (_options.GetResourceLocation(resource) == SharedEnums.ResourceLocation.Local
                       ? _options.LocalZPL
                       : _options.RemoteZPL) + "\\" + resource + "\\";
        }
    }
}

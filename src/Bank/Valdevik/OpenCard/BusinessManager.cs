/*
 * Writes the account-opening registry file: a four-line header, then one caret-separated line per
 * employee through ValdevikTxtWriter, whose FormatType follows the dialog's selection.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using TelnoVik.KZ.COM.Bank.Common;
using TelnoVik.KZ.COM.Bank.Common.Helpers;
using TelnoVik.KZ.Common;
using TelnoVik.KZ.Core;
using TelnoVik.KZ.Core.Reporting;

namespace TelnoVik.KZ.COM.Bank.Valdevik.OpenCard
{
    public class BusinessManager : BankBusinessManagerBase<PersonData, DialogOptions, GlobalOptions, ValdevikReferences>
    {
        public BusinessManager(BankCommon bankCommon, ManagersCommon managersCommon)
            : this(bankCommon, managersCommon, null, null, null)
        {
        }

        public BusinessManager(BankCommon bankCommon, ManagersCommon managersCommon, GlobalOptions globalOptions, DialogOptions dialogOptions, ValdevikReferences references) : base(bankCommon, managersCommon, globalOptions, dialogOptions, references)
        {
        }

        public override void GenerateFile(string path, IEnumerable<PersonData> persons)
        {
            // The input is enumerated once into a list unless it already implements IList.
            var changedPersons = (persons as IList<PersonData>) ?? persons.ToList();
            using (var sw = new ValdevikTxtWriter<PersonData>(path, true, GlobalOptions.FileEncoding, '^') {FormatType = DialogOptions.SelectedFormatType.ToEnum(FormatType.NotDefined)})
            {
                sw.Write(GenerateHeadOpenCard());
                foreach(PersonData person in changedPersons)
                {
                    sw.WriteOnePerson(person);
                }
            }
        }

        private string GenerateHeadOpenCard()
        {
            var sb = new StringBuilder();
            sb.AppendLine("CUS0001EK");
            sb.AppendLine(string.Format("Номер реестра;{0}", GlobalOptions.OrganizationNumber));
            // A positive MainId selects the organization; otherwise the enterprise list's base
            // entry is used, and its ИМЯП variable supplies the name.
            int organizationId = BankCommon.MainId.ToInt() > 0 ? BankCommon.MainId.ToInt() : ManagersCommon.EnterpriseList.BaseId;
            sb.AppendLine("Название организации" + ";" + ManagersCommon.EnterpriseList[organizationId].Var("ИМЯП"));
            // A rule of 47 dashes closes the header before the person lines.
            sb.AppendLine(new string('-', 47));
            return sb.ToString();
        }

        public override string GenerateFileName()
        {
            // The string is verbatim, so \n is a literal backslash followed by n: with
            // OrganizationNumber 123 the file is n123_001.ncf inside TransferDirectory.
            return $@"{TransferDirectory}\n{GlobalOptions.OrganizationNumber}_001.ncf";
        }
    }
}

/*
 * Tests the bank main manager through the host's own paths. It resolves per-kind-form table and
 * field names from options.ini sections, as a script calling by name would see them. It keeps
 * global and dialog options per organisation, both in the bank's settings table and in the print
 * table. It refuses a bank whose settings file is missing. Each test runs in a fresh BankHome,
 * disposed when its using block ends.
 */
using System.IO;
using System.Reflection;
using TelnoVik.KZ.COM.Bank.Common;
using TelnoVik.KZ.COM.Bank.Common.Helpers;
using Xunit;
using Vtb = TelnoVik.KZ.COM.Bank.Vtb;

namespace TelnoVik.KZ.COM.Tests.Bank
{
    public class BankMainManagerTests
    {
        /// <summary>
        /// Per the rows, 133 gives the table "vtb24" and 999 an empty name. 91 reads CardFldNam
        /// with its trailing spaces trimmed. 145, whose CardFldNam is empty, gives null. 133 gets
        /// no mobile field, though [vtb24] sets mobileFld=VTB_TEL.
        /// </summary>
        [Theory]
        [InlineData("GetTableName", 133, "vtb24")]
        [InlineData("GetTableName", 999, "")]
        [InlineData("GetCardNumberKchField", 91, "KARTA_VLD")]
        [InlineData("GetCardNumberKchField", 145, null)]
        [InlineData("GetMobilePhoneKchField", 150, "MOB_TEL")]
        [InlineData("GetMobilePhoneKchField", 133, null)]
        public void ScriptGetsTheBanksFieldAndTableNamesByKindForm(string method, int kindForm, string expected)
        {
            using (new BankHome("[valdevik_bank]\nCardFldNam=KARTA_VLD  \n[gpb_bank]\nCardFldNam=\n[Tcs]\nmobileFld=MOB_TEL\n[vtb24]\nmobileFld=VTB_TEL\n"))
            {
                // The manager comes from KZFactory by assembly and type name, and its methods are
                // called by name through reflection, as a script reaches them.
                var manager = new KZFactory().CreateObject("TelnoVik.KZ.COM.dll", "TelnoVik.KZ.COM.Bank.Common.BankMainManager");

                Assert.Equal(expected, manager.GetType().InvokeMember(method, BindingFlags.InvokeMethod, null, manager, new object[] { kindForm }));
            }
        }

        [Fact]
        public void OptionsAreKeptPerOrganisationAndDialogInTheSettingsTableAndInThePrintTable()
        {
            using (var home = new BankHome())
            {
                var table = home.Table("Account\n1\n2\n");
                var bankCommon = new BankCommon(table, 133, "1");
                var tableManager = new Vtb.TransferSumm.TableManager(table, new KeysHelper(), "1");
                var nastr = new NastrHelper<KeysHelper>(home.Common, bankCommon, new KeysHelper());
                // The same global key is saved twice, once under ZPL/T_CNFPRN and once in the
                // print table. LoadOptions reads the print table last, so its value wins.
                nastr.SaveGlobalVars(new Vtb.GlobalOptions { ContractNumber = "из настроек" }.AsString);
                nastr.SaveDialogOptions(new Vtb.TransferSumm.DialogOptions { ReestrNumber = "3" }.AsString, DialogType.TransferSumm);
                tableManager.SaveGlobalOptions(new Vtb.GlobalOptions { ContractNumber = "из ведомости" }.AsString);

                BankHome.LoadOptions(home.Common, bankCommon, tableManager, out Vtb.GlobalOptions global, out Vtb.TransferSumm.DialogOptions dialog);
                Assert.Equal("из ведомости", global.ContractNumber);
                Assert.Equal("3", dialog.ReestrNumber);
                Assert.Contains("из настроек", File.ReadAllText(home.PathOf("ZPL/T_CNFPRN/vtb24.cnf.kv.xml")));
                // Dialog options are kept per dialog type, so ImportCard, which was never saved,
                // loads as an empty string.
                Assert.Equal("", nastr.LoadDialogOptions(DialogType.ImportCard));

                // Organisation "2" sees nothing saved under "1", so both option objects stay
                // freshly constructed with null fields.
                var otherOrganisation = new BankCommon(table, 133, "2");
                BankHome.LoadOptions(home.Common, otherOrganisation, new Vtb.TransferSumm.TableManager(table, new KeysHelper(), "2"),
                    out Vtb.GlobalOptions otherGlobal, out Vtb.TransferSumm.DialogOptions otherDialog);
                Assert.Null(otherGlobal.ContractNumber);
                Assert.Null(otherDialog.ReestrNumber);
            }
        }

        [Fact]
        public void ABankWithoutItsSettingsTableIsRefused()
        {
            using (var home = new BankHome())
            {
                // Only the bank matters for this check, so BankCommon gets a null table; deleting
                // vtb24.cnf alone makes the NastrHelper constructor throw.
                File.Delete(home.PathOf("ZPL/T_CNFPRN/vtb24.cnf"));

                var e = Assert.Throws<IOException>(() => new NastrHelper<KeysHelper>(home.Common, new BankCommon(null, 133, "1"), new KeysHelper()));
                Assert.Equal("Неверно указан путь до файла с настройками", e.Message);
            }
        }
    }
}

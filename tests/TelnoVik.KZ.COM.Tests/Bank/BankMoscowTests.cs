using System;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using TelnoVik.KZ.COM.Bank;
using TelnoVik.KZ.Forms.Banks;
using Xunit;

namespace TelnoVik.KZ.COM.Tests.Bank
{
    /// <summary>
    /// BankMoscow.OpenAccountShowDialog: fills the host's view model from the guide and user files under TABLBANK of the
    /// current folder, shows the host's WPF dialog and on OK writes the choice back into the user file. The dialog
    /// cannot run under Mono; the steps around it run here as the method takes them.
    /// </summary>
    public class BankMoscowTests
    {
        [Fact]
        public void TheChoiceIsWrittenBackIntoTheUserFile()
        {
            using (var home = new TestKzHome())
            {
                home.Write("ZPL/TABLBANK/_BankMoscowGuides.xml", "<Guides><CardType>Visa Classic</CardType><CardType>Мир</CardType>" +
                                                                 "<BankDepartment>Доп. офис 12</BankDepartment><FileFormat Code=\"1\">DBF</FileFormat><FileFormat Code=\"2\">XML</FileFormat></Guides>");
                var user = home.Write("ZPL/TABLBANK/_BankMoscowUser.xml", "<User><Other>x</Other><SelectedValues><NumberOfList>2</NumberOfList>" +
                                                                          "<CardType>Мир</CardType><FileFormat>1</FileFormat></SelectedValues></User>");
                var previous = Environment.CurrentDirectory;
                Environment.CurrentDirectory = home.PathOf("ZPL");
                try
                {
                    var bankMoscow = new BankMoscow();
                    var vm = (BankMoscowOpenAccountVm)typeof(BankMoscow).GetField("_vm", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(bankMoscow);
                    string PathOf(string name) => (string)typeof(BankMoscow).GetProperty(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(bankMoscow);

                    vm.Fill(PathOf("GuideXmlPath"), PathOf("UserXmlPath"), "NumberOfList=5;DateOfList=07.03.2025");
                    Assert.Equal("NumberOfList=5;DateOfList=07.03.2025;FileFormat=1;CardType=Мир;BankDepartmentName=Доп. офис 12", bankMoscow.OpenAccountDialogResultAsString);
                    vm.SelectedFileFormat = 2; // the user picks another format in the dialog
                    BankHome.Call(bankMoscow, "SaveSelectedValues", PathOf("UserXmlPath"));
                }
                finally
                {
                    Environment.CurrentDirectory = previous;
                }

                var document = XDocument.Load(user);
                Assert.Equal("x", (string)document.Root.Element("Other"));
                Assert.Equal(new[] { "NumberOfList=5", "CardType=Мир", "FileFormat=2", "DateOfList=07.03.2025", "BankDepartmentName=Доп. офис 12" },
                    document.Root.Element("SelectedValues").Elements().Select(e => e.Name.LocalName + "=" + e.Value));
            }
        }
    }
}

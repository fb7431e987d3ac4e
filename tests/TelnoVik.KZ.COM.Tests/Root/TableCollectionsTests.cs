using System;
using System.Windows.Forms;
using usefulLib;
using Xunit;

namespace TelnoVik.KZ.COM.Tests.Root
{
    /// <summary>DialogsImpl.ShowTableKeyCollections over a print table the script passes.</summary>
    public class TableCollectionsTests
    {
        /// <summary>
        /// The value typed for the first key of the second collection is kept when the user answers Yes on closing, dropped
        /// on No; the table's code page is 1251 while the window is open and restored afterwards. The method then ends
        /// in Marshal.ReleaseComObject, which takes only a COM object: the host's table is one, the stand-in cannot be.
        /// </summary>
        [Theory]
        [InlineData(DialogResult.Yes, "044525225")]
        [InlineData(DialogResult.No, "046577674")]
        public void CollectionsEditedInTheWindowAreSavedToTheTableOnYes(DialogResult answer, string expected)
        {
            using (var home = new TestKzHome())
            {
                var file = home.Write("bank.txt", "TN:N:6;FIO:C:60\n12;Иванов\n");
                home.Write("bank.txt.kv.xml", "<collections>" +
                                              "<collection name=\"Файлы\"><item key=\"xls\">Опись.xls</item></collection>" +
                                              "<collection name=\"Банк\"><item key=\"БИК\">046577674</item><item key=\"Счет\">40702</item></collection>" +
                                              "</collections>");
                var table = PrnTable.Load(file);
                var codePageShown = default(TCodePage);
                using (new UiDriver(form =>
                {
                    codePageShown = table.CodePage;
                    var collections = (DataGridView)form.Controls.Find("dataGridViewCollections", true)[0];
                    var details = (DataGridView)form.Controls.Find("dataGridViewDetails", true)[0];
                    collections.CurrentCell = collections.Rows[1].Cells[0];
                    details.CurrentCell = details.Rows[0].Cells[0];
                    form.Controls.Find("textBox1", true)[0].Text = "044525225";
                    form.Close();
                    return true;
                }, question =>
                {
                    question.DialogResult = answer;
                    return true;
                }))
                {
                    var error = Record.Exception(() => ((DialogsImpl)new KZFactory().CreateDialogs()).ShowTableKeyCollections(table));

                    Assert.IsType<ArgumentException>(error);
                }
                Assert.Equal(expected, table.GetKeyValueCollections(false).GetValue2("Банк", "БИК"));
                Assert.Equal("40702", table.GetKeyValueCollections(false).GetValue2("Банк", "Счет"));
                Assert.Equal(TCodePage.CP1251, codePageShown);
                Assert.Equal(TCodePage.KTablePage, table.CodePage);
            }
        }
    }
}

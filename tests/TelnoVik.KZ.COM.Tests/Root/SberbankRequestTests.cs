/*
 * Tests the Sberbank card request. The first test picks fixed combo entries and types a rate in
 * the dialog, presses a button, and checks the semicolon-separated answer, which is empty on
 * cancel. The second opens the panel on its own and, for each card kind in its combo, checks that
 * setting it and reading it back gives the leading digit pair of that item.
 */
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using TelnoVik.KZ.COM.Bank;
using Xunit;

namespace TelnoVik.KZ.COM.Tests.Root
{
    /// <summary>DialogsImpl.RequestForSberbankOpenCards and the panel it shows.</summary>
    public class SberbankRequestTests
    {
        /// <summary>
        /// Searches child controls recursively and takes the first match; a missing name throws
        /// IndexOutOfRangeException.
        /// </summary>
        private static Control Find(Form form, string name) => form.Controls.Find(name, true)[0];

        [Theory]
        [InlineData("Сохранить", "52/10;100;2;1.5;0")]
        [InlineData("Отмена", "")]
        public void PanelAnswersCardCategorySignAndRatesOrNothingOnCancel(string button, string expected)
        {
            // With these selections Сохранить answers 52/10, 100, 2, the typed rate 1.5 and 0,
            // joined by semicolons.
            using (new UiDriver(form =>
            {
                ((ComboBox)Find(form, "cboxVidCart")).SelectedIndex = 4;
                ((ComboBox)Find(form, "cboxCategoryOfPopulation")).SelectedIndex = 1;
                ((ComboBox)Find(form, "cBoxSignSalaryCard")).SelectedIndex = 2;
                Find(form, "tBoxRateForCurrentYear").Text = "1.5";
                return DialogsTests.ClickButton(form, button);
            }))
            {
                Assert.Equal(expected, ((DialogsImpl)new KZFactory().CreateDialogs()).RequestForSberbankOpenCards(0));
            }
        }

        [Fact]
        public void EveryCardKindGivesTheCodeThePanelShows()
        {
            var panel = new PanelRequestForSberbank();
            var wrong = "";
            using (new UiDriver(form =>
            {
                foreach (string item in ((ComboBox)Find(form, "cboxVidCart")).Items)
                {
                    panel.SetValuePanel(item, "207 – зарплатная", "1 – зарплатная", "0", "0");
                    var code = panel.GetValuePanel().Split(';')[0];
                    // The first field of the answer must equal the item's leading digits/digits
                    // prefix; mismatches are collected so that one run reports all of them.
                    if (code != Regex.Match(item, @"^\d+/\d+").Value)
                        wrong += item + " -> " + code + "; ";
                }
                // Closing the form ends ShowDialog below, and returning true completes the
                // driver's only step.
                form.Close();
                return true;
            }))
            {
                // The driver's timer fires inside this modal loop, which is what runs the step
                // above.
                panel.ShowDialog();
            }
            Assert.Equal("", wrong);
        }
    }
}

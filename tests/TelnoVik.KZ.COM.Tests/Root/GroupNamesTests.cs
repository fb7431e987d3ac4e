/*
 * Drives the add-in's group-naming dialog against a temporary KZ_HOME and checks the XML file it
 * leaves behind. Request builds the argument array the dialog method takes (file path, symbol
 * string and form number in the last three slots). User scripts the user's part: it optionally
 * types a name into one grid row, then presses a button. Groups reads the file back for
 * comparison. Each test creates the driver before calling Request, because the dialog call blocks
 * until a driver step presses its button.
 */
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml.Linq;
using Xunit;

namespace TelnoVik.KZ.COM.Tests.Root
{
    /// <summary>DialogsImpl.RequestNameForGroopUd: the names of the deduction groups kept in an XML file in cp1251.</summary>
    public class GroupNamesTests
    {
        /// <summary>The root element's name, then "symbol=name" of each group, read from the file as cp1251 text.</summary>
        private static string[] Groups(string file)
        {
            // Decoding with code page 1251 and parsing the resulting string means the XML
            // declaration plays no part in decoding, so the first test checks the declaration
            // separately.
            var root = XDocument.Parse(File.ReadAllText(file, Encoding.GetEncoding(1251))).Root;
            // The root's local name goes first so that one array comparison covers both the form
            // and the groups; a group lacking either child element throws NullReferenceException
            // here.
            return new[] { root.Name.LocalName }
                .Concat(root.Elements("ГруппыУдержаний").Elements("Группа").Select(g => g.Element("СимволТВХ").Value + "=" + g.Element("НазваниеГруппы").Value))
                .ToArray();
        }

        /// <summary>
        /// Only the file, the symbol string and the form number vary between tests; the first two
        /// slots are always empty and "0".
        /// </summary>
        private static void Request(string file, string symbols, string form) =>
            ((DialogsImpl)new KZFactory().CreateDialogs()).RequestNameForGroopUd(new[] { "", "0", file, symbols, form });

        private static UiDriver User(string button, int row = -1, string name = null) =>
            new UiDriver(form =>
            {
                // A negative row leaves the grid untouched, so the step only presses the button;
                // column 1 is where the typed name goes.
                if (row >= 0)
                    UiDriver.Find<DataGridView>(form).Rows[row].Cells[1].Value = name;
                return DialogsTests.ClickButton(form, button);
            });

        [Fact]
        public void GroupsFileIsCreatedWithTheNamesEnteredThenUpdatedWithNewSymbols()
        {
            using (var home = new TestKzHome())
            {
                var file = home.PathOf(@"УД\Группы.xml");

                // Row 2 becomes group А, the only group given a name; 1 and 2 keep the names the
                // dialog proposes, and they are stored as 1, 2, А rather than in the order of
                // "21А".
                using (User("OK", 2, "Профвзносы"))
                    Request(file, "21А", "425");
                Assert.Equal(new[] { "Форма_425", "1=налог на доходы ФЛ", "2=Выплаченная заработная плата", "А=Профвзносы" }, Groups(file));
                Assert.StartsWith("<?xml version=\"1.0\" encoding=\"windows-1251\"?>", File.ReadAllText(file));

                // On a file that already exists, 2 keeps its stored name and only Б is added, with
                // a default name built from its symbol because nothing is typed.
                using (User("OK"))
                    Request(file, "Б2", "425");
                Assert.Equal(new[] { "Форма_425", "1=налог на доходы ФЛ", "2=Выплаченная заработная плата", "А=Профвзносы", "Б=название для группы с символом Б" },
                             Groups(file));
            }
        }

        [Fact]
        public void CancelledRequestLeavesTheNewFileWithoutGroups()
        {
            using (var home = new TestKzHome())
            {
                var file = home.PathOf("Группы.xml");

                // Pressing Отмена discards the typed name, yet the file is still created with the
                // form's root element.
                using (User("Отмена", 0, "другое"))
                    Request(file, "12", "426");

                Assert.Equal(new[] { "Форма_426" }, Groups(file));
            }
        }

        [Fact]
        public void SymbolTwoIsNamedAfterTheForm()
        {
            using (var home = new TestKzHome())
            {
                var file = home.PathOf("Группы.xml");

                // With form 426, symbol 2 gets a different default name than with 425 in the first
                // test, so the proposed name depends on the form.
                using (User("OK"))
                    Request(file, "2", "426");

                Assert.Equal(new[] { "Форма_426", "2=алименты и почт.сбор" }, Groups(file));
            }
        }
    }
}

/*
 * Tests the dialogs and helpers DialogsImpl gives scripts: logging, appending lines to a file,
 * save, open and folder dialogs, and a property grid editor. Modal forms are driven by UiDriver,
 * whose handlers receive the shown forms in turn; they find the file name box or a button by its
 * text and act on it. ChooseFolder is steered by the KZ_CHOOSE_FOLDER variable instead, which the
 * test clears when it ends.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using TelnoVik.KZ.Core;
using Xunit;

namespace TelnoVik.KZ.COM.Tests.Root
{
    /// <summary>The script dialogs of DialogsImpl, created as a script does (KZFactory.CreateDialogs).</summary>
    public class DialogsTests
    {
        private static DialogsImpl Dialogs() => (DialogsImpl)new KZFactory().CreateDialogs();

        [Fact]
        public void LogMethodsWriteTheScriptsMessagesAtTheirLevels()
        {
            // MemoryLog gathers lines as level|logger|message while it lives; the logger is
            // DialogsImpl's full type name.
            using (var log = new MemoryLog())
            {
                var dialogs = Dialogs();
                dialogs.toLog_Debug("отладка");
                dialogs.toLog_Info("сведения");
                dialogs.toLog_Error("ошибка");

                Assert.Equal(new[]
                {
                    "Debug|TelnoVik.KZ.COM.DialogsImpl|отладка",
                    "Info|TelnoVik.KZ.COM.DialogsImpl|сведения",
                    "Error|TelnoVik.KZ.COM.DialogsImpl|ошибка"
                }, log.Lines);
            }
        }

        [Fact]
        public void AddStringToFileAppendsLinesInCp1251CreatingTheFolder()
        {
            using (var home = new TestKzHome())
            {
                var file = home.PathOf(@"выгрузка\2025\список.txt");

                // Two calls on separate instances: the second appends instead of overwriting, and
                // the nested folders are created on the first.
                Dialogs().AddStringToFile(file, "Иванов Иван;1001");
                Dialogs().AddStringToFile(file, "Пётр;1002");

                // Bytes are compared, so the file must be cp1251 with a newline after each line
                // and nothing before the first.
                Assert.Equal(Encoding.GetEncoding(1251).GetBytes("Иванов Иван;1001" + Environment.NewLine + "Пётр;1002" + Environment.NewLine),
                             File.ReadAllBytes(file));
            }
        }

        [Fact]
        public void SaveFileDialogOffersTheDefaultNameAndReturnsThePathChosen()
        {
            using (var home = new TestKzHome())
            {
                string offered = null;
                using (new UiDriver(form =>
                {
                    // Reads the default name as the dialog shows it before clicking Save.
                    offered = FileNameBox(form).Text;
                    ClickButton(form, "Save");
                    return true;
                }))
                {
                    var path = Dialogs().SaveFileDialog("Сохранить реестр", "XML|*.xml", home.Root, "реестр_01.xml");

                    Assert.Equal("реестр_01.xml", offered);
                    // The answer is the default name inside the initial folder.
                    Assert.Equal(Path.Combine(home.Root, "реестр_01.xml"), path);
                }
            }
        }

        [Fact]
        public void FileDialogsAnswerNullWhenCancelled()
        {
            using (var home = new TestKzHome())
            using (new UiDriver(form => ClickButton(form, "Cancel"), form => ClickButton(form, "Cancel")))
            {
                Assert.Null(Dialogs().SaveFileDialog("Сохранить", "XML|*.xml", home.Root));
                Assert.Null(Dialogs().OpenFileDialog("Открыть", "XML|*.xml", home.Root));
            }
        }

        [Theory]
        [InlineData(0, "b.xml", "b.xml")]
        [InlineData(1, "\"a.xml\" \"b.xml\"", "a.xml|b.xml")]
        public void OpenFileDialogReturnsOneFileOrSeveralJoinedWithBar(int flags, string typed, string expected)
        {
            using (var home = new TestKzHome())
            {
                home.Write("a.xml", "<a/>");
                home.Write("b.xml", "<b/>");
                using (new UiDriver(form =>
                {
                    FileNameBox(form).Text = typed;
                    return ClickButton(form, "Open");
                }))
                {
                    var result = Dialogs().OpenFileDialog("Открыть", "XML|*.xml", home.Root, flags);

                    // Turns each expected name into its full path in the home.
                    Assert.Equal(string.Join("|", expected.Split('|').Select(home.PathOf)), result);
                }
            }
        }

        [Fact]
        public void ChooseFolderAnswersTheHostsChoiceAndStartsInTheCurrentFolderWhenGivenNone()
        {
            using (var home = new TestKzHome())
            {
                try
                {
                    Environment.SetEnvironmentVariable("KZ_CHOOSE_FOLDER", home.Root);
                    // With the variable set, its value is answered whatever initial folder is
                    // given.
                    Assert.Equal(home.Root, Dialogs().ChooseFolder("Папка выгрузки", Path.GetTempPath()));

                    Environment.SetEnvironmentVariable("KZ_CHOOSE_FOLDER", null);
                    // With the variable cleared and a blank initial folder, the answer is the
                    // process's current directory.
                    Assert.Equal(Directory.GetCurrentDirectory(), Dialogs().ChooseFolder("Папка выгрузки", " "));
                }
                finally
                {
                    // Cleared even when an assert fails, so later tests do not inherit the answer.
                    Environment.SetEnvironmentVariable("KZ_CHOOSE_FOLDER", null);
                }
            }
        }

        [Fact]
        public void EditObjectShowsThePropertyGridOverTheObject()
        {
            var contract = new KZFactory().EmploymentContract("Number=7");
            object shown = null;
            using (new UiDriver(form =>
            {
                // Read while the form is open; closing the form lets EditObject return.
                shown = UiDriver.Find<PropertyGrid>(form).SelectedObject;
                form.Close();
                return true;
            }))
            {
                Dialogs().EditObject(contract);
            }
            Assert.Same(contract, shown);
        }

        internal static ComboBox FileNameBox(Form fileDialog) =>
            UiDriver.Find<ComboBox>(fileDialog, c => c.DropDownStyle == ComboBoxStyle.DropDown && c.GetType() == typeof(ComboBox));

        internal static bool ClickButton(Form form, string text)
        {
            // "&" marks a mnemonic, so "&Save" matches "Save"; returning true lets the call serve
            // as a handler's result.
            UiDriver.Find<Button>(form, b => b.Text.Replace("&", "") == text).PerformClick();
            return true;
        }
    }
}

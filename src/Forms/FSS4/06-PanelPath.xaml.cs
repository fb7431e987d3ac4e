/*
 * A folder-choosing dialog. It is pre-filled with the directory passed in, lets the user browse
 * for another folder, and reports OK as RetCode 1 or cancel as RetCode 0. The chosen path is held
 * only in TbPath's text.
 */
namespace TelnoVik.KZ.COM.Forms.FSS4
{
    using System.Windows;

    using Forms = System.Windows.Forms;

    /// <summary>
    ///     Логика взаимодействия для PanelPath4Fss.xaml
    /// </summary>
    public partial class PanelPath4Fss : Window
    {
        public PanelPath4Fss(string dir)
        {
            this.InitializeComponent();
            this.RetCode = 0;
            this.TbPath.Text = dir;
        }

        public int RetCode { get; set; }

        private void ButtonFolder_Click(object sender, RoutedEventArgs e)
        {
            var dig = new Forms.FolderBrowserDialog();

            if (dig.ShowDialog() == Forms.DialogResult.OK)
            {
                var s = dig.SelectedPath;

                if (s.Length > 0)
                {
                    // Adds a trailing backslash so that a file name can be appended straight away;
                    // for example C:\Data becomes C:\Data\, while a root such as C:\ is kept as it
                    // is.
                    if (s.Substring(s.Length - 1, 1) != "\\")
                    {
                        s += "\\";
                    }

                    this.TbPath.Text = s;
                }
            }
        }

        private void buttonOk_Click(object sender, RoutedEventArgs e)
        {
            this.RetCode = 1;
            this.Close();
        }

        private void buttonEsc_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}

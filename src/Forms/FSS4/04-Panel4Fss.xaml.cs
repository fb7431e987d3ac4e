/*
 * Collects the user's choices for producing the report: where the data comes from (an existing
 * report, an XML file or a new one), how XML data is merged, whether this is a correction, and
 * several flags. The three source radio buttons show or hide the GbParam and GbXml groups, and
 * whether GbXml is enabled decides if the file path is used or checked. The OK button turns every
 * control state into an integer code or string in the public properties, sets RetCode to 1 and
 * closes. A caller should read those properties only when RetCode is 1.
 */
namespace TelnoVik.KZ.COM.Forms.FSS4
{
    using System.Linq;
    using System.Windows;

    using TelnoVik.KZ.Classes;
    using TelnoVik.KZ.Common;

    using MessageBox = System.Windows.Forms.MessageBox;

    /// <summary>
    ///     Логика взаимодействия для Panel4Fss.xaml
    /// </summary>
    public partial class Panel4Fss : Window
    {
        /// <summary>
        /// Handlers are attached only after InitializeComponent, because the named controls exist
        /// only from then on. RetCode starts at 0, so closing the window any way other than OK
        /// reads as cancel.
        /// </summary>
        public Panel4Fss()
        {
            this.InitializeComponent();
            this.RbOpenExist.Checked += this.RbOpenExist_OnChecked;
            this.RbOpenXml.Checked += this.RbOpenXml_OnChecked;
            this.RbOpenNew.Checked += this.RbOpenNew_OnChecked;
            this.RbKorr.Checked += this.RbKorr_OnChecked;
            this.RbObr.Checked += this.RbObr_OnChecked;
            this.TbPath.LostFocus += this.TbPath_OnLostFocus;
            this.XmlFileName = "";
            this.NomKorr = "";
            this.TextBoxKorr.Text = "000";
            this.RetCode = 0;
        }

        public int XmlAddOrReplace { get; set; }

        public string XmlFileName { get; set; }

        public int Reestr { get; set; }

        public int StopWork { get; set; }

        public int KorrOrCall { get; set; }

        public string NomKorr { get; set; }


        public int RetCode { get; set; }

        public int OpenNewXml { get; set; }
        public int DataOrg { get;  set; }

        /// <summary>
        /// MaxLength limits only what the user types, so existing longer text is cut by hand here;
        /// for example "000" becomes "00".
        /// </summary>
        private void RbObr_OnChecked(object sender, RoutedEventArgs e)
        {
            this.TextBoxKorr.MaxLength = 2;

            if (this.TextBoxKorr.Text.Count() > 2)
            {
                this.TextBoxKorr.Text = this.TextBoxKorr.Text.Substring(0, 2);
            }
        }


        /// <summary>
        /// Going back to three characters does not re-pad the text; buttonOk_Click pads it to three
        /// digits later.
        /// </summary>
        private void RbKorr_OnChecked(object sender, RoutedEventArgs e)
        {
            this.TextBoxKorr.MaxLength = 3;
        }

        /// <summary>
        /// Only warns and does not keep focus or block OK; buttonOk_Click does not repeat the
        /// check. When GbXml is disabled the path is not checked at all.
        /// </summary>
        private void TbPath_OnLostFocus(object sender, RoutedEventArgs e)
        {
            if (this.GbXml.IsEnabled
                && (string.IsNullOrWhiteSpace(this.TbPath.Text) || !System.IO.File.Exists(this.TbPath.Text)))
            {
                MessageBox.Show(
                    @"Неверно задано имя файла!", 
                    @"Ошибка!", 
                    System.Windows.Forms.MessageBoxButtons.OK);
            }
        }

        private void buttonOk_Click(object sender, RoutedEventArgs e)
        {
            // Gives 1 for add, 2 for replace and 0 when neither radio button is checked.
            this.XmlAddOrReplace = this.RbAdd.IsChecked == true ? 1 : this.RbReplace.IsChecked == true ? 2 : 0;
            // The path is taken only while the XML group is enabled, that is after RbOpenXml was
            // chosen; otherwise the result is an empty string even if TbPath holds text.
            this.XmlFileName = this.GbXml.IsEnabled ? this.TbPath.Text : "";
            this.DataOrg = this.ChbDataOrg.IsChecked == true ? 1 : 0;
            this.Reestr = this.ChbReestr.IsChecked == true ? 1 : 0;
            this.StopWork = this.ChbStopWork.IsChecked == true ? 1 : 0;
            // Gives 1 for correction (RbKorr), 2 for RbObr and 0 when neither is checked; the
            // switch below relies on these values.
            this.KorrOrCall = this.RbKorr.IsChecked == true ? 1 : this.RbObr.IsChecked == true ? 2 : 0;
            this.NomKorr = this.TextBoxKorr.Text;

            // Gives 3 for the XML file, 2 for a new report, 1 for an existing one and 0 when none
            // is checked. The checks run in that order, so the first checked button wins.
            this.OpenNewXml = this.RbOpenXml.IsChecked == true
                                  ? 3
                                  : this.RbOpenNew.IsChecked == true ? 2 : this.RbOpenExist.IsChecked == true ? 1 : 0;

            // Zero-pads the number to the width set by the radio handlers; for example "7" becomes
            // "007" with RbKorr and "07" with RbObr. With KorrOrCall 0 the text is kept as typed.
            switch (this.KorrOrCall)
            {
                case 1:
                    this.NomKorr = $"{StringHelpers.ToInt(this.NomKorr):d3}";
                    break;
                case 2:
                    this.NomKorr = $"{StringHelpers.ToInt(this.NomKorr):d2}";
                    break;
            }

            // RetCode must be set before Close so that the caller, reading it after the window
            // closes, sees the OK result.
            this.RetCode = 1;
            this.Close();
        }

        /// <summary>
        /// Leaves RetCode at 0 and every result property at its constructor default.
        /// </summary>
        private void buttonEsc_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Starts in whatever TbPath holds. RestoreDirectory makes the dialog restore the process's
        /// current directory when it closes. The text changes only on OK.
        /// </summary>
        private void ButtonFolder_Click(object sender, RoutedEventArgs e)
        {
            var dig = new System.Windows.Forms.OpenFileDialog();
            dig.InitialDirectory = this.TbPath.Text;
            dig.RestoreDirectory = true;

            if (dig.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                this.TbPath.Text = dig.FileName;
            }
        }

        /// <summary>
        /// A new report needs parameters but no file. Disabling GbXml also makes buttonOk_Click
        /// return an empty XmlFileName and stops the lost-focus path check.
        /// </summary>
        private void RbOpenNew_OnChecked(object sender, RoutedEventArgs e)
        {
            this.GbParam.IsEnabled = true;
            this.GbParam.Visibility = Visibility.Visible;
            this.GbXml.IsEnabled = false;
            this.GbXml.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// The XML source shows the path group and hides the parameter group, which turns on the
        /// path check and makes OK use TbPath.
        /// </summary>
        private void RbOpenXml_OnChecked(object sender, RoutedEventArgs e)
        {
            this.GbParam.IsEnabled = false;
            this.GbParam.Visibility = Visibility.Collapsed;
            this.GbXml.IsEnabled = true;
            this.GbXml.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// An existing report needs neither group, so both are disabled and collapsed.
        /// </summary>
        private void RbOpenExist_OnChecked(object sender, RoutedEventArgs e)
        {
            this.GbParam.IsEnabled = false;
            this.GbParam.Visibility = Visibility.Collapsed;
            this.GbXml.IsEnabled = false;
            this.GbXml.Visibility = Visibility.Collapsed;
        }
    }
}

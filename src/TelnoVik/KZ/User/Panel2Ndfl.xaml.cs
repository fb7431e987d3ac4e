/*
 * Dialog window that turns its radio-button choices into integer codes when OK is pressed, then
 * closes so the caller can read them through the getters. Esc closes without touching any field,
 * so every getter returns its initial value. The Checked handlers keep the controls consistent
 * with each other. The correction-number box is filled and locked for original and cancelling
 * submissions, and left editable for corrections. The primary and debt choices force a certificate
 * type, which in turn enables or disables StackPanel2.
 */
using System.Windows;
using System.Windows.Controls;

namespace TelnoVik.KZ.User
{
    public partial class Panel2Ndfl
    {
        /// <summary>
        /// Stays 27 unless OK is pressed, when it becomes 1; the caller tells acceptance from
        /// cancellation by this value.
        /// </summary>
        private int _retCode = 27; // исходное значение = escape
        private string _strNomKorr = "";
        /// <summary>
        /// Each of these stays -1 after OK if no button of its group was checked.
        /// </summary>
        private int _checkedRegime = -1;
        private int _checkedFpriznak = -1;
        private int _checkedTipSved = -1;
        /// <summary>
        /// Stays 27 after OK if neither RbTax nor RbRef was checked.
        /// </summary>
        private int _checkedTipSprav = 27; // исходное значение = escape

        public Panel2Ndfl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Within each group the first checked button wins; IsChecked is a nullable bool, so
        /// comparing with true treats an indeterminate state as unchecked.
        /// </summary>
        private void buttonOk_Click(object sender, RoutedEventArgs e)
        {
            if (RbPervichny.IsChecked == true)
                _checkedFpriznak = 0;
            else if (RbDolg.IsChecked == true)
                _checkedFpriznak = 1;

            if (RbSpravki.IsChecked == true)
                _checkedRegime = 0;
            else if (RbReestr.IsChecked == true)
                _checkedRegime = 1;
            else if (RbProtokol.IsChecked == true)
                _checkedRegime = 2;
            else if (RbSvodSpravka.IsChecked == true)
                _checkedRegime = 3;
            else if (RbProfitDeclaration.IsChecked == true)
                _checkedRegime = 4;

            if (RbIshod.IsChecked == true)
                _checkedTipSved = 0;
            else if (RbKorr.IsChecked == true)
                _checkedTipSved = 1;
            else if (RbOtmen.IsChecked == true)
                _checkedTipSved = 2;

            if (RbTax.IsChecked == true)
                _checkedTipSprav = 0;
            else if (RbRef.IsChecked == true)
                _checkedTipSprav = 1;

            // Copied before Close so that GetNomKorr still returns the OK-time text afterwards.
            _strNomKorr = NomKorr();
            _retCode = 1;
            Close();
        }

        private void buttonEsc_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Reads the live box text, unlike GetNomKorr, which returns the copy taken at OK.
        /// </summary>
        public string NomKorr()
        {
            return TextBoxKorr.Text;
        }

        public int GetRetCode()
        {
            return _retCode;
        }

        public string GetNomKorr()
        {
            return _strNomKorr;
        }

        public int GetCheckedRegime()
        {
            return _checkedRegime;
        }

        public int GetFpriznak()
        {
            return _checkedFpriznak;
        }

        private void RbOtmen_OnChecked(object sender, RoutedEventArgs e)
        {
            // D2 pads to two digits, so 99 gives "99" and 0 below gives "00".
            var s = (99).ToString("D2");
            TextBoxKorr.Text = s;
            TextBoxKorr.IsReadOnly = true;
        }

        private void RbIshod_OnChecked(object sender, RoutedEventArgs e)
        {
            var s = 0.ToString("D2");
            TextBoxKorr.Text = s;
            TextBoxKorr.IsReadOnly = true;
        }

        public int GetTipSved()
        {
            return _checkedTipSved;
        }

        public int GetTipSprav()
        {
            return _checkedTipSprav;
        }

        private void RbKorr_OnChecked(object sender, RoutedEventArgs e)
        {
            TextBoxKorr.IsReadOnly = false;
        }

        /// <summary>
        /// The null checks guard against Checked firing while the XAML is still loading, before
        /// later-named elements are assigned; checking RbRef here also runs RbRef_OnChecked.
        /// </summary>
        private void RbPervichny_OnChecked(object sender, RoutedEventArgs e)
        {
            if (RbRef != null)
                RbRef.IsChecked = true;
            if (GbTipSpav != null)
                GbTipSpav.IsEnabled = true;
        }

        /// <summary>
        /// With the type group disabled and RbTax forced, OK records a certificate type of 0 for
        /// this choice.
        /// </summary>
        private void RbDolg_OnChecked(object sender, RoutedEventArgs e)
        {
            if (RbTax != null)
                RbTax.IsChecked = true;
            if (GbTipSpav != null)
                GbTipSpav.IsEnabled = false;
        }

        /// <summary>
        /// StackPanel2 is enabled only while RbTax is the checked type.
        /// </summary>
        private void RbRef_OnChecked(object sender, RoutedEventArgs e)
        {
            if (StackPanel2 != null)
                StackPanel2.IsEnabled = false;
        }

        private void RbTax_OnChecked(object sender, RoutedEventArgs e)
        {
            if (StackPanel2 != null)
                StackPanel2.IsEnabled = true;
        }
    }
}

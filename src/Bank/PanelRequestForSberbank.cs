/*
 * Collects card-request parameters in a WinForms dialog and packs them into one
 * semicolon-separated string. On load, the three combo boxes get fixed option lists with preset
 * selections, and both rate boxes start at 0. The rate boxes filter keystrokes and select their
 * text on focus. Save passes the visible texts to SetValuePanel, which builds the result, and
 * Cancel clears it; both close the form, and the caller then reads the outcome through
 * GetValuePanel.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using TelnoVik.KZ.COM.Forms;

namespace TelnoVik.KZ.COM.Bank
{
    public partial class PanelRequestForSberbank : KzDialogForms
    {
        /// <summary>
        /// Stays empty until Save, and Cancel resets it, so an empty GetValuePanel result means
        /// nothing was confirmed.
        /// </summary>
        private string _rezultPanelRequestForSberbank = "";

        public PanelRequestForSberbank()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The result is "card;category;sign;rate;rate". The card is the code before the dash ("52/10–Мир…"
        /// gives 52/10), and the category and sign are parsed to integers to drop padding. For example, "207 –
        /// зарплатная" gives 207 and "1 – зарплатная…" gives 1, and "0   – индивидуальная" parses "0  " to 0.
        /// </summary>
        public void SetValuePanel(string vidCart, string categoryOfPopulation, string signSalaryCard, string rateForCurrentYear, string rateForNextYear)
        {
            // The category and sign texts must be at least as long as the prefix taken, and that
            // prefix must parse as an integer, or this throws.
            _rezultPanelRequestForSberbank = vidCart.Split('-', '–')[0].Trim() + ";" + Int32.Parse(categoryOfPopulation.Substring(0, 3)) + ";" + Int32.Parse(signSalaryCard.Substring(0, 1)) + ";" + rateForCurrentYear + ";" + rateForNextYear;
        }

        public string GetValuePanel()
        {
            return _rezultPanelRequestForSberbank;
        }


        private void InitValueForControls()
        {
            // Each entry starts with a card code followed by a hyphen or en dash, and only the
            // text before the first of either is kept. So "54/2-Сбербанк-Maestro" yields 54/2, and
            // "50/16 -Visa…" yields 50/16 after trimming.
            string[] str1 =
                {
                    "52/1-ПРО100(зарплатная)", "52/6-МИР Классическая", "52/8-Мир Золотая", "52/9–Мир Премиальная", "52/10–Мир Премиальная Плюс",
                    "50/2-Visa Classic", "50/4-Visa Gold", "50/7-Visa Platinum (руб.)", "50/16 -Visa Classic «Бесконтактная»", "51/3-MasterCard Standard",
                    "51/5-Gold MasterCard", "51/10-MasterCard Standard Бесконтактная", "53/1-Visa Electron", "53/3-Visa Electron с Транспортным Приложением",
                    "54/2-Сбербанк-Maestro", "54/5-Maestro Студенческая", "54/4-Maestro Социальная", "54/8-Maestro с Транспортным Приложением"
                };

            cboxVidCart.Items.AddRange(str1);
            // With these presets, an untouched Save yields "52/6;207;1;0;0": index 1 here, index 3
            // of the categories, index 1 of the sign list, and the two zero rates.
            cboxVidCart.SelectedIndex = 1;

            // Every entry begins with three characters that parse as an integer ("0  ", "100",
            // "206"), as SetValuePanel requires.
            string[] str2 =
                {
                    "0   – индивидуальная", "100 – нерезиденты", "206 - льготная", "207 – зарплатная", "210 - представительская", "211 - молодежная",
                    "212 - зарплатная с разрешенным овердрафтом для сотрудников банка", "213 - привилегированная А", "214 - привилегированная Б",
                    "215 - привилегированная В", "216 - студенческая", "217 - зарплатная с разрешенным овердрафтом для сотрудников предприятия",
                    "218 - студенческая по договору", "219 - социальная (выплата пособий)", "220 - студенческая (МГТУ)", "221 - суперзначимый клиент"
                };

            cboxCategoryOfPopulation.Items.AddRange(str2);
            cboxCategoryOfPopulation.SelectedIndex = 3;

            // Only the first character is parsed, so these codes must stay single digits.
            string[] str3 = { "0 – не зарплатная", "1 – зарплатная с оплатой предприятием", "2 – 100% оплата держателем карты", "3 - долевая оплата и предприятием и держателем карты" };

            cBoxSignSalaryCard.Items.AddRange(str3);
            cBoxSignSalaryCard.SelectedIndex = 1;

            tBoxRateForCurrentYear.Text = Convert.ToString(0);

            tBoxRateForNextYear.Text = Convert.ToString(0);
        }


        private void PanelRequestForSberbank_Load(object sender, EventArgs e)
        {
            InitValueForControls();
        }

        private void tBoxRateForCurrentYear_TextChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Besides digits, and a '.' when the box holds none yet, only backspace (0x08) passes;
        /// setting Handled drops any other key. The dot check looks at the whole current text, so
        /// typing '.' over a selection that already contains one is refused.
        /// </summary>
        private void tBoxRateForCurrentYear_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Разрешается ввод только цифр, управляющих клавиш и разделителя

            if(!((Char.IsDigit(e.KeyChar)) || ((e.KeyChar == '.') && (tBoxRateForCurrentYear.Text.IndexOf(".", StringComparison.Ordinal) == -1))))
            {
                if(e.KeyChar != 0x08)
                {
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Same filter as the current-year box, applied to this box's own text.
        /// </summary>
        private void tBoxRateForNextYear_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Разрешается ввод только цифр, управляющих клавиш и разделителя
            if(!((Char.IsDigit(e.KeyChar)) || ((e.KeyChar == '.') && (tBoxRateForNextYear.Text.IndexOf(".", StringComparison.Ordinal) == -1))))
            {
                if(e.KeyChar != 0x08)
                {
                    e.Handled = true;
                }
            }
        }


        /// <summary>
        /// Selecting all the text on entry lets a typed digit replace the preset 0 instead of being
        /// appended to it.
        /// </summary>
        private void tBoxRateForCurrentYear_Enter(object sender, EventArgs e)
        {
            if(!string.IsNullOrEmpty(tBoxRateForCurrentYear.Text))
            {
                tBoxRateForCurrentYear.SelectionStart = 0; //Выделяем всё содержимое
                tBoxRateForCurrentYear.SelectionLength = tBoxRateForCurrentYear.Text.Length;
            }
        }

        private void tBoxRateForNextYear_Enter(object sender, EventArgs e)
        {
            if(!string.IsNullOrEmpty(tBoxRateForNextYear.Text))
            {
                tBoxRateForNextYear.SelectionStart = 0; //Выделяем всё содержимое
                tBoxRateForNextYear.SelectionLength = tBoxRateForNextYear.Text.Length;
            }
        }


        private void buttonCancel_Click(object sender, EventArgs e)
        {
            _rezultPanelRequestForSberbank = "";
            Close();
        }

        private void buttonSave_Click(object sender, EventArgs e)
        {
            // Rates are passed exactly as typed, so an empty box or a trailing dot such as "5."
            // goes into the result unchanged.
            SetValuePanel(cboxVidCart.Text, cboxCategoryOfPopulation.Text, cBoxSignSalaryCard.Text, tBoxRateForCurrentYear.Text, tBoxRateForNextYear.Text);
            Close();
        }

        private void cBoxSignSalaryCard_SelectedIndexChanged(object sender, EventArgs e)
        {
        }
    }
}

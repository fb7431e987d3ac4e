using System;
using System.Data;
using System.Windows.Forms;

namespace TelnoVik.KZ.COM.Forms
{
    /// <summary>
    /// Dialog for naming deduction groups: one row per symbol; the names are edited in place in the
    /// table passed in, which the caller saves when the dialog ends with OK.
    /// </summary>
    public class PanelRequestNameForGroopUd : KzDialogForms
    {
        private readonly DataGridView _grid;

        public PanelRequestNameForGroopUd(DataTable dataTable)
        {
            Text = "Названия групп удержаний";
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(480, 320);

            _grid = new DataGridView
            {
                Dock = DockStyle.Fill,
                DataSource = dataTable,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill
            };
            _grid.DataBindingComplete += (s, e) => _grid.Columns[0].ReadOnly = true;

            var buttonOk = new Button { Text = "OK", DialogResult = DialogResult.OK, Width = 90 };
            var buttonCancel = new Button { Text = "Отмена", DialogResult = DialogResult.Cancel, Width = 90 };
            // A cell still being edited is committed to the table before the dialog closes.
            buttonOk.Click += (s, e) => _grid.EndEdit();
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
            buttons.Controls.Add(buttonCancel);
            buttons.Controls.Add(buttonOk);

            Controls.Add(_grid);
            Controls.Add(buttons);
            AcceptButton = buttonOk;
            CancelButton = buttonCancel;
        }
    }
}

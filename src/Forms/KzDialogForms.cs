using System.Windows.Forms;

namespace TelnoVik.KZ.COM.Forms
{
    /// <summary>
    /// Base of the add-in's WinForms dialogs.
    /// </summary>
    public class KzDialogForms : Form
    {
    }
}

// Stand-in for the KZ host's IOfficeService (TelnoVik.KZ.OfficeInterop).
namespace TelnoVik.KZ.OfficeInterop
{
    public interface IOfficeService
    {
        /// <summary>The office program asked for; Excel unless set.</summary>
        OfficeKind PreferredOffice { get; set; }

        /// <summary>The office program in use: the preferred one (every kind writes Excel files here).</summary>
        OfficeKind GetSelectedOffice();

        /// <summary>Opens the file itself (a workbook or a template) for editing.</summary>
        IWorkbook OpenWorkbook(string path);

        /// <summary>A new workbook from the template, or a blank one with one sheet "Лист1" when it is null.</summary>
        IWorkbook CreateWorkbook(string templatePath = null);
    }
}

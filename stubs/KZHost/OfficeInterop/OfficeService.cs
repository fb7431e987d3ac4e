// Stand-in for the KZ host's office service behind IOfficeService (TelnoVik.KZ.OfficeInterop): workbooks are
// opened and written by NPOI, without an office program.
namespace TelnoVik.KZ.OfficeInterop
{
    public class OfficeService : IOfficeService
    {
        public OfficeKind PreferredOffice { get; set; } = OfficeKind.Excel;

        public OfficeKind GetSelectedOffice() => PreferredOffice == OfficeKind.None ? OfficeKind.Excel : PreferredOffice;

        public IWorkbook OpenWorkbook(string path) => NpoiWorkbook.Open(path);

        public IWorkbook CreateWorkbook(string templatePath = null) =>
            string.IsNullOrEmpty(templatePath) ? NpoiWorkbook.CreateBlank() : NpoiWorkbook.FromTemplate(templatePath);
    }
}

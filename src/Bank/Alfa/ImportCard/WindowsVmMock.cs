/*
 * WindowsVm with a parameterless constructor, built on fresh default options and references.
 */
namespace TelnoVik.KZ.COM.Bank.Alfa.ImportCard
{
  public class WindowsVmMock : WindowsVm
  {
    public WindowsVmMock() : base(new DialogOptions(), new AlfaCommonDialogOptions(), new AlfaReferences(), 350)
    {
    }
  }
}

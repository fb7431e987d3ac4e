/*
 * Output formats for printing: text, Excel, HTML or PDF.
 */
namespace TelnoVik.KZ.COM.Checks.Enums
{
  public enum PrintFormat
  {
    Txt,

    Excel,

    Html,

    Pdf
  }
}

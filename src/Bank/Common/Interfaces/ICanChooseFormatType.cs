/*
 * Lets dialog options offer format choices and keep the selected one's number.
 */
using System.Collections.Generic;

namespace TelnoVik.KZ.COM.Bank.Common.Interfaces
{
  internal interface ICanChooseFormatType
  {
    List<ReferenceItem> AvailableFormatTypes { get; set; }

    int SelectedFormatType { get; set; }
  }
}

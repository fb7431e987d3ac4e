/*
 * Holds the transfer dialog's inputs: payment order number and date, registry date, payment code,
 * the FIO-columns flag and the registry counter. It validates them through IDataErrorInfo. Each
 * property setter goes through SetProperty. AsString serializes the whole object with
 * SaveGenericSerializer, and XmlIgnore keeps AsString, State and DialogType out of the XML.
 * AlfaTransferSummManager sets defaults after the options load, and
 * AlfaTransferSummBusinessManager reads the values when it builds the workbook.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using TelnoVik.KZ.COM.Bank.Common;
using TelnoVik.KZ.COM.Bank.Common.Controls;
using TelnoVik.KZ.COM.Bank.Common.Helpers;
using TelnoVik.KZ.COM.Bank.Common.Interfaces;
using TelnoVik.KZ.Core;

namespace TelnoVik.KZ.COM.Bank.Alfa.TransferSumm {
  public class AlfaTransferSummDialogOptions : BaseDialogOptionsWithCounter, IBankDialogOptions, IBankOptions, IDataErrorInfo {
    private string _payNumber;
    private bool _checkFio;
    private DateTime _payDate;
    private DateTime _reestrDate;
    private string _paymentCode;

    public AlfaTransferSummDialogOptions() {
      InitializeDefaultValues();
    }

    private void InitializeDefaultValues() {
      // FileNumberVm supplies the registry number used in the Реестр heading and in the generated
      // file name.
      FileNumberVm = new CounterWithSettingsVm(0, "Номер реестра", true, 3, 14) { UseContinuousNumerationVisibility = true };
    }

    [XmlIgnore]
    public string AsString {
      get {
        return SaveGenericSerializer<AlfaTransferSummDialogOptions>.Serialize(this);
      }
    }

    [XmlIgnore]
    public BankOptionsState State { get; set; }

    [XmlIgnore]
    public DialogType DialogType {
      get {
        return DialogType.TransferSumm;
      }
    }

    public string PayNumber {
      get {
        return _payNumber;
      }
      set {
        SetProperty(ref _payNumber, value, "PayNumber");
      }
    }

    public bool CheckFio {
      get {
        return _checkFio;
      }
      set {
        SetProperty(ref _checkFio, value, "CheckFio");
      }
    }
    /// <summary>
    /// XmlSerializer's date data type writes only the date part, so any time of day set here is
    /// lost when the options are saved.
    /// </summary>
    [XmlAttribute(DataType = "date")]
    public DateTime PayDate {
      get {
        return _payDate;
      }
      set {
        SetProperty(ref _payDate, value, "PayDate");
      }
    }
    [XmlAttribute(DataType = "date")]
    public DateTime ReestrDate {
      get {
        return _reestrDate;
      }
      set {
        SetProperty(ref _reestrDate, value, "ReestrDate");
      }
    }


    /// <summary>
    /// Rules are checked in a fixed order and the first message found is returned: base-class
    /// errors first, then registry date, pay date and pay number. A null or empty columnName runs
    /// all three local checks, which is how Error gets a single summary message.
    /// </summary>
    public string this[string columnName] {
      get {
        if (base[columnName] != null)
          return base[columnName];

        if (string.IsNullOrEmpty(columnName) || columnName == "ReestrDate") {
          if (!DateTimeHelpers.IsValid(ReestrDate)) {
            return "Неверно указана дата реестра";
          }
        }
        if (string.IsNullOrEmpty(columnName) || columnName == "PayDate") {
          if (!DateTimeHelpers.IsValid(PayDate)) {
            return "Неверно указана дата платежки";
          }
        }
        if (string.IsNullOrEmpty(columnName) || columnName == "PayNumber") {
          // A pay number made only of whitespace counts as missing.
          if (string.IsNullOrWhiteSpace(PayNumber)) {
            return "не указан номер платежки";
          }
        }
        return null;
      }
    }

    /// <summary>
    /// Returns the first failing rule for the whole object, or null when every check passes.
    /// </summary>
    public string Error {
      get {
        return this[null];
      }
    }

    public string PaymentCode {
      get {
        return _paymentCode;
      }
      set {
        SetProperty(ref _paymentCode, value, "PaymentCode");
      }
    }
  }
}

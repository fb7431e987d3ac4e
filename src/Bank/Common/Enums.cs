/*
 * Shared bank enums: options state, dialog kind, bank and file type.
 */
namespace TelnoVik.KZ.COM.Bank.Common
{
  public enum BankOptionsState
  {
    NotInitialized,

    InitializedByNastrData,

    InitializedByTableData
  }

  public enum DialogType
  {
    NotSet,

    OpenCard,

    TransferSumm,

    TransferSummSpec,

    ImportCard,

    CloseCard,

    OpenCardSpec
  }

  public enum Bank
  {
    NotSet,

    Valdevik,

    Gpb,

    Vtb,

    Sber,

    Moscow,

    Alfa,

    RosSelHoz,

    Ubrir,

    Tinkoff,

    Rosfinalliance,

    Homecredit
  }

  /// <summary>
  /// FileType numbers are stored as ints in dialog options, so existing values must stay; NotSet is
  /// -1.
  /// </summary>
  public enum FileType
  {
    NotSet = -1,

    Txt = 0,

    Xml = 1,

    Xls = 2,

    Dbf = 3,

    Csv = 4
  }
}

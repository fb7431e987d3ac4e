/*
 * Holds the card-import dialog settings (file path, format, passport checkbox, import month) with
 * change notification for binding. The month is kept as AbsMonth, which is what gets serialized;
 * Year and Month follow it both ways. AsString gives the whole object as serialized text.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using TelnoVik.KZ.Core;

namespace TelnoVik.KZ.COM.Bank.Alfa.ImportCard
{
  using Common;
  using Common.Helpers;
  using Common.Interfaces;

  public class DialogOptions : BaseNotifyPropertyChanged, IImportDialogOptions, ICanChooseFormatType
  {
    private string _filePath;
    private int _absMonth;
    private bool _chbCheckPasportIsChecked;
    private int _year;
    private int _month;
    private int _selectedFormatType;

    public DialogOptions()
    {
      // Each item's key is the FileType number as text; Xml is preselected below.
      AvailableFormatTypes = new List<ReferenceItem>
      {
        new ReferenceItem(((int) FileType.Xls).ToString(), "Excel"),
        new ReferenceItem(((int) FileType.Xml).ToString(), "Xml")
      };
      SelectedFormatType = (int) FileType.Xml;
    }

    [XmlAttribute]
    public string FilePath
    {
      get { return _filePath; }
      set { SetProperty(ref _filePath, value); }
    }

    [XmlAttribute]
    public int AbsMonth
    {
      get { return _absMonth; }
      set
      {
        // When SetProperty reports no change, the year and month are left alone.
        if (!SetProperty(ref _absMonth, value))
          return;

        // Fields are written directly, so the Year and Month setters and RecalcAbsMonth don't run
        // again and no loop back into AbsMonth starts.
        _year = DateTimeHelpers.AbsMonthToDate(_absMonth).Year;
        _month = DateTimeHelpers.AbsMonthToDate(_absMonth).Month;
      }
    }


    [XmlAttribute]
    public bool ChbCheckPasportIsChecked
    {
      get { return _chbCheckPasportIsChecked; }
      set { SetProperty(ref _chbCheckPasportIsChecked, value); }
    }

    /// <summary>
    /// Not serialized; reading AbsMonth back restores it.
    /// </summary>
    [XmlIgnore]
    public int Year
    {
      get { return _year; }
      set
      {
        if (!SetProperty(ref _year, value)) return;
        RecalcAbsMonth();
      }
    }

    [XmlIgnore]
    public int Month
    {
      get { return _month; }
      set
      {
        if (!SetProperty(ref _month, value)) return;
        RecalcAbsMonth();
      }
    }

    private void RecalcAbsMonth()
    {
      // Until both parts are positive nothing changes, so setting Month while Year is still 0
      // leaves AbsMonth as it was; a month above 12 makes the DateTime constructor throw.
      if (_year <= 0 || _month <= 0) return;

      // Going through the AbsMonth property re-derives _year and _month, which equal the values
      // just set.
      AbsMonth = new DateTime(_year, _month, 1).ToAbsMonth();
    }

    [XmlIgnore]
    public string ImportDir
    {
      // Null when FilePath is null.
      get { return Path.GetDirectoryName(_filePath); }
    }


    #region IDialogOptions Members

    /// <inheritdoc />
    [XmlIgnore]
    public string AsString
    {
      get { return SaveGenericSerializer<DialogOptions>.Serialize(this); }
    }

    /// <inheritdoc />
    [XmlIgnore]
    public BankOptionsState State { get; set; }

    /// <inheritdoc />
    [XmlIgnore]
    public DialogType DialogType
    {
      get { return DialogType.ImportCard; }
    }

    [XmlIgnore]
    public List<ReferenceItem> AvailableFormatTypes { get; set; }

    [XmlAttribute]
    public int SelectedFormatType
    {
      get { return _selectedFormatType; }
      set { SetProperty(ref _selectedFormatType, value); }
    }

    #endregion
  }
}

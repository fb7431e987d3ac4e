namespace TelnoVik.KZ.COM.CommonLogger.Enums
{
  using System;

  /// <summary>
  /// Flags: events can be combined, so every new value must be a distinct power of two.
  /// </summary>
  [Flags]
  public enum LoggingEvents
  {
    /// <summary>
    /// Zero means no events are selected.
    /// </summary>
    NoSet = 0,

    UserLogIn = 1,

    UserLogoff = 2,

    /// <summary>
    /// Чтение карточки
    /// </summary>
    ReadLs = 4,

    /// <summary>
    /// Запись карточки
    /// </summary>
    WriteLs = 8,

    /// <summary>
    /// Добавление - удаление сим. раб. времени в табели
    /// </summary>
    TabelSimsChanged = 16,

    /// <summary>
    /// Изменение рабочего времеми сотрудника в табели 
    /// </summary>
    TabelHoursChanged = 32,

    /// <summary>
    /// Изменение данных о Кч в карточке
    /// </summary>
    KchChanged = 64,

    /// <summary>
    /// Изменение суммы в начислении - удержании в карточке
    /// </summary>
    SummChanged = 128,

    /// <summary>
    /// Изменение РВ в карточке
    /// </summary>
    RvChanged = 256,

    /// <summary>
    /// Изменение Н.У. в карточке
    /// </summary>
    NuChanged = 512,

    /// <summary>
    /// Удаление карточки
    /// </summary>
    LsDeleted = 1024,

    /// <summary>
    /// Создание карточки
    /// </summary>
    LsCreated = 2048,

    /// <summary>
    /// Пользовательское событие
    /// </summary>
    UserEvent = 4096
  }
}

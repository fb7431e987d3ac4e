namespace TelnoVik.KZ.COM.ChecksRegistry.Interfaces
{
  /// <summary>
  /// Person fields for the checks registry. Only the parts of the name are read-only here.
  /// </summary>
  public interface IChecksRegistryPersonData
  {
    /// <summary>
    /// ФИО
    /// </summary>
    string Fio { get; set; }

    /// <summary>
    /// Лицевой счет
    /// </summary>
    string Account { get; set; }

    /// <summary>
    /// Табельный номер
    /// </summary>
    string Tn { get; set; }

    /// <summary>
    /// Должность
    /// </summary>
    string Position { get; set; }

    /// <summary>
    /// Оклад
    /// </summary>
    double Salary { get; set; }

    /// <summary>
    /// Подразделение
    /// </summary>
    string Department { get; set; }

    /// <summary>
    /// Фамилия
    /// </summary>
    string LastName { get; }

    /// <summary>
    /// Имя
    /// </summary>
    string FirstName { get; }

    /// <summary>
    /// Отчество
    /// </summary>
    string SecondName { get; }
  }
}

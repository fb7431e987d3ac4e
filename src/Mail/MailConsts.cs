namespace TelnoVik.KZ.COM.Mail
{
  using KZ.Core;

  /// <summary>
  /// These fields are not readonly and are not set here.
  /// </summary>
  internal static class MailConsts
  {
    public static string ConfigSectionName;

    public static string DeliveryNotificationOptionName;

    public static string SendMailTimeoutOptionName;

    public static string CodePageOptionName;

    public static CfgFile[] CfgFiles; // Глобальные константы
  }
}

namespace TelnoVik.KZ.COM.Mail
{
  using KZ.Core;

  /// <summary>
  /// Where the mail options are kept in the host's config files: section Mail, options DeliveryNotification and
  /// SendMailTimeout (the names of the add-in's settings).
  /// </summary>
  internal static class MailConsts
  {
    public static string ConfigSectionName = "Mail";

    public static string DeliveryNotificationOptionName = nameof(Properties.Settings.DeliveryNotification);

    public static string SendMailTimeoutOptionName = nameof(Properties.Settings.SendMailTimeout);

    public static string CodePageOptionName;

    public static CfgFile[] CfgFiles; // Глобальные константы
  }
}

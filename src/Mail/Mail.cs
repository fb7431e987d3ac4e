/*
 * Sends a System.Net.Mail message through an SMTP client built from saved panel settings, and can
 * first let the user edit those settings in a dialog. The constructor reads the settings once,
 * after the optional dialog, and Send uses that snapshot for every message. Send adds delivery
 * notification and timeout options from the config, forces koi8-r for subject and body, and
 * returns false after logging when the client can't be created or sending throws an exception.
 */
using System;
using System.Net.Mail;
using System.Text;
using NLog;
using TelnoVik.KZ.Core;
using TelnoVik.KZ.Common;
using System.Windows;

using TelnoVik.KZ.Common.FP2;

namespace TelnoVik.KZ.COM.Mail
{
    internal class Mail
    {
        public IOptions Options { get; }
        public MailPanel SmtpInfo { get; }
        private static readonly NLog.Logger Logger = NLog.LogManager.GetCurrentClassLogger();

        public Mail(IOptions options) : this(options, false)
        {
        }

        private readonly string CodePage = "koi8-r";
        public Mail(IOptions options, bool showPanel)
        {
            Options = options;
            if (showPanel)
            {
                var mailRequest = new MailPanelRequest();
                mailRequest.ShowDialog();

                Logger.Debug(mailRequest.DialogResult == System.Windows.Forms.DialogResult.Cancel
                    ? "Пользователь отказался от изменений параметров SMTP"
                    : "Пользователь сохранил введенные значения");
            }
            // Read after the dialog closes, so values saved there are picked up whether the user
            // saved or cancelled.
            SmtpInfo = MailPanel.DeSerialize();
        }

        public bool Send(MailMessage mailMessage)
        {
            Logger.Debug(string.Format("Пытаемся отправить письмо From: {0} To: {1}",
                mailMessage.From,
                mailMessage.To));

            // A new client is made for each message and disposed when Send returns.
            using (ISmtpClient smtp = MySmtpClient.CreateSmtpClient(SmtpInfo))
            {
                if (smtp == null)
                {
                    Logger.Warn("Отправка письма невозможна - smtp={0}:{1}", SmtpInfo.SmtpServer, SmtpInfo.SmtpPort);
                    return false;
                }

                var deliveryOptionValue = Options.GetFromCfg(MailConsts.ConfigSectionName, MailConsts.DeliveryNotificationOptionName, "", MailConsts.CfgFiles);
                // Substring checks, so a value containing both words sets both flags; |= keeps any
                // flags the caller already set on the message.
                if (deliveryOptionValue.Contains("OnSuccess")) mailMessage.DeliveryNotificationOptions |= DeliveryNotificationOptions.OnSuccess;
                if (deliveryOptionValue.Contains("OnFailure")) mailMessage.DeliveryNotificationOptions |= DeliveryNotificationOptions.OnFailure;

                // Only a positive result changes the timeout; empty or zero leaves the client's
                // own timeout.
                var timeOut = Options.GetFromCfg(MailConsts.ConfigSectionName, MailConsts.SendMailTimeoutOptionName, "", MailConsts.CfgFiles).Atoi();
                if (timeOut > 0)
                    smtp.SetTimeout(timeOut);

                // Overwrites any encoding the caller set on the message.
                mailMessage.SubjectEncoding = Encoding.GetEncoding(CodePage);
                mailMessage.BodyEncoding = Encoding.GetEncoding(CodePage);

                try
                {
                    smtp.Send(mailMessage);
                    return true;
                }
                catch (SmtpException ex)
                {
                    // SmtpException is caught before the general case so its status code can be
                    // logged.
                    Logger.Error("Исключение при отправке письма. Письмо не было отправлено:" +
                                 $"\nSmtpStatusCode: {ex.StatusCode}" +
                                 "\n" + ExceptionHelpers.AllExceptionMessages(ex));
                    return false;
                }
                catch (Exception ex)
                {
                    Logger.Error("Исключение при отправке письма. Письмо не было отправлено:" +
                                 ExceptionHelpers.AllExceptionMessages(ex));
                    return false;
                }
            }
        }
    }
}

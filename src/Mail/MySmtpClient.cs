/*
 * SmtpClient subclass that exposes its connection settings through ISmtpClient and retries once
 * when a recipient mailbox is busy or unavailable. Its constructors chain down to one that sets
 * host, port, SSL, network delivery and the credentials built by MailPanel.GetCredentials.
 * CreateSmtpClient is the factory: it checks a MailPanel's host and port before building a client.
 */
namespace TelnoVik.KZ.COM.Mail
{
    using System;
    using System.Net;
    using System.Net.Mail;
    using System.Threading;

    using NLog;

    using TelnoVik.KZ.Core.Helpers;

    /// <summary>
    /// Обёртка для SmtpClient
    /// </summary>
    internal class MySmtpClient : SmtpClient, ISmtpClient
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        #region Параметры аутентифкации

        /// <summary>
        /// Display names shown by the settings form. Their order must stay None, login/password,
        /// NTLM, because the form maps combo indices to modes in that order and indexes this array
        /// with the mode's integer value.
        /// </summary>
        public static readonly string[] NameSmtpAuthenticationMode = new[] {"Не требуется", "Логин/Пароль", "NTLM"};

        #endregion

        #region ++ Конструкторы

        public MySmtpClient(MailPanel data)
            : this(data.SmtpServer, data.SmtpPort, data.EnableSsl, data.SmtpAuthentication, data.SmtpUserName, data.SmtpPassword)
        {
        }

        public MySmtpClient(string smtpServer, int smtpPort)
            : this(smtpServer, smtpPort, false)
        {
        }

        public MySmtpClient(string smtpServer, int smtpPort, bool enableSsl)
            : this(smtpServer, smtpPort, enableSsl, MailPanel.SmtpAuthenticationMode.None, string.Empty, string.Empty)
        {
        }

        public MySmtpClient(
            string smtpServer, int smtpPort, bool enableSsl, MailPanel.SmtpAuthenticationMode smtpAuthenticationMode, string login, string password)
        {
            Host = smtpServer;
            Port = smtpPort;
            EnableSsl = enableSsl;
            DeliveryMethod = SmtpDeliveryMethod.Network;
            // Default Windows credentials are turned off, so only the credentials from
            // GetCredentials are sent.
            UseDefaultCredentials = false;
            Credentials = MailPanel.GetCredentials(smtpAuthenticationMode, login, password);
        }

        #endregion

        #region ++ Методы

        /// <summary>
        /// Отправка e-mail.
        /// Be careful with inner exception.
        /// </summary>
        /// <param name="message"></param>
        public new void Send(MailMessage message)
        {
            // Declared with new, so this retry applies only when the call is made on a
            // MySmtpClient-typed reference. Calls through a SmtpClient reference reach the base
            // Send directly.
            try
            {
                base.Send(message);
            }
            catch (SmtpFailedRecipientsException smtpEx)
            {
                // Walks the failed recipients. The first busy or unavailable one triggers a single
                // resend of the whole message after 5 seconds, and any error from that resend
                // propagates. If no recipient qualifies, each one is logged and the original
                // exception is rethrown.
                for (var i = 0; i < smtpEx.InnerExceptions.Length; i++)
                {
                    var status = smtpEx.InnerExceptions[i].StatusCode;
                    if (status == SmtpStatusCode.MailboxBusy || status == SmtpStatusCode.MailboxUnavailable)
                    {
                        Logger.Warn("Не удалось отправить письмо. Повторная отправка через 5 сек...");
                        Thread.Sleep(5000);
                        base.Send(message);
                        return;
                    }
                    else
                    {
                        Logger.Warn("Не удалось отправить письмо для {0}", smtpEx.InnerExceptions[i].FailedRecipient);
                    }
                }

                throw;
            }
            catch (SmtpException ex)
            {
                // Other SMTP errors are logged with all nested messages and rethrown unchanged.
                Logger.Error(ex, ex.AllMessages());
                throw;
            }
        }

        public void SetTimeout(int milliseconds)
        {
            Timeout = milliseconds;
        }

        public static ISmtpClient CreateSmtpClient(MailPanel smtpInfo)
        {
            // A missing host or a port of 0 returns null instead of a client, so callers must
            // check the result.
            if (string.IsNullOrEmpty(smtpInfo.SmtpServer) || smtpInfo.SmtpPort == 0)
            {
                Logger.Warn(@"Неверные параметры для smtp: host=""{0}"" port=""{1}""", smtpInfo.SmtpServer, smtpInfo.SmtpPort);
                return null;
            }

            // The initializer runs after the constructor, so the trimmed host and
            // smtpInfo.Credentials replace the values the constructor set.
            return new MySmtpClient(smtpInfo)
            {
                Host = smtpInfo.SmtpServer.Trim(),
                Port = smtpInfo.SmtpPort,
                EnableSsl = smtpInfo.EnableSsl,
                Credentials = smtpInfo.Credentials
            };
        }

        #endregion

        #region ISmtpClient

        /// <summary>
        /// The explicit ISmtpClient members forward to the inherited SmtpClient properties, so both
        /// views read and write the same state.
        /// </summary>
        string ISmtpClient.Host {
            get { return Host; }
            set { Host = value; }
        }

        int ISmtpClient.Port {
            get { return Port; }
            set { Port = value; }
        }

        ICredentialsByHost ISmtpClient.Credentials {
            get { return Credentials; }
            set { Credentials = value; }
        }

        bool ISmtpClient.EnableSsl {
            get { return EnableSsl; }
            set { EnableSsl = value; }
        }
        #endregion ISmtpClient
    }
}

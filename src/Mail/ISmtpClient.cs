/*
 * Disposable SMTP client contract: host, port, credentials and SSL settings, sending a
 * MailMessage, and a millisecond timeout.
 */
namespace TelnoVik.KZ.COM.Mail
{
  using System;
  using System.Net;

  internal interface ISmtpClient : IDisposable
  {
    string Host { get; set; }

    int Port { get; set; }

    ICredentialsByHost Credentials { get; set; }

    bool EnableSsl { get; set; }

    void Send(MailMessage message);

    void SetTimeout(int milliseconds);
  }
}

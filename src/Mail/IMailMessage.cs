/*
 * Mail message fields as an interface: sender, recipients, subject, body and HTML flag.
 */
namespace TelnoVik.KZ.COM.Mail
{
  using System.Net.Mail;

  internal interface IMailMessage
  {
    MailAddress From { get; set; }

    MailAddressCollection To { get; }

    string Subject { get; set; }

    string Body { get; set; }

    bool IsBodyHtml { get; set; }
  }
}

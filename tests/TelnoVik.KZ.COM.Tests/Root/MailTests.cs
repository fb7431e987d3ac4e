/*
 * Runs DialogsImpl's mail methods, MailPanel's settings file and Mail.Mail against the local
 * SmtpServer, then checks what it received. Each test opens a MailSetup, which makes a fresh
 * TestKzHome, starts the server in its own temporary folder and makes the home the current folder,
 * optionally saving SMTP settings that point at the server. The tests then send mail, read the
 * server's Messages() as maps of fields such as mail-from, rcpt-to, subject, body and attachment,
 * and compare them. Dispose undoes the setup in reverse order.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Mail;
using System.Security.Cryptography;
using System.Windows.Forms;
using TelnoVik.KZ.COM.Mail;
using TelnoVik.KZ.Core;
using Xunit;

namespace TelnoVik.KZ.COM.Tests.Root
{
    /// <summary>
    /// The mail of DialogsImpl against a real SMTP server on this machine. The SMTP settings live in the file _infoSmtp
    /// of the current folder, which is the test's KZ_HOME here.
    /// </summary>
    public class MailTests
    {
        /// <summary>
        /// Initializers run before the constructor body, so _folder records the previous current
        /// folder, and Home and Server already exist when the constructor reads Home.Root and
        /// Server.Port.
        /// </summary>
        private sealed class MailSetup : IDisposable
        {
            private readonly string _folder = Directory.GetCurrentDirectory();

            public MailSetup(bool saveSettings = true)
            {
                Directory.SetCurrentDirectory(Home.Root);
                // Tests that build the settings themselves, through the dialog or a hand-written
                // file, pass false.
                if (saveSettings)
                    new MailPanel("kz@example.ru", "127.0.0.1", Server.Port).Serialize();
            }

            public TestKzHome Home { get; } = new TestKzHome();
            public SmtpServer Server { get; } = new SmtpServer(Path.Combine(Path.GetTempPath(), "mail_" + Guid.NewGuid().ToString("N")));

            public void Dispose()
            {
                // The previous folder is restored before Home is deleted, because Windows will not
                // delete the process's current directory and Home.Dispose ignores the IOException
                // that would follow.
                Directory.SetCurrentDirectory(_folder);
                Server.Dispose();
                Home.Dispose();
            }
        }

        private static DialogsImpl Dialogs() => (DialogsImpl)new KZFactory().CreateDialogs();

        /// <summary>
        /// The file's SHA-256 as lower-case hex, so an attachment can be compared with the sent
        /// file byte for byte.
        /// </summary>
        private static string Sha256(string file) =>
            string.Concat(SHA256.Create().ComputeHash(File.ReadAllBytes(file)).Select(b => b.ToString("x2")));

        [Fact]
        public void InitSmtpTestsAndSavesTheSettingsThatSendMailUses()
        {
            using (var mail = new MailSetup(saveSettings: false))
            {
                var dialogs = Dialogs();
                // The three steps fill the settings form and press the connection check, answer
                // the result window with OK, then save. The check itself sends the first message
                // the server records.
                using (new UiDriver(form =>
                {
                    form.Controls.Find("tbSmtpServer", true)[0].Text = "127.0.0.1";
                    form.Controls.Find("tbPort", true)[0].Text = mail.Server.Port.ToString();
                    form.Controls.Find("tbFrom", true)[0].Text = "kz@example.ru";
                    return DialogsTests.ClickButton(form, "Проверить подключение...");
                }, result => DialogsTests.ClickButton(result, "OK"), form => DialogsTests.ClickButton(form, "Сохранить")))
                {
                    dialogs.InitSmtp();
                }

                Assert.True(dialogs.SendMail("", "buh@example.ru", "Расчетный листок за январь", "Начислено 30 000,00 руб."));

                var messages = mail.Server.Messages();
                Assert.Equal(new[] { "kz@example.ru testmail@mail.example test smtp", "kz@example.ru buh@example.ru Расчетный листок за январь" },
                             messages.Select(m => $"{m["mail-from"]} {m["rcpt-to"]} {m["subject"]}"));
                Assert.Equal(("koi8-r", "text/plain", "koi8-r", "Начислено 30 000,00 руб."),
                             (messages[1]["subject-charset"], messages[1]["body-type"], messages[1]["body-charset"], messages[1]["body"]));
                Assert.Contains("<SmtpPort>" + mail.Server.Port + "</SmtpPort>", File.ReadAllText(mail.Home.PathOf("_infoSmtp")));
            }
        }

        [Fact]
        public void HtmlExcelAndAttachmentsArriveAsSentToEveryRecipient()
        {
            using (var mail = new MailSetup())
            {
                var excel = mail.Home.Write("Реестр.xlsx", "PK-книга");
                var text = mail.Home.Write("Опись.txt", "Опись документов");
                var dialogs = Dialogs();

                Assert.True(dialogs.SendMailHtml("", "buh@example.ru", "Ведомость", "<p>Итого: <b>30 000,00</b></p>"));
                Assert.True(dialogs.SendMailExcel("zp@example.ru", "buh@example.ru", "Реестр", "Реестр во вложении", excel));
                // The null sender also gets the saved From, and the "; "-separated recipients
                // arrive as two addresses. The null entry among the attachments is skipped,
                // leaving two attachments.
                Assert.True(dialogs.SendMailWithAttachments(null, "buh@example.ru; kadry@example.ru", "Документы", "Два файла", new[] { excel, null, text }));

                var messages = mail.Server.Messages();
                // Each attachment is matched by name, MIME type, length and hash, one line per
                // attachment.
                Assert.Equal(new[]
                {
                    "kz@example.ru|buh@example.ru|Ведомость|text/html|<p>Итого: <b>30 000,00</b></p>|",
                    "zp@example.ru|buh@example.ru|Реестр|text/plain|Реестр во вложении|" +
                    $"Реестр.xlsx application/vnd.openxmlformats-officedocument.spreadsheetml.sheet {new FileInfo(excel).Length} {Sha256(excel)}",
                    "kz@example.ru|buh@example.ru,kadry@example.ru|Документы|text/plain|Два файла|" +
                    $"Реестр.xlsx application/vnd.openxmlformats-officedocument.spreadsheetml.sheet {new FileInfo(excel).Length} {Sha256(excel)}\n" +
                    $"Опись.txt text/plain {new FileInfo(text).Length} {Sha256(text)}"
                }, messages.Select(m => string.Join("|", m["mail-from"], m["rcpt-to"], m["subject"], m["body-type"], m["body"],
                                                    m.TryGetValue("attachment", out var a) ? a : "")));
            }
        }

        [Fact]
        public void TheSmtpPasswordIsSavedEncryptedAndReadBack()
        {
            using (var mail = new MailSetup(saveSettings: false))
            {
                // A file saved before holds the password as it was typed.
                mail.Home.Write("_infoSmtp", "<?xml version=\"1.0\"?><MailPanel><From>kz@example.ru</From><SmtpServer>127.0.0.1</SmtpServer>" +
                                             "<SmtpPort>25</SmtpPort><SmtpAuthentication>Basic</SmtpAuthentication><SmtpUserName>kz</SmtpUserName>" +
                                             "<SmtpPassword>Пароль-1</SmtpPassword></MailPanel>");
                var panel = MailPanel.DeSerialize();
                Assert.Equal(("kz", "Пароль-1"), (panel.SmtpUserName, panel.SmtpPassword));

                // After saving again, the typed password must be absent from the file yet come
                // back on DeSerialize.
                panel.Serialize();

                Assert.DoesNotContain("Пароль-1", File.ReadAllText(mail.Home.PathOf("_infoSmtp")));
                Assert.Equal("Пароль-1", MailPanel.DeSerialize().SmtpPassword);
            }
        }

        /// <summary>
        /// The first case names a file that does not exist, which ends in an exception logged as
        /// Error. The second has no recipient and is refused with a Warn. In both cases
        /// SendMailExcel returns false and nothing reaches the server.
        /// </summary>
        [Theory]
        [InlineData("buh@example.ru", "нет.xlsx", "Error|TelnoVik.KZ.COM.DialogsImpl|Исключение при отправке письма")]
        [InlineData("", "Реестр.xlsx", "Warn|TelnoVik.KZ.COM.DialogsImpl|Не указан адрес получателя")]
        public void MailWithAMissingAttachmentOrNoRecipientIsNotSent(string to, string attachment, string logged)
        {
            using (var mail = new MailSetup())
            using (var log = new MemoryLog())
            {
                mail.Home.Write("Реестр.xlsx", "PK");

                Assert.False(Dialogs().SendMailExcel("", to, "Реестр", "Реестр во вложении", mail.Home.PathOf(attachment)));

                Assert.Empty(mail.Server.Messages());
                // Log lines begin with level, logger name and message, separated by "|".
                Assert.Contains(log.Lines, line => line.StartsWith(logged));
            }
        }

        [Fact]
        public void BusyMailboxesGetTheMessageOnceResentAndTheSendSucceeds()
        {
            using (var mail = new MailSetup())
            {
                // Only one message, listing both addresses, is expected, so repeating the send for
                // the busy mailboxes must not deliver a second copy.
                Assert.True(Dialogs().SendMail("", "busy1@example.ru;busy2@example.ru", "Повтор", "Текст"));

                Assert.Equal(new[] { "busy1@example.ru,busy2@example.ru" }, mail.Server.Messages().Select(m => m["rcpt-to"]));
            }
        }

        [Fact]
        public void DeliveryNotificationIsTakenFromTheMailSectionOfTheConfig()
        {
            using (var mail = new MailSetup())
            {
                mail.Home.Write("global.cfg", "[Mail]\nDeliveryNotification=OnFailure\nSendMailTimeout=30000\n");
                var message = new Mail.MailMessage("kz@example.ru", "buh@example.ru", "Тема", "Текст");

                Assert.True(new Mail.Mail(new KZApp(true).GetService<IOptions>()).Send(message));

                // Send writes the configured DeliveryNotification into the message object, so it
                // can be read back after sending.
                Assert.Equal(DeliveryNotificationOptions.OnFailure, message.DeliveryNotificationOptions);
            }
        }
    }
}

/*
 * Extends System.Net.Mail.MailMessage so the same object can be handled through IMailMessage,
 * whose explicit members forward to the base properties. The shorter constructors chain to the
 * five-argument one, with a fixed default subject, an empty body and an HTML body as defaults.
 * AddFileToMessageBody replaces the body with a text file's contents, logging read errors and
 * warning the user with a message box when the file is missing.
 */
using System;
using System.IO;
using System.Net.Mail;
using System.Text;
using System.Windows.Forms;
using NLog;

namespace TelnoVik.KZ.COM.Mail
{
    internal class MailMessage : System.Net.Mail.MailMessage, IMailMessage
    {
        private static NLog.Logger Logger = NLog.LogManager.GetCurrentClassLogger();
        MailAddress IMailMessage.From { get { return From; } set { From = value; } }
        /// <summary>
        /// Only a getter is needed, because callers add recipients to the returned collection.
        /// </summary>
        MailAddressCollection IMailMessage.To { get { return To; } }
        string IMailMessage.Subject { get { return Subject; } set { Subject = value; } }
        string IMailMessage.Body { get { return Body; } set { Body = value; } }
        bool IMailMessage.IsBodyHtml { get { return IsBodyHtml; } set { IsBodyHtml = value; } }

        public MailMessage(string from, string to)
            : this(from, to, "тема")
        {
        }

        public MailMessage(string from, string to, string subject)
            : this(from, to, subject, "")
        {
        }

        public MailMessage(string from, string to, string subject, string textBody)
            : this(from, to, subject, textBody, true)
        {
        }

        public MailMessage(string from, string to, string subject, string textBody, bool isBodyHtml)
        {
            From = new MailAddress(from);
            // The recipients are separated by ';', each trimmed of spaces.
            foreach (var address in to.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries)) To.Add(new MailAddress(address.Trim()));
            Subject = subject;
            Body = textBody;
            IsBodyHtml = isBodyHtml;
        }

        /// <summary>
        /// The file's text replaces the existing body rather than being appended, and encoding
        /// decides how its bytes are read.
        /// </summary>
        public void AddFileToMessageBody(string filename, Encoding encoding)
        {
            try
            {
                if (File.Exists(filename))
                {
                    using (var sr = new StreamReader(filename, encoding))
                    {
                        try
                        {
                            Body = sr.ReadToEnd();
                        }
                        catch (Exception ex)
                        {
                            Logger.Error(ex, "Не удалось добавить данные из файла {0} в тело письма", filename);
                        }
                        finally
                        {
                            sr.Close();
                        }
                    }
                }
                else
                {
                    string msg = string.Format("Файл ({0}) не найден", filename);
                    Logger.Warn(msg);
                    // Blocks until the user closes the box.
                    MessageBox.Show(msg);
                }
            }
            catch (Exception e)
            {
                Logger.Error(e, "Исключительная ситуация в  AddFileToMessageBody() {0}", filename);
            }
        }

        /// <summary>
        /// Falls back to windows-1251 decoding.
        /// </summary>
        public void AddFileToMessageBody(string filename)
        {
            AddFileToMessageBody(filename, Encoding.GetEncoding("windows-1251"));
        }
    }
}

/*
 * Holds the settings for sending mail over SMTP: sender address, server, port, SSL flag,
 * authentication mode, login and password. The settings are saved as XML to a file named _infoSmtp
 * in the process's current directory. DeSerialize reads that file and returns a default instance
 * when the file is missing or its content cannot be deserialized. Serialize writes the current
 * instance back and logs write errors instead of throwing them. The password reaches XML only
 * through SmtpPasswordProtected, which encrypts it with Windows DPAPI for the current user, and
 * Credentials turns the mode, login and password into a credential object.
 */
namespace TelnoVik.KZ.COM.Mail
{
    using System;
    using System.IO;
    using System.Net;
    using System.Security.Cryptography;
    using System.Text;
    using System.Xml.Serialization;

    using NLog;

    [Serializable]
    public class MailPanel
    {
        /// <summary>
        /// Shared by all instances; Serialize and DeSerialize record their failures here.
        /// </summary>
        protected static Logger Logger = LogManager.GetCurrentClassLogger();

        private string _smtpServer;

        private int _smtpPort;

        private bool _enableSsl;

        private SmtpAuthenticationMode _smtpAuthentication;

        private string _smtpUserName;

        private string _smtpPassword;

        private string _from;

        public enum SmtpAuthenticationMode
        {
            None = 0, 

            Basic = 1, 

            Ntlm = 2
        }

        /// <summary>
        /// XmlSerializer requires this constructor, so these defaults remain for any element absent
        /// from the file; user u1 on host PC1 gives sender u1@PC1, an empty server and port 25.
        /// </summary>
        public MailPanel()
            : this(Environment.UserName + "@" + Environment.MachineName, string.Empty, 25)
        {
        }

        public MailPanel(string from, string smtpServer, int smtpPort)
        {
            _from = from;
            _smtpServer = smtpServer;
            _smtpPort = smtpPort;
        }

        #region Входные параметры

        #region параметры SMTP сервера

        /// <summary>
        /// Rebuilt on every read; because the login and password getters return empty unless the
        /// mode is Basic, only Basic ever passes them on.
        /// </summary>
        public ICredentialsByHost Credentials => GetCredentials(SmtpAuthentication, SmtpUserName, SmtpPassword);

        public static ICredentialsByHost GetCredentials(SmtpAuthenticationMode smtpAuthenticationMode,
                                                        string smtpLogin,
                                                        string smtpPassword)
        {
            // Any value other than Basic or Ntlm, including None or an undefined cast integer,
            // yields null.
            switch (smtpAuthenticationMode)
            {
                case SmtpAuthenticationMode.Basic:
                    return new NetworkCredential(smtpLogin, smtpPassword);
                case SmtpAuthenticationMode.Ntlm:
                    return CredentialCache.DefaultNetworkCredentials;
                default:
                    return null;
            }
        }

        public string From
        {
            get
            {
                return _from;
            }
            set
            {
                _from = value;
            }
        }

        /// <summary>SMTP сервер</summary>
        public string SmtpServer
        {
            get
            {
                return _smtpServer;
            }
            set
            {
                _smtpServer = value;
            }
        }

        /// <summary>SMTP порт</summary>
        public int SmtpPort
        {
            get
            {
                return _smtpPort;
            }
            set
            {
                _smtpPort = value;
            }
        }

        /// <summary>SSL</summary>
        public bool EnableSsl
        {
            get
            {
                return _enableSsl;
            }
            set
            {
                _enableSsl = value;
            }
        }

        /// <summary>Аутентификация</summary>
        public SmtpAuthenticationMode SmtpAuthentication
        {
            get
            {
                return _smtpAuthentication;
            }
            set
            {
                _smtpAuthentication = value;
            }
        }

        /// <summary>Логин для smtp-аутентификации</summary>
        public string SmtpUserName
        {
            get
            {
                // A stored login is kept but hidden in other modes, so the saved XML and ToString
                // show it as empty.
                if (SmtpAuthentication != SmtpAuthenticationMode.Basic) return String.Empty;
                return _smtpUserName;
            }
            set
            {
                _smtpUserName = value;
            }
        }

        /// <summary>Пароль для smtp-аутентификации</summary>
        [XmlIgnore]
        public string SmtpPassword
        {
            get
            {
                // The same rule as the login; for non-Basic modes this also makes
                // SmtpPasswordProtected save an empty value.
                if (SmtpAuthentication != SmtpAuthenticationMode.Basic) return String.Empty;
                return _smtpPassword;
            }
            set
            {
                _smtpPassword = value;
            }
        }

        /// <summary>Пароль в файле настроек: зашифрован для текущего пользователя Windows (DPAPI); пароль из файла,
        /// сохранённого раньше открытым текстом, читается как есть</summary>
        [XmlElement("SmtpPassword")]
        public string SmtpPasswordProtected
        {
            get
            {
                var password = SmtpPassword;
                // Null or empty is returned unchanged, so an unset password is never encrypted.
                if (string.IsNullOrEmpty(password)) return password;
                // DPAPI output is binary, so it is Base64-encoded to fit in XML text; only the
                // same Windows user can decrypt it.
                return Convert.ToBase64String(ProtectedData.Protect(Encoding.UTF8.GetBytes(password), null, DataProtectionScope.CurrentUser));
            }
            set
            {
                try
                {
                    // Reverses the getter: Base64 decode, DPAPI unprotect, then UTF-8 decode. It
                    // writes the field directly, so the mode check does not apply here.
                    _smtpPassword = Encoding.UTF8.GetString(ProtectedData.Unprotect(Convert.FromBase64String(value), null, DataProtectionScope.CurrentUser));
                }
                catch (Exception ex) when (ex is FormatException || ex is CryptographicException)
                {
                    // Plaintext from an older file is kept as is. For example, "secret1" fails
                    // Base64 decoding, and "pass" decodes but fails DPAPI, so both are stored
                    // unchanged.
                    _smtpPassword = value;
                }
            }
        }

        #endregion

        #endregion

        /// <summary>
        /// Resolved on each access, so a later change of the current directory redirects reads and
        /// writes.
        /// </summary>
        private static string FileName => Directory.GetCurrentDirectory() + "\\_infoSmtp";

        #region Работа с файлом

        /// <summary>
        /// Сериализовать панель
        /// </summary>
        public void Serialize()
        {
            // This construction sits outside the try, so a failure here propagates to the caller.
            var serializer = new XmlSerializer(typeof(MailPanel));
            try
            {
                // FileMode.Create truncates an existing file before writing.
                using (var fs = new FileStream(FileName, FileMode.Create))
                {
                    // Public getters are read here, so the password is written once, encrypted,
                    // under the SmtpPassword element.
                    serializer.Serialize(fs, this);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Не удалось сериализовать объект");
            }
        }

        /// <summary>
        /// Десериализовать панель
        /// </summary>
        public static MailPanel DeSerialize()
        {
            MailPanel data = null;
            var serializer = new XmlSerializer(typeof(MailPanel));

            if (File.Exists(FileName))
            {
                // The file is opened outside the try, so an open failure propagates rather than
                // falling back.
                using (var fs = new FileStream(FileName, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    try
                    {
                        data = ((MailPanel)(serializer.Deserialize(fs)));
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(ex, "Не удалось десериализовать объект");
                    }
                }
            }

            // A missing file or a parse error leaves data null, which is replaced by a fresh
            // default instance.
            return data ?? new MailPanel();
        }
        #endregion

        public override string ToString()
        {
            // The password is masked, and the login shows empty unless the mode is Basic.
            return $"SmtpServer = {SmtpServer}, SmtpPort = {SmtpPort}, EnableSsl = {EnableSsl}, SmtpAuthentication = {SmtpAuthentication}, SmtpUserName = {SmtpUserName}, SmtpPassword = {"***"}, From = {From}";
        }
    }
}

/*
 * Dialog that edits the SMTP settings held in a MailPanel object, which is loaded when the form is
 * built and saved back when the user confirms. On load, the authentication list is filled and the
 * stored values are pushed into the controls. On save or test, the control values are copied back
 * into the same MailPanel. The test button first opens a raw TCP connection and reads the server
 * greeting. Only if that passes does it send a real test message through SmtpClient, then it shows
 * one message box with the outcome.
 */
namespace TelnoVik.KZ.COM.Mail
{
    using System;
    using System.ComponentModel;
    using System.IO;
    using System.Net.Mail;
    using System.Net.Sockets;
    using System.Windows.Forms;

    using CSharpFunctionalExtensions;

    using NLog;

    using TelnoVik.KZ.COM.Forms;
    using TelnoVik.KZ.COM.usefulModules;
    using TelnoVik.KZ.Core.Helpers;

    /// <summary>
    ///     Описывает форму для запроса данных у пользователя.
    /// </summary>
    internal class MailPanelRequest : KzDialogForms
    {
        /// <summary>Класс, хранящий параметры.</summary>
        private readonly MailPanel _mailPanel;

        protected static Logger Logger = LogManager.GetCurrentClassLogger();

        #region Windows Form Designer generated code

        private IContainer components;
        private TextBox tbSmtpServer;
        private TextBox tbPort;
        private Label label1;
        private Label label2;
        private ComboBox cbSmtpAuthentication;
        private Label label3;
        private TextBox tbLogin;
        private TextBox tbPassword;
        private Label lLogin;
        private Label lPassword;
        private CheckBox useSsl;
        private Button btSave;
        private Button btCancel;
        private TextBox tbFrom;
        private Label label4;
        private Button btTestConnection;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        ///     Required method for Designer support - do not modify
        ///     the contents of this method with the code editor.
        ///     Необходимый метод для поддержки конструктора - не изменяйте
        ///     содержимое этого метода с помощью редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            this.tbSmtpServer = new System.Windows.Forms.TextBox();
            this.tbPort = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.cbSmtpAuthentication = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.tbLogin = new System.Windows.Forms.TextBox();
            this.tbPassword = new System.Windows.Forms.TextBox();
            this.lLogin = new System.Windows.Forms.Label();
            this.lPassword = new System.Windows.Forms.Label();
            this.useSsl = new System.Windows.Forms.CheckBox();
            this.btSave = new System.Windows.Forms.Button();
            this.btCancel = new System.Windows.Forms.Button();
            this.tbFrom = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.btTestConnection = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // tbSmtpServer
            // 
            this.tbSmtpServer.Location = new System.Drawing.Point(21, 36);
            this.tbSmtpServer.Name = "tbSmtpServer";
            this.tbSmtpServer.Size = new System.Drawing.Size(163, 20);
            this.tbSmtpServer.TabIndex = 0;
            // 
            // tbPort
            // 
            this.tbPort.Location = new System.Drawing.Point(21, 89);
            this.tbPort.Name = "tbPort";
            this.tbPort.Size = new System.Drawing.Size(100, 20);
            this.tbPort.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(21, 19);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(71, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "SMTP Server";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(21, 73);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(32, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "Порт";
            // 
            // cbSmtpAuthentication
            // 
            this.cbSmtpAuthentication.FormattingEnabled = true;
            this.cbSmtpAuthentication.Location = new System.Drawing.Point(244, 36);
            this.cbSmtpAuthentication.Name = "cbSmtpAuthentication";
            this.cbSmtpAuthentication.Size = new System.Drawing.Size(121, 21);
            this.cbSmtpAuthentication.TabIndex = 5;
            this.cbSmtpAuthentication.SelectedIndexChanged += new System.EventHandler(this.cbSmtpAuthentication_SelectedIndexChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(241, 20);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(91, 13);
            this.label3.TabIndex = 5;
            this.label3.Text = "Аутентификация";
            // 
            // tbLogin
            // 
            this.tbLogin.Location = new System.Drawing.Point(244, 82);
            this.tbLogin.Name = "tbLogin";
            this.tbLogin.Size = new System.Drawing.Size(172, 20);
            this.tbLogin.TabIndex = 6;
            this.tbLogin.Visible = false;
            // 
            // tbPassword
            // 
            this.tbPassword.Location = new System.Drawing.Point(244, 123);
            this.tbPassword.Name = "tbPassword";
            this.tbPassword.PasswordChar = '*';
            this.tbPassword.Size = new System.Drawing.Size(172, 20);
            this.tbPassword.TabIndex = 7;
            this.tbPassword.Visible = false;
            // 
            // lLogin
            // 
            this.lLogin.AutoSize = true;
            this.lLogin.Location = new System.Drawing.Point(241, 66);
            this.lLogin.Name = "lLogin";
            this.lLogin.Size = new System.Drawing.Size(38, 13);
            this.lLogin.TabIndex = 8;
            this.lLogin.Text = "Логин";
            this.lLogin.Visible = false;
            // 
            // lPassword
            // 
            this.lPassword.AutoSize = true;
            this.lPassword.Location = new System.Drawing.Point(241, 105);
            this.lPassword.Name = "lPassword";
            this.lPassword.Size = new System.Drawing.Size(45, 13);
            this.lPassword.TabIndex = 9;
            this.lPassword.Text = "Пароль";
            this.lPassword.Visible = false;
            // 
            // useSsl
            // 
            this.useSsl.AutoSize = true;
            this.useSsl.Location = new System.Drawing.Point(21, 124);
            this.useSsl.Name = "useSsl";
            this.useSsl.Size = new System.Drawing.Size(122, 17);
            this.useSsl.TabIndex = 3;
            this.useSsl.Text = "Использовать SSL";
            this.useSsl.UseVisualStyleBackColor = true;
            // 
            // btSave
            // 
            this.btSave.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btSave.Location = new System.Drawing.Point(86, 224);
            this.btSave.Name = "btSave";
            this.btSave.Size = new System.Drawing.Size(98, 36);
            this.btSave.TabIndex = 9;
            this.btSave.Text = "Сохранить";
            this.btSave.UseVisualStyleBackColor = true;
            this.btSave.Click += new System.EventHandler(this.btSave_Click);
            // 
            // btCancel
            // 
            this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btCancel.Location = new System.Drawing.Point(244, 224);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(107, 39);
            this.btCancel.TabIndex = 10;
            this.btCancel.Text = "Отмена";
            this.btCancel.UseVisualStyleBackColor = true;
            this.btCancel.Click += new System.EventHandler(this.btCancel_Click);
            // 
            // tbFrom
            // 
            this.tbFrom.Location = new System.Drawing.Point(21, 175);
            this.tbFrom.Name = "tbFrom";
            this.tbFrom.Size = new System.Drawing.Size(163, 20);
            this.tbFrom.TabIndex = 4;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(18, 159);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(105, 13);
            this.label4.TabIndex = 14;
            this.label4.Text = "Адрес отправителя";
            // 
            // btTestConnection
            // 
            this.btTestConnection.Location = new System.Drawing.Point(244, 158);
            this.btTestConnection.Name = "btTestConnection";
            this.btTestConnection.Size = new System.Drawing.Size(128, 40);
            this.btTestConnection.TabIndex = 8;
            this.btTestConnection.Text = "Проверить подключение...";
            this.btTestConnection.UseVisualStyleBackColor = true;
            this.btTestConnection.Click += new System.EventHandler(this.btTestConnection_Click);
            // 
            // MailPanelRequest
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.btCancel;
            this.ClientSize = new System.Drawing.Size(445, 279);
            this.Controls.Add(this.btTestConnection);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.tbFrom);
            this.Controls.Add(this.btCancel);
            this.Controls.Add(this.btSave);
            this.Controls.Add(this.useSsl);
            this.Controls.Add(this.lPassword);
            this.Controls.Add(this.lLogin);
            this.Controls.Add(this.tbPassword);
            this.Controls.Add(this.tbLogin);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.cbSmtpAuthentication);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.tbPort);
            this.Controls.Add(this.tbSmtpServer);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Name = "MailPanelRequest";
            this.Text = "Укажите параметры сервера";
            this.Load += new System.EventHandler(this.MailPanelRequest_Load);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.MailPanelRequest_KeyPress);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        #region конструкторы

        /// <summary>Конструктор.</summary>
        public MailPanelRequest()
        {
            InitializeComponent();
            // Settings are read before the form is shown, so FillPanel in the Load handler has
            // values to display.
            _mailPanel = MailPanel.DeSerialize();
        }

        #endregion

        #region параметры

        /// <summary>SMTP сервер</summary>
        public string SmtpServer {
            get { return tbSmtpServer.Text; }
            set { tbSmtpServer.Text = value; }
        }

        /// <summary>SMTP порт</summary>
        public int SmtpPort
        {
            get { return KString.ToInt(tbPort.Text); }
            set { tbPort.Text = value.ToString(); }
        }

        /// <summary>Аутентификация</summary>
        public MailPanel.SmtpAuthenticationMode SmtpAuthentication
        {
            get
            {
                // Combo indices 0, 1 and 2 map to None, Basic and Ntlm. With no selection (-1) or
                // any other index, the mode falls back to None.
                switch (cbSmtpAuthentication.SelectedIndex)
                {
                    case 0:
                        return MailPanel.SmtpAuthenticationMode.None;
                    case 1:
                        return MailPanel.SmtpAuthenticationMode.Basic;
                    case 2:
                        return MailPanel.SmtpAuthenticationMode.Ntlm;
                    default:
                        return MailPanel.SmtpAuthenticationMode.None;
                }
            }
            set
            {
                // The enum value is used as an index into the name list, and values beyond the
                // list leave the combo unchanged. Setting Text selects the matching entry only if
                // the items were already added, which is why the Load handler fills the list
                // before FillPanel.
                if (((int)value) < MySmtpClient.NameSmtpAuthenticationMode.Length)
                {
                    cbSmtpAuthentication.Text = MySmtpClient.NameSmtpAuthenticationMode[(int)value];
                }
            }
        }

        /// <summary>Логин для smtp-аутентификации</summary>
        public string SmtpUserName {
            get { return tbLogin.Text; }
            set { tbLogin.Text = value; }
        }

        /// <summary>Пароль для smtp-аутентификации</summary>
        public string SmtpPassword {
            get { return tbPassword.Text; }
            set { tbPassword.Text = value; }
        }

        /// <summary>SSL</summary>
        public bool EnableSsl {
            get { return useSsl.Checked; }
            set { useSsl.Checked = value; }
        }

        /// <summary>От кого</summary>
        public string From {
            get { return tbFrom.Text; }
            set { tbFrom.Text = value; }
        }

        #endregion

        #region работа с панелью

        private void FillPanel()
        {
            SmtpServer = _mailPanel.SmtpServer;
            SmtpPort = _mailPanel.SmtpPort;
            EnableSsl = _mailPanel.EnableSsl;
            SmtpAuthentication = _mailPanel.SmtpAuthentication;
            SmtpUserName = _mailPanel.SmtpUserName;
            SmtpPassword = _mailPanel.SmtpPassword;
            From = _mailPanel.From;
        }

        private void GetDataFromPanel()
        {
            // Strings are trimmed before storing, so a server typed as ' host ' is saved as
            // 'host'. The port is stored as SmtpPort converted it.
            _mailPanel.SmtpServer = SmtpServer.Trim();
            _mailPanel.SmtpPort = SmtpPort;
            _mailPanel.EnableSsl = EnableSsl;
            _mailPanel.SmtpAuthentication = SmtpAuthentication;
            _mailPanel.SmtpUserName = SmtpUserName.Trim();
            _mailPanel.SmtpPassword = SmtpPassword.Trim();
            _mailPanel.From = From.Trim();
        }

        #endregion

        #region обработчики событий от контролов панели

        /// <summary>Событие запуска формы</summary>
        private void MailPanelRequest_Load(object sender, EventArgs e)
        {
            try
            {
                // Items are added in array order, so their positions match the indices the
                // SmtpAuthentication getter expects.
                foreach (var item in MySmtpClient.NameSmtpAuthenticationMode)
                {
                    cbSmtpAuthentication.Items.Add(item);
                }
                FillPanel();
                // Called directly so the login and password fields are shown or hidden to match
                // the loaded mode, even if no selection change event ran.
                cbSmtpAuthentication_SelectedIndexChanged(cbSmtpAuthentication, new EventArgs());
            }
            catch (Exception ex)
            {
                // Any failure while loading is only logged, which leaves the form open with
                // whatever was filled so far.
                Logger.Error(ex, "Исключение при загрузке панели MailPanelRequest");
            }
        }

        /// <summary>Событие - изменили режим аутентификации</summary>
        private void cbSmtpAuthentication_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only index 1 (login/password) shows the credential fields; None and NTLM hide them.
            // The hidden values are still copied by GetDataFromPanel.
            if (((ComboBox)sender).SelectedIndex == 1)
            {
                tbPassword.Visible = true;
                tbLogin.Visible = true;
                lLogin.Visible = true;
                lPassword.Visible = true;
            }
            else
            {
                tbPassword.Visible = false;
                tbLogin.Visible = false;
                lLogin.Visible = false;
                lPassword.Visible = false;
            }
        }

        /// <summary>Событие - Ок</summary>
        private void btSave_Click(object sender, EventArgs e)
        {
            try
            {
                // Settings are persisted through MailPanel.Serialize only on this path; Cancel and
                // the connection test never save them.
                DialogResult = DialogResult.OK;
                GetDataFromPanel();
                _mailPanel.Serialize();
                Close();
            }
            catch (Exception ex)
            {
                // Errors from copying or saving are logged without telling the user.
                Logger.Error(ex, "Исключение при закрытии панели MailPanelRequest");
            }
        }

        /// <summary>Событие - Отмена</summary>
        private void btCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>Событие - нажата клавиша</summary>
        private void MailPanelRequest_KeyPress(object sender, KeyPressEventArgs e)
        {
            // When the form receives a lowercase 'y' key press, it runs the save handler; other
            // keys do nothing here.
            if (e.KeyChar == 'y')
            {
                btSave_Click(new object(), new EventArgs());
            }
        }

        #endregion

        private void btTestConnection_Click(object sender, EventArgs e)
        {
            // Copies the current control values into the shared MailPanel first, so the test uses
            // unsaved edits. Those edits are not persisted unless Save is pressed afterwards.
            GetDataFromPanel();
            // The send test runs only if the TCP check succeeded. Each stage wraps its own error
            // text, and ShowTestResult reports the first failure or the success.
            ShowTestResult(TryPingSmtp()
                .DecorateFailureString(str => $"Cоединение smtp сервером не установлено:\n{str}")
                .OnSuccess(
                    () =>
                        TrySendTestMessage()
                            .DecorateFailureString(DoUnderstandAbleMessageOnFailSend))
            );
        }

        private string DoUnderstandAbleMessageOnFailSend(string str)
        {
            var additional = "";
            // Adds a login/password hint when the error text mentions AUTH. For example, 'Must
            // send AUTH command first' yields the header line, the hint, a blank line and then the
            // raw text. Any other text yields the header, a blank line and the raw text.
            if (str.Contains("send AUTH command first"))
                additional = "Не удалось выполнить аутентификацию. Проверьте логин/пароль";
            return "Ошибка при отправке письма:" + (string.IsNullOrWhiteSpace(additional) ? "" : "\n" + additional) + "\n\n" + str;
        }

        private static void ShowTestResult(Result result)
        {
            if (result.IsFailure)
            {
                MessageBox.Show(result.Error, "", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            MessageBox.Show(@"Соединение с smtp сервером успешно установлено");
        }

        private Result TrySendTestMessage()
        {
            try
            {
                // The client is built directly from the MailPanel fields and its Credentials, and
                // is disposed right after the single send.
                using (var client = new SmtpClient(_mailPanel.SmtpServer, _mailPanel.SmtpPort))
                {
                    client.EnableSsl = _mailPanel.EnableSsl;
                    client.Credentials = _mailPanel.Credentials;
                    client.Send(_mailPanel.From, "testmail@mail.example", "test smtp", "test");
                }

                return Result.Ok();
            }
            catch (SmtpException smtpException)
            {
                // For SMTP errors only the status code is logged; the user sees the exception
                // message.
                Logger.Error($"SmtpStatusCode: {smtpException.StatusCode}");
                return Result.Fail(smtpException.Message);
            }
            catch (Exception ex)
            {
                Logger.Error(ex.AllMessages());
                return Result.Fail(ex.Message);
            }
        }

        private Result TryPingSmtp()
        {
            Logger.Debug("Проверяем соединение с smtp сервером...");
            try
            {
                using (var client = new TcpClient())
                {
                    // Connects synchronously before the timeout is set, so the receive timeout
                    // governs only the greeting read below.
                    client.Connect(_mailPanel.SmtpServer, _mailPanel.SmtpPort);
                    using (var smtpDefaults = new SmtpClient())
                        client.ReceiveTimeout = smtpDefaults.Timeout;
                    using (var stream = client.GetStream())
                    using (var reader = new StreamReader(stream))
                    using (var writer = new StreamWriter(stream) { AutoFlush = true })
                    {
                        var serverReply = reader.ReadLine();
                        // A null line means the server closed the connection before sending
                        // anything.
                        if (serverReply == null)
                            return Result.Fail("Smtp сервер не отвечает");
                        // SMTP servers open with a 220 reply when ready to accept mail. Any other
                        // reply, such as 554, is shown to the user as it is.
                        if(!serverReply.StartsWith("220"))
                            return Result.Fail("Ответ сервера: " + serverReply);
                        return Result.Ok();
                    }
                }
            }
            catch (Exception ex)
            {
                // Connection errors such as an unknown host or a refused port end up here and
                // become a failed result carrying the exception message.
                Logger.Error(ex.AllMessages());
                return Result.Fail(ex.Message);
            }
        }
    }
}

namespace TelnoVik.KZ.COM.Bank
{
    partial class PanelRequestForSberbank
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if(disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.cboxVidCart = new System.Windows.Forms.ComboBox();
            this.labelVidCart = new System.Windows.Forms.Label();
            this.cboxCategoryOfPopulation = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.cBoxSignSalaryCard = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.tBoxRateForCurrentYear = new System.Windows.Forms.TextBox();
            this.tBoxRateForNextYear = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.buttonSave = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // cboxVidCart
            // 
            this.cboxVidCart.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboxVidCart.FormattingEnabled = true;
            this.cboxVidCart.Location = new System.Drawing.Point(22, 34);
            this.cboxVidCart.Name = "cboxVidCart";
            this.cboxVidCart.Size = new System.Drawing.Size(349, 21);
            this.cboxVidCart.TabIndex = 0;
            // 
            // labelVidCart
            // 
            this.labelVidCart.AutoSize = true;
            this.labelVidCart.Location = new System.Drawing.Point(19, 18);
            this.labelVidCart.Name = "labelVidCart";
            this.labelVidCart.Size = new System.Drawing.Size(60, 13);
            this.labelVidCart.TabIndex = 1;
            this.labelVidCart.Text = "Вид карты";
            // 
            // cboxCategoryOfPopulation
            // 
            this.cboxCategoryOfPopulation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboxCategoryOfPopulation.FormattingEnabled = true;
            this.cboxCategoryOfPopulation.Location = new System.Drawing.Point(22, 89);
            this.cboxCategoryOfPopulation.Name = "cboxCategoryOfPopulation";
            this.cboxCategoryOfPopulation.Size = new System.Drawing.Size(349, 21);
            this.cboxCategoryOfPopulation.TabIndex = 2;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(19, 73);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(117, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "Категория населения";
            // 
            // cBoxSignSalaryCard
            // 
            this.cBoxSignSalaryCard.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cBoxSignSalaryCard.FormattingEnabled = true;
            this.cBoxSignSalaryCard.Location = new System.Drawing.Point(22, 145);
            this.cBoxSignSalaryCard.Name = "cBoxSignSalaryCard";
            this.cBoxSignSalaryCard.Size = new System.Drawing.Size(349, 21);
            this.cBoxSignSalaryCard.TabIndex = 4;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(19, 129);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(147, 13);
            this.label2.TabIndex = 5;
            this.label2.Text = "Признак зарплатной карты";
            // 
            // tBoxRateForCurrentYear
            // 
            this.tBoxRateForCurrentYear.Location = new System.Drawing.Point(419, 34);
            this.tBoxRateForCurrentYear.Name = "tBoxRateForCurrentYear";
            this.tBoxRateForCurrentYear.Size = new System.Drawing.Size(100, 20);
            this.tBoxRateForCurrentYear.TabIndex = 6;
            this.tBoxRateForCurrentYear.TextChanged += new System.EventHandler(this.tBoxRateForCurrentYear_TextChanged);
            this.tBoxRateForCurrentYear.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tBoxRateForCurrentYear_KeyPress);
            this.tBoxRateForCurrentYear.Enter += new System.EventHandler(this.tBoxRateForCurrentYear_Enter);
            // 
            // tBoxRateForNextYear
            // 
            this.tBoxRateForNextYear.Location = new System.Drawing.Point(419, 89);
            this.tBoxRateForNextYear.Name = "tBoxRateForNextYear";
            this.tBoxRateForNextYear.Size = new System.Drawing.Size(100, 20);
            this.tBoxRateForNextYear.TabIndex = 7;
            this.tBoxRateForNextYear.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tBoxRateForNextYear_KeyPress);
            this.tBoxRateForNextYear.Enter += new System.EventHandler(this.tBoxRateForNextYear_Enter);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(416, 18);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(121, 13);
            this.label3.TabIndex = 8;
            this.label3.Text = "Тариф на текущий год";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(416, 72);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(136, 13);
            this.label4.TabIndex = 9;
            this.label4.Text = "Тариф на следующий год";
            // 
            // buttonSave
            // 
            this.buttonSave.Location = new System.Drawing.Point(270, 217);
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Size = new System.Drawing.Size(101, 35);
            this.buttonSave.TabIndex = 10;
            this.buttonSave.Text = "Сохранить";
            this.buttonSave.UseVisualStyleBackColor = true;
            this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(419, 220);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(94, 32);
            this.buttonCancel.TabIndex = 11;
            this.buttonCancel.Text = "Отмена";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // PanelRequestForSberbank
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(569, 264);
            this.ControlBox = false;
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonSave);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.tBoxRateForNextYear);
            this.Controls.Add(this.tBoxRateForCurrentYear);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.cBoxSignSalaryCard);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cboxCategoryOfPopulation);
            this.Controls.Add(this.labelVidCart);
            this.Controls.Add(this.cboxVidCart);
            this.Name = "PanelRequestForSberbank";
            this.ShowInTaskbar = false;
            this.Text = "Введите параметры списка";
            this.Load += new System.EventHandler(this.PanelRequestForSberbank_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.ComboBox cboxVidCart;
        private System.Windows.Forms.Label labelVidCart;
        private System.Windows.Forms.ComboBox cboxCategoryOfPopulation;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cBoxSignSalaryCard;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox tBoxRateForCurrentYear;
        private System.Windows.Forms.TextBox tBoxRateForNextYear;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button buttonSave;
        private System.Windows.Forms.Button buttonCancel;
    }
}

using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace TelnoVik.KZ.COM.usefulModules
{
	partial class TableKeyValueCollections
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		private System.Windows.Forms.SplitContainer splitContainer1;
		private System.Windows.Forms.SplitContainer splitContainer2;
		private DataGridView dataGridViewCollections;
		private DataGridView dataGridViewDetails;
		private BindingSource bindingSource1;
		private BindingSource bindingSource2;
		private DataGridViewTextBoxColumn KeyOfCollection;
		private DataGridViewTextBoxColumn Key;
		private DataGridViewTextBoxColumn Value;
		private TextBox textBox1;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.dataGridViewCollections = new System.Windows.Forms.DataGridView();
            this.KeyOfCollection = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.bindingSource1 = new System.Windows.Forms.BindingSource(this.components);
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.dataGridViewDetails = new System.Windows.Forms.DataGridView();
            this.Key = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Value = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.bindingSource2 = new System.Windows.Forms.BindingSource(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewCollections)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewDetails)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource2)).BeginInit();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.splitContainer2);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.dataGridViewDetails);
            this.splitContainer1.Size = new System.Drawing.Size(898, 505);
            this.splitContainer1.SplitterDistance = 252;
            this.splitContainer1.TabIndex = 2;
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.Location = new System.Drawing.Point(0, 0);
            this.splitContainer2.Name = "splitContainer2";
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.dataGridViewCollections);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this.textBox1);
            this.splitContainer2.Size = new System.Drawing.Size(898, 252);
            this.splitContainer2.SplitterDistance = 299;
            this.splitContainer2.TabIndex = 3;
            // 
            // dataGridViewCollections
            // 
            this.dataGridViewCollections.AutoGenerateColumns = false;
            this.dataGridViewCollections.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewCollections.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.KeyOfCollection});
            this.dataGridViewCollections.DataSource = this.bindingSource1;
            this.dataGridViewCollections.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewCollections.Location = new System.Drawing.Point(0, 0);
            this.dataGridViewCollections.Name = "dataGridViewCollections";
            this.dataGridViewCollections.Size = new System.Drawing.Size(299, 252);
            this.dataGridViewCollections.TabIndex = 3;
            this.dataGridViewCollections.SelectionChanged += new System.EventHandler(this.dataGridViewCollections_SelectionChanged);
            this.dataGridViewCollections.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dataGridViewCollections_KeyDown);
            // 
            // KeyOfCollection
            // 
            this.KeyOfCollection.DataPropertyName = "KeyOfCollection";
            this.KeyOfCollection.HeaderText = "KeyOfCollection";
            this.KeyOfCollection.Name = "KeyOfCollection";
            this.KeyOfCollection.Width = 200;
            // 
            // textBox1
            // 
            this.textBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBox1.Location = new System.Drawing.Point(0, 0);
            this.textBox1.Multiline = true;
            this.textBox1.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(595, 252);
            this.textBox1.TabIndex = 0;
            // 
            // dataGridViewDetails
            // 
            this.dataGridViewDetails.AllowUserToOrderColumns = true;
            this.dataGridViewDetails.AutoGenerateColumns = false;
            this.dataGridViewDetails.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewDetails.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Key,
            this.Value});
            this.dataGridViewDetails.DataSource = this.bindingSource2;
            this.dataGridViewDetails.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewDetails.Location = new System.Drawing.Point(0, 0);
            this.dataGridViewDetails.Name = "dataGridViewDetails";
            this.dataGridViewDetails.Size = new System.Drawing.Size(898, 249);
            this.dataGridViewDetails.TabIndex = 1;
            this.dataGridViewDetails.SelectionChanged += new System.EventHandler(this.dataGridViewDetails_SelectionChanged);
            this.dataGridViewDetails.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dataGridViewDetails_KeyDown);
            // 
            // Key
            // 
            this.Key.DataPropertyName = "Key";
            this.Key.HeaderText = "Key";
            this.Key.Name = "Key";
            this.Key.Width = 150;
            // 
            // Value
            // 
            this.Value.DataPropertyName = "Value";
            this.Value.HeaderText = "Value";
            this.Value.Name = "Value";
            this.Value.Width = 700;
            // 
            // TableKeyValueCollections
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(898, 505);
            this.Controls.Add(this.splitContainer1);
            this.Name = "TableKeyValueCollections";
            this.Text = "Коллекция доп. данных таблицы";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.TableKeyValueCollections_FormClosing);
            this.Shown += new System.EventHandler(this.TableKeyValueCollections_Shown);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TableKeyValueCollections_KeyDown);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
            this.splitContainer2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewCollections)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewDetails)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource2)).EndInit();
            this.ResumeLayout(false);
        }
		#endregion
	}
}

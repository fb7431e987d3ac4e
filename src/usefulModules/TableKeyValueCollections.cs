/*
 * Form for editing key-value collections. The upper-left grid lists the collections, the lower
 * grid shows the pairs of the selected one, and the text box edits the Value of the selected pair.
 * F8 deletes in either grid and Escape or F10 closes the form. Closing asks whether to write the
 * edited list back into the collections object given to the constructor.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using TelnoVik.KZ.Core.KeyValueCollections;
using usefulLib;

namespace TelnoVik.KZ.COM.usefulModules
{
	public partial class TableKeyValueCollections : System.Windows.Forms.Form
	{
		private readonly IKeyValueCollections kvCollections;
		private List<KeyValueCollection> dict;

		/// <summary>
		/// InitializeComponent runs here and not in a constructor, so only an instance that goes
		/// through Init gets controls and data.
		/// </summary>
		internal void Init(List<KeyValueCollection> _dict)
		{
			dict = _dict;
			InitializeComponent();
		}

		public TableKeyValueCollections()
		{
		}

		public TableKeyValueCollections(IKeyValueCollections collections)
		{
			kvCollections = collections;

			var tempDict = KeyValueCollectionsHelper.KeyValueCollectionsToList(collections);

			Init(tempDict);
		}

		private void TableKeyValueCollections_Shown(object sender, EventArgs e)
		{
			bindingSource1.DataSource = dict;

			this.KeyPreview = true;
		}

		private void dataGridViewCollections_SelectionChanged(object sender, EventArgs e)
		{
			if (dataGridViewCollections.CurrentRow != null && dataGridViewCollections.RowCount > 0)
			{
				// The grid row index is used directly as an index into dict. A collection with no
				// list is given a new empty one, so pairs added in the lower grid are stored in
				// it.
				List<KeyValue> thisCollection = (dict.Count > 0) ? (dict[dataGridViewCollections.CurrentRow.Index].Collection) : null;
				if ((thisCollection == null) && (dict.Count > 0))
				{
					dict[dataGridViewCollections.CurrentRow.Index].Collection = thisCollection = new List<KeyValue>();
				}
				bindingSource2.DataSource = thisCollection;
			}
			else
			{
				bindingSource2.DataSource = null;
			}
		}

		private void dataGridViewDetails_SelectionChanged(object sender, EventArgs e)
		{
			if (dataGridViewDetails.CurrentRow != null && dataGridViewDetails.RowCount > 0)
			{
				// Existing bindings are cleared first because Text cannot be bound twice.
				// OnPropertyChanged writes each keystroke straight into the pair's Value.
				textBox1.DataBindings.Clear();
				if (bindingSource2.Current != null)
				{
					textBox1.DataBindings.Add("Text", bindingSource2.Current, "Value", false, DataSourceUpdateMode.OnPropertyChanged);
				}
				textBox1.Visible = true;
			}
			else
			{
				textBox1.Visible = false;
				textBox1.DataBindings.Clear();
			}
		}

		private void dataGridViewCollections_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.Alt == false && e.Control == false && e.Shift == false)
			{
				if (dataGridViewCollections.CurrentRow != null && e.KeyCode == Keys.F8)
				{
					bindingSource1.RemoveCurrent();
				}
			}
		}

		private void dataGridViewDetails_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.F8 && e.Alt == false && e.Control == false && e.Shift == false)
			{
				if (dataGridViewDetails.CurrentRow != null)
				{
					bindingSource2.RemoveCurrent();
				}
			}
		}

		private void TableKeyValueCollections_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Cancel keeps the form open, and Yes commits pending cell edits and then saves. No
			// matches no case, so the form closes without saving.
			switch (MessageBox.Show(this, "Сохранить изменения?", "", MessageBoxButtons.YesNoCancel))
			{
				case DialogResult.Cancel:
					e.Cancel = true;
					break;
				case DialogResult.Yes:
					dataGridViewCollections.EndEdit();
					dataGridViewDetails.EndEdit();
					KeyValueCollectionsHelper.SaveToKeyValueCollection(dict, kvCollections);
					break;
			}
		}

		private void TableKeyValueCollections_KeyDown(object sender, KeyEventArgs e)
		{
			if ((e.KeyCode == Keys.Escape || e.KeyCode == Keys.F10) && (!e.Alt && !e.Control && !e.Shift))
			{
				Close();
			}
		}
	}
}

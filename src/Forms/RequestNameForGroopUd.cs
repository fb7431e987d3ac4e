/*
 * All the work happens in the constructor. It reads its arguments, creates the XML file if it is
 * missing, and loads the stored groups into a DataTable. It then adds a default row for each
 * character of _simTvh that is not yet listed and sorts the rows by the first column. Finally it
 * shows the table in a modal dialog and writes the table back to the file only if the user
 * confirms. Every step reports its own exceptions in a MessageBox that shows the stack trace and
 * then carries on, so nothing is thrown to the caller.
 */
using System;
using System.Data;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using static TelnoVik.KZ.COM.DialogsImpl;

namespace TelnoVik.KZ.COM.Forms
{
    public class RequestNameForGroopUd
    {
        private readonly string _fileNameXml;
        private readonly string _simTvh;
        private const string XmlGroopName = "ГруппыУдержаний";
        private const string XmlElementName = "Группа";
        private readonly string _xmlRootName = "Форма_425";
        /// <summary>
        /// These names serve as the column names when the file holds no groups. SaveObjToXml also
        /// always uses them as the child element names.
        /// </summary>
        private readonly string[] _columnsName = new[] {"СимволТВХ", "НазваниеГруппы"};
        private readonly bool _isForm425 = true;
        private readonly int _activeWindow;

        /// <summary>
        /// Params[0] is not read. Params[1] is the owner window handle, Params[2] the file path,
        /// Params[3] the symbol characters and Params[4] the form number. Any missing entry leaves
        /// its field at the default.
        /// </summary>
        public RequestNameForGroopUd(string[] Params)
        {
            try
            {
                if (Params.Length > 1)
                    _activeWindow = System.Convert.ToInt32(Params[1]);
                if (Params.Length > 2)
                    _fileNameXml = Params[2];
                if (Params.Length > 3)
                    _simTvh = Params[3]; // символы по настройкам сотрудников
                if (Params.Length > 4)
                {
                    // With "425" the root becomes "Форма_425" and _isForm425 stays true; any other
                    // value makes it false, which changes the default name given to symbol '2'.
                    _xmlRootName = "Форма_" + Params[4];
                    
                    // По умолчанию true, т.к. исторически.
                    // Тогда влияет на формирование наименований для некоторых символов
                    _isForm425 = Params[4] == "425"; 
                }

                if (!File.Exists(_fileNameXml))
                    CreateXmlDocument();

                DataTable dataTable = FillDataTableFromXml();
                AddRowsToDataTableFromSimTvh(ref dataTable);
                // Setting the view's sort does not reorder the table's rows. ToTable then copies
                // the rows in sorted order, and that copy is what the dialog shows and what gets
                // saved.
                dataTable.DefaultView.Sort = dataTable.Columns[0].ColumnName;
                dataTable = dataTable.DefaultView.ToTable();

                var panelGroopUd = new PanelRequestNameForGroopUd(dataTable);
                panelGroopUd.ShowDialog(new WindowWrapper(_activeWindow));

                // Only OK writes to the file; any other result discards the edits.
                if (panelGroopUd.DialogResult == DialogResult.OK)
                    SaveObjToXml(dataTable);
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.StackTrace, exception.Message);
            }
        }

        /// <summary>
        /// The columns come from the child element names of the first Группа node. Every node,
        /// including that first one, then fills one row by position from its children's text.
        /// </summary>
        private DataTable FillDataTableFromXml()
        {
            var dataTable = new DataTable(XmlGroopName);

            try
            {
                var xmlDoc = new XmlDocument();
                xmlDoc.Load(_fileNameXml);

                XmlNodeList xmlNodeList = xmlDoc.GetElementsByTagName(XmlElementName);

                bool flag = true;
                foreach (XmlNode xmlNode in xmlNodeList)
                {
                    if (flag)
                    {
                        flag = false;
                        foreach (XmlNode xmlNodeName in xmlNode.ChildNodes)
                            dataTable.Columns.Add(xmlNodeName.Name);
                    }

                    var item = new object[xmlNode.ChildNodes.Count];
                    for (int i = 0; i < xmlNode.ChildNodes.Count; i++)
                        item[i] = xmlNode.ChildNodes[i].InnerText;

                    dataTable.Rows.Add(item);
                }
                // When the file has no Группа nodes, the two fixed columns are added so that later
                // code can rely on columns 0 and 1.
                if (flag)
                {
                    dataTable.Columns.Add(_columnsName[0]);
                    dataTable.Columns.Add(_columnsName[1]);
                }
                return dataTable;
            }
            catch (Exception exception)
            {
                // On a load error, whatever was read so far is returned, so the dialog can open
                // with an empty or partial table.
                MessageBox.Show(exception.StackTrace, exception.Message);
                return dataTable;
            }
        }

        private void AddRowsToDataTableFromSimTvh(ref DataTable dataTable)
        {
            try
            {
                // If no fourth argument was given, _simTvh is null. The exception is then shown
                // below and no rows are added.
                foreach (char simTvh in _simTvh.ToCharArray())
                {
                    // LIKE '%c%' matches any symbol cell that contains the character. For example,
                    // a stored cell "12" counts as already present for both '1' and '2', so
                    // neither gets a new row.
                    string filter = string.Format("{0} Like '%{1}%'", _columnsName[0], simTvh);
                    if (dataTable.Select(filter).Length < 1)
                    {
                        // Symbols '1' and '2' get fixed names, with the name for '2' depending on
                        // _isForm425. Every other character gets a generic name built from itself.
                        if ("12".IndexOf(simTvh) == -1)// не 1 и не 2
                            dataTable.Rows.Add(new object[] {simTvh, "название для группы с символом " + simTvh});
                        else
                        {
                            if (simTvh == '1')
                                dataTable.Rows.Add(new object[] { simTvh, "налог на доходы ФЛ" });
                            else
                                dataTable.Rows.Add(new object[] { simTvh, _isForm425 ? "Выплаченная заработная плата" : "алименты и почт.сбор" });
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.StackTrace, exception.Message);
            }
        }

        /// <summary>
        /// Creates the parent folder when needed, then writes a windows-1251 skeleton: a root
        /// element named after the form with an empty ГруппыУдержаний element inside it.
        /// </summary>
        private void CreateXmlDocument()
        {
            try
            {
                string directoryName = Path.GetDirectoryName(_fileNameXml);
                if (!string.IsNullOrEmpty(directoryName) && !Directory.Exists(directoryName))
                    Directory.CreateDirectory(directoryName);

                using (var xmlWriter = new XmlTextWriter(_fileNameXml, Encoding.GetEncoding("windows-1251")))
                {
                    xmlWriter.Formatting = Formatting.Indented;
                    xmlWriter.WriteStartDocument();
                    xmlWriter.WriteStartElement(_xmlRootName);
                    xmlWriter.WriteStartElement(XmlGroopName);
                    xmlWriter.WriteEndElement();
                    xmlWriter.WriteEndElement();
                    xmlWriter.WriteEndDocument();

                    xmlWriter.Close();
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.StackTrace, exception.Message);
            }
        }

        /// <summary>
        /// Rewrites the contents of the first ГруппыУдержаний element from the table, with one
        /// Группа element per row and a child element per column named from _columnsName.
        /// </summary>
        private void SaveObjToXml(DataTable dataTable)
        {
            try
            {
                if (!File.Exists(_fileNameXml))
                    CreateXmlDocument();

                var xmlDoc = new XmlDocument();
                xmlDoc.Load(_fileNameXml);

                XmlNodeList xmlNodeList = xmlDoc.GetElementsByTagName(XmlGroopName);
                // RemoveAll clears that element's children and attributes, so groups that were
                // removed in the dialog do not survive the save.
                xmlNodeList.Item(0).RemoveAll();

                for (int i = 0; i < dataTable.Rows.Count; i++)
                {
                    XmlNode xmlElement = xmlDoc.CreateElement(XmlElementName);
                    xmlNodeList.Item(0).AppendChild(xmlElement);

                    for (int j = 0; j < dataTable.Columns.Count; j++)
                    {
                        XmlNode xmlNode = xmlDoc.CreateElement(_columnsName[j]);
                        xmlNode.InnerText = dataTable.Rows[i][j].ToString();
                        xmlElement.AppendChild(xmlNode);
                    }
                }

                // Save overwrites the whole file with the edited document.
                xmlDoc.Save(_fileNameXml);
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.StackTrace, exception.Message);
            }
        }
    }
}

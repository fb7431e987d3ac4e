// Stand-in for the KZ host's IPrnTable (usefulLib): the host's print table, records of named text fields, some of
// them marked by the user, with key/value collections beside them. PrnTable (PrnTable.cs) is the plain class behind it.
namespace usefulLib
{
    public interface IPrnTable
    {
        /// <summary>The code page of the table's texts (see TCodePage); the DBF files are written in it.</summary>
        TCodePage CodePage { get; set; }

        /// <summary>The number of records.</summary>
        int Count_Rcr();
        /// <summary>The number of fields.</summary>
        int Count_Fld();
        string GetFieldName(int fld);
        /// <summary>The 0-based index of a field (names compare ignoring case); -1 when there is none.</summary>
        int GetFieldIndex(string fieldName);

        /// <summary>The text of a field of record rcr (0-based); an unknown field or record throws.</summary>
        string TextS(string fieldName, int rcr);
        /// <summary>
        /// Writes the text of a field of record rcr. A text longer than the field's declared length is cut to it when
        /// extend is 0; with extend non-zero the field's length grows to fit.
        /// </summary>
        void STextS(string fieldName, int rcr, string value, int extend = 0);
        string TextN(int fld, int rcr);
        void STextN(int fld, int rcr, string value);

        /// <summary>Appends an empty record; its index.</summary>
        int Add_Rcr();
        void Del_Rcr(int rcr);
        /// <summary>Removes all records (the fields and the collections stay).</summary>
        void Clear();

        bool HasMarkedRecords();
        bool IsRecordMarked(int rcr);
        void MarkRecord(int rcr, bool marked);
        /// <summary>The number of marked records.</summary>
        int GetCountInsertRcr();

        /// <summary>The key/value collections of the table; with create false, null when the table has none yet.</summary>
        IKeyValueCollections GetKeyValueCollections(bool create);

        /// <summary>Writes the table (and its collections) back to its file.</summary>
        void Rewrite();

        /// <summary>Writes the records (only the marked ones when onlyMarked is non-zero) as a dBASE III file.</summary>
        void Reform_To_Dbf(string fileName, int onlyMarked = 0);
        /// <summary>
        /// Reads the records of a dBASE III file into the table, matching fields by name and adding the fields the table
        /// lacks; with replace non-zero the table's records are removed first, else the new ones are appended.
        /// </summary>
        void Reform_From_Dbf(string fileName, int replace = 1);

        /// <summary>The table itself, as the scripts receive it.</summary>
        object GetAdr();
        /// <summary>The name of the list of tables the table belongs to.</summary>
        string GetAdrListTabl();
        /// <summary>The table's record in that list.</summary>
        int GetRcrInListTabl();
    }
}

// Stand-in for the KZ host's IKTable, IKTableRecord, IKTableManager and KTableFlags (TelnoVik.KZ.Core): the host's
// K-tables (tables of named text fields), record by record.
using System;
using System.Collections.Generic;
using usefulLib;

namespace TelnoVik.KZ.Core
{
    [Flags]
    public enum KTableFlags
    {
        None = 0,
        /// <summary>A table of the host's settings (its path may be relative to the program folder).</summary>
        Service = 0x1,
        /// <summary>Records whose fields are all empty are left out.</summary>
        SkipEmpty = 0x2,
        /// <summary>Opened for reading and writing; changes are written when the table is disposed.</summary>
        tfOpenShared = 0x4,
        /// <summary>Opened for reading only; nothing is written back.</summary>
        tfReadOnly = 0x8,
        /// <summary>A table kept in memory (not bound to a file until it is saved).</summary>
        ReadState = 0x10
    }

    public interface IKTable : IEnumerable<IKTableRecord>, IDisposable
    {
        int Count { get; }

        IKTableRecord this[int rcr] { get; }

        /// <summary>The print table the K-table works on.</summary>
        IPrnTable Pt { get; }

        /// <summary>Writes the table to a file (the print table's text format).</summary>
        void SaveTo(string fileName);
    }

    public interface IKTableRecord
    {
        /// <summary>The text of the field; an unknown field throws.</summary>
        string this[string fieldName] { get; set; }

        /// <summary>The text of the field by its 0-based index.</summary>
        string this[int fieldIndex] { get; set; }

        bool TryGetFieldIndex(string fieldName, out int index);

        /// <summary>The 0-based index of the field; an unknown field throws.</summary>
        int FieldIndex(string fieldName);
    }

    public interface IKTableManager
    {
        /// <summary>Opens the table file; a relative path is taken from the program folder (IOptions.UpdatePath).</summary>
        IKTable OpenTable(string fileName, KTableFlags flags);

        /// <summary>A new table with the fields, kept in memory.</summary>
        IKTable CreateTable(IEnumerable<string> fieldNames, KTableFlags flags);
    }
}

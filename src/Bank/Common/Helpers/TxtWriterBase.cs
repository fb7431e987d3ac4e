/*
 * Base for writers of delimited text files of person records. The constructor only settles the
 * target: it deletes an existing file when rewriting is allowed and otherwise throws IOException.
 * The stream opens lazily on the first Write or PersonAsString, in append mode with Encoding,
 * which defaults to code page 1251. Delimiter, RemoveLastDelimiter and Encoding are read only at
 * that point, so later changes have no effect. TxtFileAttributeHelper turns each person into one
 * line.
 */
using System;
using System.IO;
using System.Text;
using TelnoVik.KZ.Core.Reporting;

namespace TelnoVik.KZ.COM.Bank.Common.Helpers
{
	public abstract class TxtWriterBase<T> : IDisposable where T : IPersonData
	{
		#region fields

		private readonly string _path;
		public bool RemoveLastDelimiter { get; set; } = true;
		public Encoding Encoding = Encoding.GetEncoding(1251);
		public char Delimiter = ';';
		private StreamWriter _writer;
		private TxtFileAttributeHelper<T> _txtFileHelper;

		#endregion

		#region public methods

		protected TxtWriterBase(string path, bool rewriteIfExist)
		{
			_path = path;
			if (File.Exists(path))
			{
				if (rewriteIfExist)
					File.Delete(path);
				else
					throw new IOException($"Файл {path} уже существует");
			}
		}

		public string PersonAsString(IPersonData person)
		{
			// _txtFileHelper is only created in Init, so Init runs here if no Write has happened yet.
			if (_writer == null)
				Init();
			return _txtFileHelper.MakeString(person);
		}

		public virtual void WriteOnePerson(IPersonData person)
		{
			WriteLine(PersonAsString(person));
		}

		public void WriteLine(string value)
		{
			// Environment.NewLine is appended, which is CR LF on Windows.
			Write(value + Environment.NewLine);
		}

		public void Write(string value)
		{
			if (_writer == null)
				Init();
			_writer.Write(value);
		}

		#endregion

		#region private methods

		private void Init()
		{
			const bool append = true;
			// Opening here rather than in the constructor means a writer that never writes creates
			// no file.
			_writer = new StreamWriter(_path, append, Encoding);
			_txtFileHelper = new TxtFileAttributeHelper<T>
				{
					Delimiter = Delimiter,
					RemoveLastDelimiter = RemoveLastDelimiter
				};
		}

		public void Dispose()
		{
			// The null checks let Dispose run safely before any write; in that case there is
			// nothing to flush or close.
			_writer?.Flush();
			_writer?.Close();
			_writer?.Dispose();
		}

		#endregion
	}
}

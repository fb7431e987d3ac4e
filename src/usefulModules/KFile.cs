/*
 * Appends text to a log file in windows-1251 and lists the files under a directory tree. Each
 * Write and WriteLine overload funnels into its three-argument form. That form falls back to the
 * path fixed at construction, creates missing folders for an explicit path, and reports failures
 * with a message box and an NLog entry instead of throwing. GetFiles walks directories with an
 * explicit stack and skips, with a warning, any directory it cannot read.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using NLog;

namespace TelnoVik.KZ.COM.usefulModules
{
	class KFile
	{
		private readonly string _fileName;

        /// <summary>
        /// The default path is fixed once, from the current directory at construction, so later
        /// changes of the current directory do not move it.
        /// </summary>
        public KFile()
            : this(Directory.GetCurrentDirectory() + "\\__Amba_Log.txt")
        {
            
        }

        public KFile(string fileName)
        {
            _fileName = fileName;
        }

		/// <summary>
		/// Записывает строку в файл
		/// </summary>
		public void WriteLine(string value)
		{
			WriteLine(value, null, false);
		}

		/// <summary>
		/// Записывает строку в файл
		/// </summary>
		public void WriteLine(string value, string fileName)
		{
			WriteLine(value, fileName, false);
		}

		/// <summary>
		/// Записывает строку в файл
		/// </summary>
		public void WriteLine(string value, string fileName, bool recodeToWin)
		{
			try
			{
				// The default path skips the folder check, while an explicit name has any missing
				// folders created first. A bare file name has an empty directory part and resolves
				// against the current directory.
				if (fileName == null)
				{
					fileName = _fileName;
				}
				else
				{
					string directory = Path.GetDirectoryName(fileName);
					if (!string.IsNullOrEmpty(directory) && !Directory.Exists(directory))
					{
						Directory.CreateDirectory(directory);
					}
				}
				// true opens the file for appending, so each call adds to the end and creates the
				// file if it is absent.
				using (var sw = new StreamWriter(fileName, true, Encoding.GetEncoding("windows-1251")))
				{
					try
					{
						sw.WriteLine(recodeToWin ? KString.ToWin(value) : value);
					}
					catch (Exception ex)
					{
						MessageBox.Show("Не удалось добавить информацию в файл " + fileName);
						Logger.Error(ex, "Не удалось добавить информацию в файл {0}", fileName);
					}
					finally
					{
						sw.Close();
					}
				}
			}
			catch (Exception ex)
			{
				// Catches failures outside the write itself, such as a file that cannot be opened
				// or a folder that cannot be created. They are shown and logged, never rethrown.
				MessageBox.Show(ex.Message);
				Logger.Error("Исключение в AddStringToFile({0},{1},{2})", value, fileName, recodeToWin);
			}
		}

		/// <summary>
		/// Записывает строку в файл
		/// </summary>
		public void Write(string value)
		{
			Write(value, null, false);
		}

		/// <summary>
		/// Записывает строку в файл
		/// </summary>
		public void Write(string value, string fileName)
		{
			Write(value, fileName, false);
		}

		/// <summary>
		/// Записывает строку в файл
		/// </summary>
		public void Write(string value, string fileName, bool recodeToWin)
		{
			// Same steps as the three-argument WriteLine, except that no line terminator is added.
			try
			{
				if (fileName == null)
				{
					fileName = _fileName;
				}
				else
				{
					string directory = Path.GetDirectoryName(fileName);
					if (!string.IsNullOrEmpty(directory) && !Directory.Exists(directory))
					{
						Directory.CreateDirectory(directory);
					}
				}
				using (var sw = new StreamWriter(fileName, true, Encoding.GetEncoding("windows-1251")))
				{
					try
					{
						sw.Write(recodeToWin ? KString.ToWin(value) : value);
					}
					catch (Exception ex)
					{
						MessageBox.Show("Не удалось добавить информацию в файл " + fileName);
						Logger.Error(ex, "Не удалось добавить информацию в файл {0}", fileName);
					}
					finally
					{
						sw.Close();
					}
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
				Logger.Error("Исключение в AddStringToFile({0},{1},{2})", value, fileName, recodeToWin);
			}
		}

		public static List<FileInfo> GetFiles(string rootDirectory)
		{
			return GetFiles(rootDirectory, "*.*");
		}

		public static List<FileInfo> GetFiles(string rootDirectory, string searchPattern)
		{
			List<FileInfo> resultFilesList = new List<FileInfo>();
			Stack<string> stackDirectory = new Stack<string>();

			if (!Directory.Exists(rootDirectory))
			{
				Logger.Warn("Указанная директория {0} не существует", rootDirectory);
				// A missing root gives null, not an empty list, so callers must check for null. An
				// existing but empty tree gives an empty list.
				return null;
			}

			// Аналог рекурсии без создания дополнительных функций
			// Для каждой директории получаем пути к ним и помещаем в стек
			// Для каждой директории, которая берется из стека, получаем пути к файлам, 
			// добавляем в результат и возвращаемся к первому этапу
			// выход, когда в стеке больше не осталось результатов для выполнения
			stackDirectory.Push(rootDirectory);

			while (stackDirectory.Count > 0)
			{
				string currentSearchDirectory = stackDirectory.Pop();
				string[] directories;
				string[] files;

				try
				{
					// If a directory's subfolders cannot be listed, that directory is skipped
					// entirely, so neither its files nor anything below it are collected.
					directories = Directory.GetDirectories(currentSearchDirectory);
				}
				catch (UnauthorizedAccessException ex)
				{
					Logger.Warn(string.Format(ex.Message + "; директория {0} не обработана", currentSearchDirectory));
					continue;
				}
				catch (DirectoryNotFoundException ex)
				{
					Logger.Warn(string.Format(ex.Message + "; директория {0} не обработана", currentSearchDirectory));
					continue;
				}

				foreach (string fsDirectory in directories)
				{
					// Subfolders are pushed before this folder's files are read and popped last-in
					// first-out. For a root with subfolders A and B, B's whole subtree is walked
					// before A.
					stackDirectory.Push(fsDirectory);
				}

				try
				{
					files = Directory.GetFiles(currentSearchDirectory, searchPattern);
				}
				catch (UnauthorizedAccessException ex)
				{
					Logger.Warn(string.Format(ex.Message + "; директория {0} не обработана", currentSearchDirectory));
					// The subfolders are already on the stack at this point, so they are still
					// walked even though this folder's own files are skipped.
					continue;
				}
				catch (DirectoryNotFoundException ex)
				{
					Logger.Warn(string.Format(ex.Message + "; директория {0} не обработана", currentSearchDirectory));
					continue;
				}

				foreach (string fsFile in files)
				{
					try
					{
						FileInfo fi = new FileInfo(fsFile);
						resultFilesList.Add(fi);
					}
					catch (FileNotFoundException ex)
					{
						Logger.Warn(string.Format(ex.Message + "; файл {0} не обработан", fsFile));
					}
				}
			}

			return resultFilesList;
		}

		protected static Logger Logger = LogManager.GetCurrentClassLogger();
	}
}

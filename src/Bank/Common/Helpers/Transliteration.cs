/*
 * Transliterates Cyrillic text to Latin letters one character at a time, using one of three tables
 * chosen at construction. Each table covers all 33 upper-case and 33 lower-case Russian letters,
 * and lower case maps to the same upper-case Latin output, so the Latin letters in the result are
 * always upper case. Any character not in the table is dropped, including spaces, digits,
 * punctuation and Latin letters. For example, under Gost52535 "Иван Петров" becomes "IVANPETROV".
 */
using System;
using System.Collections.Generic;

namespace TelnoVik.KZ.COM.Bank.Common.Helpers
{
	public class Transliteration
	{
		/// <summary>
		/// Keys are one-character strings, and the dictionary is filled only once, in the
		/// constructor.
		/// </summary>
		private readonly Dictionary<string, string> _dictionary;

		#region public methods

		public enum Version
		{
			Amba,
			Gost52535,
			Gost7
		}

		/// <summary>
		/// Without an argument the Gost52535 table is used.
		/// </summary>
		public Transliteration(Version version = Version.Gost52535)
		{
			_dictionary = new Dictionary<string, string>();
			// Init throws for a value outside the three named versions, such as (Version)5, so
			// construction fails.
			Init(version);
		}

		public string RusToTran(string value)
		{
			string result = "";

			foreach (char ch in value)
			{
				string simbol;
				// Characters are looked up as strings to match the keys. A letter mapped to an
				// empty string is consumed but adds nothing.
				if (_dictionary.TryGetValue(ch.ToString(), out simbol))
					result += simbol;
			}

			return result;
		}

		#endregion

		#region private methods

		private void Init(Version version)
		{
			switch (version)
			{
				case Version.Amba:
					// !!! НЕВАЛИДНЫЙ transliteration с кириллицы на латиницу
					_dictionary.Add("А", "A");
					_dictionary.Add("Б", "B");
					_dictionary.Add("В", "V");
					_dictionary.Add("Г", "G");
					_dictionary.Add("Д", "D");
					_dictionary.Add("Е", "E");
					// Ё becomes two letters here, whereas Gost52535 folds it into E.
					_dictionary.Add("Ё", "YO");
					_dictionary.Add("Ж", "G"); //при transliteration слово букву Ж транслитерировали как  G
					_dictionary.Add("З", "Z");
					_dictionary.Add("И", "I");
					// Й maps to J, as in Gost7; Gost52535 uses I.
					_dictionary.Add("Й", "J");
					_dictionary.Add("К", "K");
					_dictionary.Add("Л", "L");
					_dictionary.Add("М", "M");
					_dictionary.Add("Н", "N");
					_dictionary.Add("О", "O");
					_dictionary.Add("П", "P");
					_dictionary.Add("Р", "R");
					_dictionary.Add("С", "S");
					_dictionary.Add("Т", "T");
					_dictionary.Add("У", "U");
					_dictionary.Add("Ф", "F");
					// Х maps to H here, to KH in Gost52535 and to X in Gost7.
					_dictionary.Add("Х", "H");
					// Ц maps to TZ, against TS in Gost52535 and CZ in Gost7.
					_dictionary.Add("Ц", "TZ");
					_dictionary.Add("Ч", "CH");
					_dictionary.Add("Ш", "SH");
					_dictionary.Add("Щ", "SCH");
					// Both the hard sign here and the soft sign below map to empty strings, so
					// neither leaves a trace in the output.
					_dictionary.Add("Ъ", "");
					_dictionary.Add("Ы", "Y");
					_dictionary.Add("Ь", "");
					_dictionary.Add("Э", "E");
					_dictionary.Add("Ю", "YU");
					_dictionary.Add("Я", "YA");
					// The lower-case entries repeat the upper-case outputs, so under this table
					// "Жук" gives "GUK".
					_dictionary.Add("а", "A");
					_dictionary.Add("б", "B");
					_dictionary.Add("в", "V");
					_dictionary.Add("г", "G");
					_dictionary.Add("д", "D");
					_dictionary.Add("е", "E");
					_dictionary.Add("ё", "YO");
					_dictionary.Add("ж", "G");
					_dictionary.Add("з", "Z");
					_dictionary.Add("и", "I");
					_dictionary.Add("й", "J");
					_dictionary.Add("к", "K");
					_dictionary.Add("л", "L");
					_dictionary.Add("м", "M");
					_dictionary.Add("н", "N");
					_dictionary.Add("о", "O");
					_dictionary.Add("п", "P");
					_dictionary.Add("р", "R");
					_dictionary.Add("с", "S");
					_dictionary.Add("т", "T");
					_dictionary.Add("у", "U");
					_dictionary.Add("ф", "F");
					_dictionary.Add("х", "H");
					_dictionary.Add("ц", "TZ");
					_dictionary.Add("ч", "CH");
					_dictionary.Add("ш", "SH");
					_dictionary.Add("щ", "SCH");
					_dictionary.Add("ъ", "");
					_dictionary.Add("ы", "Y");
					_dictionary.Add("ь", "");
					_dictionary.Add("э", "E");
					_dictionary.Add("ю", "YU");
					_dictionary.Add("я", "YA");
					break;
				case Version.Gost52535:
					//ГОСТ Р 52535.1-2006
					_dictionary.Add("А", "A");
					_dictionary.Add("Б", "B");
					_dictionary.Add("В", "V");
					_dictionary.Add("Г", "G");
					_dictionary.Add("Д", "D");
					_dictionary.Add("Е", "E");
					// Ё maps to E, the same as Е, so the two letters cannot be told apart in the
					// output.
					_dictionary.Add("Ё", "E");
					_dictionary.Add("Ж", "ZH");
					_dictionary.Add("З", "Z");
					_dictionary.Add("И", "I");
					// Й maps to I, the same as И.
					_dictionary.Add("Й", "I");
					_dictionary.Add("К", "K");
					_dictionary.Add("Л", "L");
					_dictionary.Add("М", "M");
					_dictionary.Add("Н", "N");
					_dictionary.Add("О", "O");
					_dictionary.Add("П", "P");
					_dictionary.Add("Р", "R");
					_dictionary.Add("С", "S");
					_dictionary.Add("Т", "T");
					_dictionary.Add("У", "U");
					_dictionary.Add("Ф", "F");
					_dictionary.Add("Х", "KH");
					_dictionary.Add("Ц", "TS");
					_dictionary.Add("Ч", "CH");
					_dictionary.Add("Ш", "SH");
					// Щ becomes four letters, the longest output in this table.
					_dictionary.Add("Щ", "SHCH");
					// The hard sign maps to IE here, while the soft sign maps to nothing.
					_dictionary.Add("Ъ", "IE");
					_dictionary.Add("Ы", "Y");
					_dictionary.Add("Ь", "");
					_dictionary.Add("Э", "E");
					_dictionary.Add("Ю", "IU");
					_dictionary.Add("Я", "IA");
					_dictionary.Add("а", "A");
					_dictionary.Add("б", "B");
					_dictionary.Add("в", "V");
					_dictionary.Add("г", "G");
					_dictionary.Add("д", "D");
					_dictionary.Add("е", "E");
					_dictionary.Add("ё", "E");
					_dictionary.Add("ж", "ZH");
					_dictionary.Add("з", "Z");
					_dictionary.Add("и", "I");
					_dictionary.Add("й", "I");
					_dictionary.Add("к", "K");
					_dictionary.Add("л", "L");
					_dictionary.Add("м", "M");
					_dictionary.Add("н", "N");
					_dictionary.Add("о", "O");
					_dictionary.Add("п", "P");
					_dictionary.Add("р", "R");
					_dictionary.Add("с", "S");
					_dictionary.Add("т", "T");
					_dictionary.Add("у", "U");
					_dictionary.Add("ф", "F");
					_dictionary.Add("х", "KH");
					_dictionary.Add("ц", "TS");
					_dictionary.Add("ч", "CH");
					_dictionary.Add("ш", "SH");
					_dictionary.Add("щ", "SHCH");
					_dictionary.Add("ъ", "IE");
					_dictionary.Add("ы", "Y");
					_dictionary.Add("ь", "");
					_dictionary.Add("э", "E");
					_dictionary.Add("ю", "IU");
					_dictionary.Add("я", "IA");
					break;
				case Version.Gost7:
					//ГОСТ 7.79-2000 (система Б)
					_dictionary.Add("А", "A");
					_dictionary.Add("Б", "B");
					_dictionary.Add("В", "V");
					_dictionary.Add("Г", "G");
					_dictionary.Add("Д", "D");
					_dictionary.Add("Е", "E");
					// This table keeps Ё as YO and Й as J, which Gost52535 does not.
					_dictionary.Add("Ё", "YO");
					_dictionary.Add("Ж", "ZH");
					_dictionary.Add("З", "Z");
					_dictionary.Add("И", "I");
					_dictionary.Add("Й", "J");
					_dictionary.Add("К", "K");
					_dictionary.Add("Л", "L");
					_dictionary.Add("М", "M");
					_dictionary.Add("Н", "N");
					_dictionary.Add("О", "O");
					_dictionary.Add("П", "P");
					_dictionary.Add("Р", "R");
					_dictionary.Add("С", "S");
					_dictionary.Add("Т", "T");
					_dictionary.Add("У", "U");
					_dictionary.Add("Ф", "F");
					// Х maps to the single Latin X.
					_dictionary.Add("Х", "X");
					_dictionary.Add("Ц", "CZ");
					_dictionary.Add("Ч", "CH");
					_dictionary.Add("Ш", "SH");
					// Щ maps to SHH, against SCH in Amba and SHCH in Gost52535.
					_dictionary.Add("Щ", "SHH");
					// Only this table puts apostrophes in its output: two for the hard sign and
					// one for the soft sign, Ы and Э. For example, "Объём" gives "OB''YOM".
					_dictionary.Add("Ъ", "''");
					_dictionary.Add("Ы", "Y'");
					_dictionary.Add("Ь", "'");
					_dictionary.Add("Э", "E'");
					_dictionary.Add("Ю", "YU");
					_dictionary.Add("Я", "YA");
					_dictionary.Add("а", "A");
					_dictionary.Add("б", "B");
					_dictionary.Add("в", "V");
					_dictionary.Add("г", "G");
					_dictionary.Add("д", "D");
					_dictionary.Add("е", "E");
					_dictionary.Add("ё", "YO");
					_dictionary.Add("ж", "ZH");
					_dictionary.Add("з", "Z");
					_dictionary.Add("и", "I");
					_dictionary.Add("й", "J");
					_dictionary.Add("к", "K");
					_dictionary.Add("л", "L");
					_dictionary.Add("м", "M");
					_dictionary.Add("н", "N");
					_dictionary.Add("о", "O");
					_dictionary.Add("п", "P");
					_dictionary.Add("р", "R");
					_dictionary.Add("с", "S");
					_dictionary.Add("т", "T");
					_dictionary.Add("у", "U");
					_dictionary.Add("ф", "F");
					_dictionary.Add("х", "X");
					_dictionary.Add("ц", "CZ");
					_dictionary.Add("ч", "CH");
					_dictionary.Add("ш", "SH");
					_dictionary.Add("щ", "SHH");
					_dictionary.Add("ъ", "''");
					_dictionary.Add("ы", "Y'");
					_dictionary.Add("ь", "'");
					_dictionary.Add("э", "E'");
					_dictionary.Add("ю", "YU");
					_dictionary.Add("я", "YA");
					break;
				default:
					// A value outside the enum throws an ArgumentOutOfRangeException naming the
					// version parameter.
					throw new ArgumentOutOfRangeException("version", version, null);
			}
		}

		#endregion
	}
}

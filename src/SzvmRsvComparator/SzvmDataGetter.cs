/*
 * Reads one Szvm XML file, loaded once in the constructor, and turns its "ЗЛ" person elements
 * either into ReportItem objects or into entries merged into a shared PersonData list. Both paths
 * take the report month from SzvmHelper and cover that month from its first to its last day. In
 * the merge path people are matched by normalised SNILS, and a cancelling report removes the month
 * from people already present instead of adding it, so the order in which files are merged
 * matters.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using TelnoVik.KZ.Core;

namespace TelnoVik.KZ.COM.SzvmRsvComparator
{
	class SzvmDataGetter
	{
		private readonly XDocument _doc;
		private readonly string _fileName;
		private SzvmHelper.ReportType _reportType;

		internal SzvmDataGetter(string fileName)
		{
			_fileName = fileName;
			_doc = XDocument.Load(fileName);
		}
	
		internal List<ReportItem> GetData()
		{
			FileInfo fi = new FileInfo(_fileName);
			_reportType = SzvmHelper.GetReportTypeSzvm(fi);

			int reportMonthAbs = SzvmHelper.ReportMonthAbs(fi);

			List<PersonItem> personData = GetPersonData();

			// GetPersonData returns null only when the document has no root; a file with no
			// complete person entries yields an empty list instead.
			if (personData == null)
				throw new Exception("В файле СЗВ-М \"" + _fileName + "\" нет данных о сотрудниках");

            // Every item gets the same one-month period; e.g. if reportMonthAbs maps to a date in
            // month 5, each person's period runs from the first to the last day of month 5.
            var list = personData.Select(
                personItem =>
                    new ReportItem
                    {
                        Period =
                            new DateRange(
                                DateTimeHelpers.AbsMonthToDate(reportMonthAbs).ToFirstDayInMonth(),
                                DateTimeHelpers.AbsMonthToDate(reportMonthAbs).ToLastDayInMonth()),
                        PersonItem = personItem,
                        SourceFileName = _fileName,
                        DataType = ReportItem.ReportDataType.Szvm
                    }).ToList();
            return list;
		}

		internal List<PersonData> GetDataInCollection(List<PersonData> listPersonData)
		{
			FileInfo fi = new FileInfo(_fileName);
			_reportType = SzvmHelper.GetReportTypeSzvm(fi);

			int reportMonthAbs = SzvmHelper.ReportMonthAbs(fi);

			var rangeReportPeriod = new DateRange(
                DateTimeHelpers.ToFirstDayInMonth(DateTimeHelpers.AbsMonthToDate(reportMonthAbs)),
                DateTimeHelpers.ToLastDayInMonth(DateTimeHelpers.AbsMonthToDate(reportMonthAbs)));

			if (_doc.Root == null)
				return null;


			// Element names carry the namespaces from SzvmHelper, so elements in any other
			// namespace are not found.
			var persons = _doc.Descendants(SzvmHelper.DefaultNameSpace + "ЗЛ");

			foreach (XElement person in persons)
			{

				// Missing elements become empty strings, and the SNILS passes through
				// MakeGoodSnils in the PersonData setter, so the matching below compares
				// normalised values.
				PersonData p;

				// вытаскиваем СНИЛС	
				var currentPersonData = new PersonData(
					person.Descendants(SzvmHelper.DefaultNameSpace + "СНИЛС").FirstOrDefault()?.Value ?? "",
					person.Descendants(SzvmHelper.PersDataNameSpace + "Фамилия").FirstOrDefault()?.Value ?? "",
					person.Descendants(SzvmHelper.PersDataNameSpace + "Имя").FirstOrDefault()?.Value ?? "",
					person.Descendants(SzvmHelper.PersDataNameSpace + "Отчество").FirstOrDefault()?.Value ?? "");

				if (_reportType != SzvmHelper.ReportType.Cancel)
				{
					// An existing person keeps their first-seen name and only gains this month in
					// SzvmPeriod, tagged with the file name; a new person is appended to the
					// caller's list.
					if (listPersonData.Exists(x => x.Snils == currentPersonData.Snils))
					{
						p = listPersonData.Find(x => x.Snils == currentPersonData.Snils);
					}
					else
                    {
                        p = currentPersonData;

                        listPersonData.Add(p);
                    }
                    p.SzvmPeriod.Add(rangeReportPeriod, _fileName);
				}
				else
				{
					// A cancelling report only narrows SzvmPeriod of people already in the list;
					// anyone not yet present is skipped, so a cancel merged before its original
					// has no effect.
					p = listPersonData.Find(x => x.Snils == currentPersonData.Snils);
					if (p == null)
					{
						continue;
					}
                    p.SzvmPeriod.Exclude(rangeReportPeriod);
    			}
			}

			return listPersonData;
		}

        private List<PersonItem> GetPersonData()
		{
			if (_doc.Root == null)
				return null;

			// A person is kept only when surname, name, patronymic and СНИЛС elements all exist;
			// the Fio is upper-cased with the invariant culture and the SNILS normalised as in
			// PersonData.
			return (((from person in _doc.Descendants(SzvmHelper.DefaultNameSpace + "ЗЛ")
					  let fam = person.Descendants(SzvmHelper.PersDataNameSpace + "Фамилия").FirstOrDefault()
					  where fam != null
					  let im = person.Descendants(SzvmHelper.PersDataNameSpace + "Имя").FirstOrDefault()
					  where im != null
					  let otch = person.Descendants(SzvmHelper.PersDataNameSpace + "Отчество").FirstOrDefault()
					  where otch != null
					  let snils = person.Descendants(SzvmHelper.DefaultNameSpace + "СНИЛС").FirstOrDefault()
					  where snils != null
					  select new PersonItem
								 {
									 Fio = (fam.Value + " " + im.Value + " " + otch.Value).ToUpperInvariant(),
									 Snils = PersonData.MakeGoodSnils(snils.Value)
								 }))).ToList();
		}
	}
}

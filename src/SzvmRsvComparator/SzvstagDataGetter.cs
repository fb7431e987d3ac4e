/*
 * Merges the СтажевыйПериод entries of one Szvstag XML file into a shared PersonData list,
 * matching people by normalised SNILS and appending each new person once. Only periods that
 * overlap the requested range are kept, each tagged with the file name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using TelnoVik.KZ.Core;

namespace TelnoVik.KZ.COM.SzvmRsvComparator
{
	class SzvstagDataGetter
	{
		private readonly XDocument _doc;
		private readonly string _fileName;
		private SzvstagHelper.ReportType _reportType;
		private readonly DateRange _requestedPeriod;
		private readonly DateRange _reportPeriod;

		internal SzvstagDataGetter(string fileName, DateRange requestedPeriod)
		{
			_fileName = fileName;
			_requestedPeriod = requestedPeriod;
			_reportPeriod = SzvstagHelper.ReportPeriodSzvstag(new FileInfo(_fileName));
			_doc = XDocument.Load(fileName);
		}

		internal List<PersonData> GetDataInCollection(List<PersonData> listPersonData)
		{
			FileInfo fi = new FileInfo(_fileName);
			_reportType = SzvstagHelper.GetReportTypeSzvstag(fi);

			if (_doc.Root == null)
				return null;

			var persons = _doc.Descendants(SzvstagHelper.DefaultNameSpace + "ЗЛ");

			foreach (XElement person in persons)
			{
				PersonData p;

				var currentPersonData = new PersonData(
					person.Descendants(SzvstagHelper.DefaultNameSpace + "СНИЛС").FirstOrDefault()?.Value ?? "",
					person.Descendants(SzvstagHelper.PersDataNameSpace + "Фамилия").FirstOrDefault()?.Value ?? "",
					person.Descendants(SzvstagHelper.PersDataNameSpace + "Имя").FirstOrDefault()?.Value ?? "",
					person.Descendants(SzvstagHelper.PersDataNameSpace + "Отчество").FirstOrDefault()?.Value ?? "");

				// An existing person keeps their first-seen name; periods from this file go to
				// whichever entry the SNILS matches.
				if (listPersonData.Exists(x => x.Snils == currentPersonData.Snils))
				{
					p = listPersonData.Find(x => x.Snils == currentPersonData.Snils);
				}
				else
				{
					p = currentPersonData;
					listPersonData.Add(p);
				}

				AddPeriods(person, p.SzvstagPeriod);
			}

			return listPersonData;
		}

		private void AddPeriods(XElement person, DateRangeCollection<string> periods)
		{
			// Each СтажевыйПериод must hold a Период with both С and По elements, each looked up
			// in its own namespace; entries lacking any of them are skipped silently.
			IEnumerable<XElement> xPeriodCodes = person.Descendants(SzvstagHelper.DefaultNameSpace + "СтажевыйПериод");

			foreach (XElement item in xPeriodCodes)
			{
				XElement xPeriod = item.Descendants(SzvstagHelper.IndDataNameSpace + "Период").FirstOrDefault();
				if (xPeriod != null)
				{
					var xPeriodBegin = xPeriod.Descendants(SzvstagHelper.PersDataNameSpace + "С").FirstOrDefault();
					var xPeriodEnd = xPeriod.Descendants(SzvstagHelper.PersDataNameSpace + "По").FirstOrDefault();
					if (xPeriodBegin != null && xPeriodEnd != null)
					{
						// DateTime.Parse uses the current culture and throws on a value it cannot
						// read, which stops the whole merge.
						var period = new DateRange(DateTime.Parse(xPeriodBegin.Value), DateTime.Parse(xPeriodEnd.Value));

						// The whole period from the file is passed on, not its intersection with
						// the requested range; e.g. a period of months 1 to 12 checked against
						// months 4 to 6 is passed as months 1 to 12.
						if (DateRange.IsOverlaps(period, _requestedPeriod))
							periods.Add(period, _fileName);
					}
				}
			}
		}
	}
}

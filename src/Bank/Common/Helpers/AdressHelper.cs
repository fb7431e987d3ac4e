/*
 * Converts an IAdres into two output shapes: an XElement tree and a БанкТипАдрес object for the 1C
 * export. For each address level, the value comes from GetAdres with a level key and "ЗНАЧ", and
 * the abbreviation comes from the same key with "ТИП". The two methods differ in which parts they
 * leave out.
 */
using System.Xml.Linq;
using TelnoVik.KZ.COM.Bank.Common.Fuf_1C;
using usefulLib;

namespace TelnoVik.KZ.COM.Bank.Common.Helpers
{
    /// <summary>
    /// Хелперы для работы с адресом
    /// </summary>
    public static class AdressHelper
    {
        /// <summary>
        /// Преобразует адрес в Xml элемент
        /// </summary>
        public static XElement ToXElement(this IAdres adres, XName elemName)
        {
            // Every child reuses the namespace of elemName, so the whole tree sits in one
            // namespace; a name with no namespace gives unqualified children.
            XNamespace ns = elemName.Namespace;

            // Index, country and region are always written, even when empty, so these elements are
            // present in every result.
            var result = new XElement(elemName,
                new XElement(ns + "Индекс", adres.GetIndex()),
                new XElement(ns + "Страна",
                    new XElement(ns + "СтранаНазвание", adres.GetCountry()),
                    new XElement(ns + "СтранаКод", adres.GetCountryCod())),
                new XElement(ns + "Регион",
                    new XElement(ns + "РегионНазвание", adres.GetAdres("РЕГИОН", "ЗНАЧ")),
                    new XElement(ns + "РегионСокращение", adres.GetAdres("РЕГИОН", "ТИП"))));

            // Whether the district element is written depends on GetDistrict(), but its contents
            // come from GetAdres with the РАЙОН key; city and locality follow the same pattern
            // with their own getters.
            if (!string.IsNullOrEmpty(adres.GetDistrict()))
            {
                result.Add(new XElement(ns + "Район",
                    new XElement(ns + "РайонНазвание", adres.GetAdres("РАЙОН", "ЗНАЧ")),
                    new XElement(ns + "РайонСокращение", adres.GetAdres("РАЙОН", "ТИП"))));
            }

            if (!string.IsNullOrEmpty(adres.GetCity()))
            {
                result.Add(new XElement(ns + "Город",
                    new XElement(ns + "ГородНазвание", adres.GetAdres("ГОРОД", "ЗНАЧ")),
                    new XElement(ns + "ГородСокращение", adres.GetAdres("ГОРОД", "ТИП"))));
            }

            if (!string.IsNullOrEmpty(adres.GetColony()))
            {
                result.Add(new XElement(ns + "НаселенныйПункт",
                    new XElement(ns + "НаселенныйПунктНазвание", adres.GetAdres("НПУНКТ", "ЗНАЧ")),
                    new XElement(ns + "НаселенныйПунктСокращение", adres.GetAdres("НПУНКТ", "ТИП"))));
            }

            // The street is added unconditionally, like the region, and always comes after the
            // optional district, city and locality in element order.
            result.Add(new XElement(ns + "Улица",
                new XElement(ns + "УлицаНазвание", adres.GetAdres("УЛИЦА", "ЗНАЧ")),
                new XElement(ns + "УлицаСокращение", adres.GetAdres("УЛИЦА", "ТИП"))));

            // House, building and flat use IsNullOrEmpty here, so a value made only of spaces is
            // still written. GetAdres_1C uses IsNullOrWhiteSpace and turns that same value into
            // null.
            if (!string.IsNullOrEmpty(adres.GetHouse()))
            {
                result.Add(new XElement(ns + "Дом", adres.GetHouse()));
            }

            if (!string.IsNullOrEmpty(adres.GetBuilding()))
            {
                result.Add(new XElement(ns + "Корпус", adres.GetBuilding()));
            }

            if (!string.IsNullOrEmpty(adres.GetFlat()))
            {
                result.Add(new XElement(ns + "Квартира", adres.GetFlat()));
            }
            return result;
        }

        /// <summary>Возвращает адрес для экспорта в 1С</summary>
        /// <param name="adres">Адрес в формате KZ</param>
        public static БанкТипАдрес GetAdres_1C(IAdres adres)
        {
            // Each part is null when its source is absent. The index needs to be above zero, so 0
            // gives null and 123456 gives "123456". The country needs a code of at least 1, and
            // every text part must be non-blank. Unlike ToXElement, region and street can also be
            // null here.
            var res = new БанкТипАдрес
            {
                Индекс = adres.GetIndex() > 0 ? adres.GetIndex().ToString() : null,
                Страна = adres.GetCountryCod() >= 1 ? new БанкТипСтрана { СтранаНазвание = adres.GetCountry(), СтранаКод = adres.GetCountryCod().ToString() } : null,
                Регион = string.IsNullOrWhiteSpace(adres.GetAdres("РЕГИОН", "ЗНАЧ")) ? null : new БанкТипРегион { РегионНазвание = adres.GetAdres("РЕГИОН", "ЗНАЧ"), РегионСокращение = adres.GetAdres("РЕГИОН", "ТИП") },
                Район = string.IsNullOrWhiteSpace(adres.GetAdres("РАЙОН", "ЗНАЧ")) ? null : new БанкТипРайон { РайонНазвание = adres.GetAdres("РАЙОН", "ЗНАЧ"), РайонСокращение = adres.GetAdres("РАЙОН", "ТИП") },
                Город = string.IsNullOrWhiteSpace(adres.GetAdres("ГОРОД", "ЗНАЧ")) ? null : new БанкТипГород { ГородНазвание = adres.GetAdres("ГОРОД", "ЗНАЧ"), ГородСокращение = adres.GetAdres("ГОРОД", "ТИП") },
                НаселенныйПункт = string.IsNullOrWhiteSpace(adres.GetAdres("НПУНКТ", "ЗНАЧ")) ? null : new БанкТипНаселенныйПункт { НаселенныйПунктНазвание = adres.GetAdres("НПУНКТ", "ЗНАЧ"), НаселенныйПунктСокращение = adres.GetAdres("НПУНКТ", "ТИП") },
                Улица = string.IsNullOrWhiteSpace(adres.GetAdres("УЛИЦА", "ЗНАЧ")) ? null : new БанкТипУлица { УлицаНазвание = adres.GetAdres("УЛИЦА", "ЗНАЧ"), УлицаСокращение = adres.GetAdres("УЛИЦА", "ТИП") },
                Дом = string.IsNullOrWhiteSpace(adres.GetHouse()) ? null : adres.GetHouse(),
                Корпус = string.IsNullOrWhiteSpace(adres.GetBuilding()) ? null : adres.GetBuilding(),
                Квартира = string.IsNullOrWhiteSpace(adres.GetFlat()) ? null : adres.GetFlat()
            };
            return res;
        }
    }
}

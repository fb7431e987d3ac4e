/*
 * Builds the XML texts of the PFR forms SZV-M and SZV-STAZH and the FNS forms RSV, 6-NDFL in two
 * layouts and 2-NDFL from a few figures and persons. Write saves them in the encoding their
 * declaration names. A person is a semicolon-separated string that P splits into fields by
 * position. RsvOf, Ndfl6 and Ndfl6v2021 wrap their body in Fns, which adds the organisation block
 * with the KPP and OKTMO that printed headers show. Call, Get and Set give tests reflective access
 * to the comparators' non-public members.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using TelnoVik.KZ.Core;

namespace TelnoVik.KZ.COM.Tests.Comparators
{
    /// <summary>
    /// Report files in the forms the comparators read. A person is "СНИЛС;Фамилия;Имя;Отчество", followed for SZV-STAZH
    /// by ";from;to" (yyyy-MM-dd) and for RSV by ";month=sum month=sum ..." (the СвВыплМК rows).
    /// </summary>
    internal static class ReportFiles
    {
        /// <summary>
        /// Namespace bound to the УТ prefix in both PFR forms, for the name, SNILS and period
        /// elements.
        /// </summary>
        private const string Ut = "http://пф.рф/унифицированныеТипы/2014-01-01";
        /// <summary>
        /// Namespace bound to the АФ prefix that holds the file's creation time.
        /// </summary>
        private const string Af = "http://пф.рф/АФ";

        /// <summary>
        /// Month and year form the reporting period; type goes into ТипФормы as the tests use it
        /// ("исх", "доп", "отмн"); created goes into the service information.
        /// </summary>
        public static string Szvm(int year, int month, string type, string created, params string[] persons)
        {
            // Each person needs at least four fields: SNILS, surname, name and patronymic.
            var zl = persons.Select(P).Select(p =>
                $"<ЗЛ><ФИО><УТ:Фамилия>{p[1]}</УТ:Фамилия><УТ:Имя>{p[2]}</УТ:Имя><УТ:Отчество>{p[3]}</УТ:Отчество></ФИО><СНИЛС>{p[0]}</СНИЛС></ЗЛ>");
            return "<?xml version=\"1.0\" encoding=\"UTF-8\"?>" +
                   $"<ЭДПФР xmlns=\"http://пф.рф/ВС/СЗВ-М/2017-01-01\" xmlns:УТ=\"{Ut}\" xmlns:АФ=\"{Af}\"><СЗВ-М>" +
                   $"<ОтчетныйПериод><Месяц>{month}</Месяц><КалендарныйГод>{year}</КалендарныйГод></ОтчетныйПериод>" +
                   $"<ТипФормы>{type}</ТипФормы><СписокЗЛ>{string.Concat(zl)}</СписокЗЛ></СЗВ-М>" +
                   $"<СлужебнаяИнформация><АФ:ДатаВремя>{created}</АФ:ДатаВремя></СлужебнаяИнформация></ЭДПФР>";
        }

        /// <summary>
        /// Each person needs six fields here, with fields 4 and 5 as the start and end of one stazh
        /// period.
        /// </summary>
        public static string Szvstag(int year, string created, params string[] persons)
        {
            var zl = persons.Select(P).Select(p =>
                $"<ЗЛ><ФИО><УТ:Фамилия>{p[1]}</УТ:Фамилия><УТ:Имя>{p[2]}</УТ:Имя><УТ:Отчество>{p[3]}</УТ:Отчество></ФИО><СНИЛС>{p[0]}</СНИЛС>" +
                $"<СтажевыйПериод><ИС:Период><УТ:С>{p[4]}</УТ:С><УТ:По>{p[5]}</УТ:По></ИС:Период></СтажевыйПериод></ЗЛ>");
            // The reporting period code and form type are fixed at 0; only the year varies.
            return "<?xml version=\"1.0\" encoding=\"UTF-8\"?>" +
                   $"<ЭДПФР xmlns=\"http://пф.рф/ВС/СЗВ-СТАЖ/2017-01-01\" xmlns:УТ=\"{Ut}\" xmlns:ИС=\"http://пф.рф/ВС/типыИС/2017-01-01\" xmlns:АФ=\"{Af}\">" +
                   $"<СЗВ-СТАЖ><ОтчетныйПериод><Код>0</Код><Год>{year}</Год></ОтчетныйПериод><Тип>0</Тип><СведенияОСтаже>{string.Concat(zl)}</СведенияОСтаже></СЗВ-СТАЖ>" +
                   $"<СлужебнаяИнформация><АФ:ДатаВремя>{created}</АФ:ДатаВремя></СлужебнаяИнформация></ЭДПФР>";
        }

        /// <summary>An RSV file: lines 030 and 050 of section 1.1 and section 3 per person (ПризОПС 1; from 2020 the code takes 1 anyway).</summary>
        public static string Rsv(int year, string period, int corr, params string[] persons) =>
            RsvOf(year, period, corr, "ООО Ромашка", "7701234567", 0, 0, persons);

        /// <summary>
        /// s030 goes into ВыплНачислФЛ and s050 into БазНачислСВ of the one OPS block, under a
        /// fixed OKTMO and tariff 01.
        /// </summary>
        public static string RsvOf(int year, string period, int corr, string org, string inn, decimal s030, decimal s050, params string[] persons)
        {
            // Field 4 of each person is required and holds space-separated "month=sum" pairs.
            // "1=100 2=0.00" gives two СвВыплМК rows, months 1 and 2, each with the same sum as
            // payment and OPS base.
            var pers = persons.Select(P).Select(p =>
                $"<ПерсСвСтрахЛиц><ДанФЛПолуч СНИЛС=\"{p[0]}\" ПризОПС=\"1\"><ФИО Фамилия=\"{p[1]}\" Имя=\"{p[2]}\" Отчество=\"{p[3]}\"/></ДанФЛПолуч>" +
                "<СвВыплСВОПС><СвВыпл>" +
                string.Concat(p[4].Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(m => m.Split('='))
                                  .Select(m => $"<СвВыплМК Месяц=\"{m[0]}\" КодКатЛиц=\"НР\" СумВыпл=\"{m[1]}\" ВыплОПС=\"{m[1]}\" НачислСВ=\"0\"/>")) +
                "</СвВыпл></СвВыплСВОПС></ПерсСвСтрахЛиц>");
            // Every RSV file is built with the same form version and KND.
            return Fns("5.02", "1151111", year, period, corr, org, inn,
                "<РасчетСВ><ОбязПлатСВ ОКТМО=\"45382000\"><РасчСВ_ОПС_ОМС ТарифПлат=\"01\"><РасчСВ_ОПС>" +
                $"<ВыплНачислФЛ СумВсегоПер=\"{s030}\"/><БазНачислСВ СумВсегоПер=\"{s050}\"/></РасчСВ_ОПС></РасчСВ_ОПС_ОМС></ОбязПлатСВ>" +
                string.Concat(pers) + "</РасчетСВ>");
        }

        /// <summary>6-NDFL from 2021: line 110 and lines 112 and 113 at rate 13.</summary>
        public static string Ndfl6v2021(int year, string period, int corr, string org, string inn, decimal s110, decimal s112, decimal s113) =>
            Fns("5.03", "1151100", year, period, corr, org, inn,
                $"<НДФЛ6.2><РасчСумНал Ставка=\"13\" СумНачислНач=\"{s110}\" СумНачислНачТрД=\"{s112}\" СумНачислНачГПД=\"{s113}\"/></НДФЛ6.2>");

        /// <summary>6-NDFL up to 2020: section 1 at rate 13 (020, 025, 040), 060, 070.</summary>
        public static string Ndfl6(int year, string period, int corr, string org, string inn, decimal s020, decimal s025 = 0, int persons = 1) =>
            Fns("5.02", "1151099", year, period, corr, org, inn,
                $"<НДФЛ6><ОбобщПоказ КолФЛДоход=\"{persons}\" УдержНалИт=\"{s020 * 0.13m:0.##}\" НеУдержНалИт=\"0\" ВозврНалИт=\"0\">" +
                $"<СумСтавка Ставка=\"13\" НачислДох=\"{s020}\" НачислДохДив=\"{s025}\" ВычетНал=\"0\" ИсчислНал=\"{s020 * 0.13m:0.##}\" ИсчислНалДив=\"0\" АвансПлат=\"0\"/>" +
                "</ОбобщПоказ></НДФЛ6>");

        /// <summary>A 2-NDFL certificate (Признак 1) of one person at rate 13 with the year's income.</summary>
        public static string Ndfl2(int year, string number, string org, string inn, string person, decimal income)
        {
            var p = P(person);
            return "<?xml version=\"1.0\" encoding=\"windows-1251\"?>" +
                   $"<Файл ВерсФорм=\"5.06\"><Документ КНД=\"1151078\" ДатаДок=\"01.03.{year + 1}\" НомСпр=\"{number}\" ОтчетГод=\"{year}\" Признак=\"1\" НомКорр=\"00\">" +
                   $"<СвНА ОКТМО=\"45382000\"><СвНАЮЛ НаимОрг=\"{org}\" ИННЮЛ=\"{inn}\" КПП=\"770101001\"/></СвНА>" +
                   $"<ПолучДох ИННФЛ=\"{p[0]}\" Статус=\"1\"><ФИО Фамилия=\"{p[1]}\" Имя=\"{p[2]}\"/></ПолучДох>" +
                   $"<СведДох Ставка=\"13\"><ДохВыч><СвСумДох Месяц=\"01\" КодДоход=\"2000\" СумДоход=\"{income}\"/></ДохВыч>" +
                   $"<СумИтНалПер СумДохОбщ=\"{income}\" НалБаза=\"{income}\" НалИсчисл=\"{income * 0.13m:0.##}\" АвансПлатФикс=\"0\" НалУдерж=\"{income * 0.13m:0.##}\" НалНеУдерж=\"0\"/></СведДох>" +
                   "</Документ></Файл>";
        }

        /// <summary>An FNS report file (windows-1251 as the FNS writes them) with one document.</summary>
        public static string Fns(string version, string knd, int year, string period, int corr, string org, string inn, string body)
        {
            // The document date is 1 February of the next year; period and correction number are
            // written as given.
            return "<?xml version=\"1.0\" encoding=\"windows-1251\"?>" +
                   $"<Файл ВерсФорм=\"{version}\"><Документ КНД=\"{knd}\" Период=\"{period}\" ОтчетГод=\"{year}\" НомКорр=\"{corr}\" ДатаДок=\"01.02.{year + 1}\">" +
                   $"<СвНП ОКТМО=\"45382000\"><НПЮЛ НаимОрг=\"{org}\" ИННЮЛ=\"{inn}\" КПП=\"770101001\"/></СвНП>{body}</Документ></Файл>";
        }

        /// <summary>
        /// Returns the full path for tests that need a FileInfo of the file.
        /// </summary>
        public static string Write(string folder, string name, string text)
        {
            var path = Path.Combine(folder, name);
            // Subfolders in the name, such as "RASCHSV/...", are created first.
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            // FNS texts declare windows-1251 and are written in that code page; the rest are UTF-8
            // without a byte order mark, so bytes and declaration agree.
            var encoding = text.Contains("windows-1251") ? Encoding.GetEncoding(1251) : new UTF8Encoding(false);
            File.WriteAllText(path, text, encoding);
            return path;
        }

        /// <summary>The host's services over the test's KZ_HOME, as DialogsImpl.GetManagersCommon builds them.</summary>
        public static ManagersCommon Managers() => ManagersCommonHelper.CreateManagersCommon(new KZApp(false));

        /// <summary>
        /// Plain split on ';', so a person's fields must not contain semicolons themselves.
        /// </summary>
        private static string[] P(string person) => person.Split(';');

        // The comparators' steps that sit behind their WPF message boxes are reached by name.
        private const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

        /// <summary>
        /// Finds the method by name among public and non-public, instance and static members.
        /// </summary>
        public static object Call(object target, string method, params object[] args)
        {
            try
            {
                return target.GetType().GetMethod(method, Any).Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                // Rethrows the exception from inside the invoked method, so a test sees that
                // exception rather than the reflection wrapper.
                throw e.InnerException;
            }
        }

        public static T Get<T>(object target, string member)
        {
            var type = target.GetType();
            // A property of that name is tried first, then a field; a name matching neither ends
            // in an exception from the null field lookup.
            return (T)(type.GetProperty(member, Any)?.GetValue(target) ?? type.GetField(member, Any).GetValue(target));
        }

        public static void Set(object target, string member, object value)
        {
            var type = target.GetType();
            // Same lookup order as Get: property, then field.
            var property = type.GetProperty(member, Any);
            if (property != null)
                property.SetValue(target, value);
            else
                type.GetField(member, Any).SetValue(target, value);
        }
    }
}

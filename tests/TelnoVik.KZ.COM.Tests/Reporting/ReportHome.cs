/*
 * Gives the reporting tests a shared host folder and the helpers to read back what a job wrote.
 * Create writes the option, enterprise, account list, personal card, insured person and document
 * type files into a new TestKzHome. Table loads a PrnTable from a file written there, NewOutput
 * runs a print and returns the one workbook it added under out, and Open loads that workbook for
 * the Text extension. The remaining helpers reach private fields, methods and
 * CSharpFunctionalExtensions results through reflection.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using TelnoVik.KZ.OfficeInterop;

namespace TelnoVik.KZ.COM.Tests.Reporting
{
    /// <summary>The host's data the reporting tests share, and reading back what the jobs write.</summary>
    internal static class ReportHome
    {
        /// <summary>
        /// The caller disposes the home; values written here, such as CurrentTn=1001, enterprise
        /// [1] and accounts 1001 and 1002, are where the tests' expected cells come from.
        /// </summary>
        public static TestKzHome Create()
        {
            var home = new TestKzHome();
            home.Write("options.ini", "[system]\nCurrentDate=15.01.2025\nCurrentTn=1001\n[fss4]\nzeroInn=0\nROUND_TR=2\n" +
                                      "[pvso]\nCodDisChld=05\nCodFunCost=09\n[egisso]\nOSZCode=6600\n");
            home.Write("enterprises.ini", "[1]\nИМЯП=ООО \"Ромашка\"\nИНН=6658000001\nКОДПОСУЧ=665801001\nФССНОМ=6601234567\nКПОДЧ=66011\n" +
                                          "ИМЯФСС=Отделение фонда\nБАНК=ПАО Банк\nРСЧ=40702810000000000001\nБИК=046577000\nОКТМО=65701000\n" +
                                          "ПИЛФССАВТ=Директор Сидорова М.П.\nПИЛФССТЕЛ=+7(343)123-45-67\nПИЛФССЭЛП=fss@example.ru\n" +
                                          "АДРПФ=г. Екатеринбург\nТЕЛП=+7 (343) 123-45-67\nДОЛЖ=Директор\nРУКПП=Сидорова М.П.\n");
            home.Write("ls_list.txt", "Id;Tn;Snils;Selected;Filter;Access\nid-1;1001;;0;1;All\nid-2;1002;;0;1;All\n");
            // The passport field is a bar-separated record whose first part, 21, is the code
            // listed in refs/typedocs.txt.
            home.Write("LS/1001/kch.txt", "Combine;Field;Date;Value\n0;Kch02_F;;Иванов\n0;Kch03_I;;Иван\n0;Kch06_DatRogd;;12.05.1980\n0;Kch05_Pasport;;21|45 08|123456|15.03.2010|ОВД|770-001|\n");
            home.Write("LS/1002/kch.txt", "Combine;Field;Date;Value\n0;Kch02_F;;Петрова\n0;Kch03_I;;Анна\n0;Kch06_DatRogd;;03.09.1991\n0;Kch05_Pasport;;21|65 12|654321|01.02.2015|УФМС|660-002|\n");
            home.Write("FSS/Sedo/InsuredPersons.ini", "[1001]\nSnils=112-233-445 95\nAdrReg=г. Екатеринбург\n" +
                                                      "AdrRegGuid=0c5b2444-70a0-4932-980c-b4dc0d3f02b5\nAdrAct=г. Москва\n" +
                                                      "[1002]\nSnils=123-456-789 64\nAdrReg=г. Пермь\nAdrRegGuid=1c5b2444-70a0-4932-980c-b4dc0d3f02b5\n");
            home.Write("refs/typedocs.txt", "Code;Name\n21;Паспорт гражданина РФ\n");
            return home;
        }

        /// <summary>
        /// The table is loaded from a file under tables/, so anything the code saves back lands in
        /// that file.
        /// </summary>
        public static usefulLib.PrnTable Table(TestKzHome home, string name, string text) =>
            usefulLib.PrnTable.Load(home.Write("tables/" + name, text));

        /// <summary>Runs the job and gives the one workbook it wrote under KZ_HOME/out.</summary>
        public static string NewOutput(TestKzHome home, Action job)
        {
            var folder = home.PathOf("out");
            // Files already in out are remembered, so output from an earlier print in the same
            // test is not picked up; a missing folder counts as empty.
            var before = Directory.Exists(folder) ? Directory.GetFiles(folder) : new string[0];
            job();
            // The job must have created out; only files new since the snapshot count.
            return Assert1(Directory.GetFiles(folder).Except(before).ToArray());
        }

        private static string Assert1(string[] files)
        {
            // Fails the test unless there is exactly one new file.
            Xunit.Assert.Single(files);
            return files[0];
        }

        public static IWorkbook Open(string path) => new OfficeService().OpenWorkbook(path);

        /// <summary>
        /// The address may be a cell such as K28 or a defined name such as TotalSumRub.
        /// </summary>
        public static string Text(this IWorksheet sheet, string address) => sheet.Range(address).StringValue;

        /// <summary>
        /// Finds only non-public instance fields of the target's runtime type.
        /// </summary>
        public static object Field(object target, string name) =>
            target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);

        public static void SetField(object target, string name, object value) =>
            target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(target, value);

        /// <summary>Calls a private member of the add-in's class (the WPF-free part of a job that WPF stops).</summary>
        public static object Call(Type type, object target, string name, params object[] args) =>
            type.GetMethod(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Static | BindingFlags.Instance)
                .Invoke(target, args);

        /// <summary>The Value of a CSharpFunctionalExtensions result of any type.</summary>
        public static object Value(object result)
        {
            var type = result.GetType();
            // Fails with the result's Error as the message when IsSuccess is false, before Value
            // is read.
            Xunit.Assert.True((bool)type.GetProperty("IsSuccess").GetValue(result), (string)type.GetProperty("Error").GetValue(result));
            return type.GetProperty("Value").GetValue(result);
        }
    }
}

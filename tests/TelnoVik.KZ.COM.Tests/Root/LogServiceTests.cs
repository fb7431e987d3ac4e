/*
 * Checks what the host's event log writes through NLog. Each test builds a LogService from an
 * event mask, a database code and a KZApp, while MemoryLog captures every line so that Events can
 * compare them as text. The event tests cover log-in and log-off, user events added with AddEvent
 * or AddEventS, deleted accounts and filtering by the mask. The timesheet test reads a person,
 * replaces the script answers file and builds a new ScriptHelper, then writes the person so that
 * only the differences are logged. The message tests call LogMessageGenerator's private builders
 * by reflection, passing the parameter arrays the host passes.
 */
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using GlobalDiagnosticsContext = NLog.GlobalDiagnosticsContext;
using TelnoVik.KZ.COM.Checks.Helpers;
using TelnoVik.KZ.COM.CommonLogger;
using TelnoVik.KZ.COM.CommonLogger.Enums;
using TelnoVik.KZ.Common;
using TelnoVik.KZ.Core;
using XMachineLib;
using Xunit;

namespace TelnoVik.KZ.COM.Tests.Root
{
    /// <summary>
    /// The log of the host's events (CommonLogger.LogService), made as DialogsImpl.GetLogger makes it. GetLogger itself
    /// cannot run under Mono: its error branch shows MsgBox, whose result is a WPF type.
    /// </summary>
    public class LogServiceTests
    {
        /// <summary>
        /// Mask for tests that expect every event they raise to be written.
        /// </summary>
        private const LoggingEvents All = (LoggingEvents)8191;

        /// <summary>
        /// The second argument, 7, is the database code the first test expects to find in NLog's
        /// global diagnostics context under DbCode.
        /// </summary>
        private static LogService Logger(LoggingEvents events) => new LogService((int)events, 7, new KZApp(false));

        /// <summary>The lines the LogService logger wrote, without their creation time.</summary>
        private static string[] Events(MemoryLog log) =>
            log.Lines.Where(l => l.Contains("|LogService|")).Select(l => Regex.Replace(l, @"\|CreationDate=[^|]*", "")).ToArray();

        [Fact]
        public void EventsAreWrittenWithTheirPropertiesInTheOrderTheyHappened()
        {
            using (new TestKzHome())
            using (var log = new MemoryLog())
            {
                var logger = Logger(All);

                logger.OnUserLogIn();
                // The array holds the message, then Tn, then additional info; without a fourth
                // element the event type comes out as UserEvent, so this gives
                // EventType=UserEvent|Tn=1001|AdditionalInfo=bank=sber.
                var userEvent = logger.CreateEvent(new object[] { "Выгружен реестр", 1001, "bank=sber" });
                // The fourth element sets the event type explicitly, and a Tn of 0 is written as
                // an empty Tn=.
                logger.AddEventS(logger.CreateEvent(new object[] { "Отчет", 0, "form=6", (int)LoggingEvents.UserEvent }));
                // userEvent is created before the Отчет event but added after it, and the expected
                // lines put it first, so the log follows creation order rather than the order of
                // adding.
                logger.AddEvent(userEvent);
                logger.CommitAll();
                // This array has a different order from CreateEvent's: Tn as a string first, then
                // the message, then the additional info.
                logger.OnLsDeleted(new object[] { "1003", "Удален ЛС", "по заявлению" });
                logger.OnUserLogoff();

                Assert.Equal(new[]
                {
                    "Debug|LogService|Пользователь вошел в КЗ|EventType=UserLogIn|Tn=|AdditionalInfo=",
                    "Debug|LogService|Выгружен реестр|EventType=UserEvent|Tn=1001|AdditionalInfo=bank=sber",
                    "Debug|LogService|Отчет|EventType=UserEvent|Tn=|AdditionalInfo=form=6",
                    "Debug|LogService|Удален ЛС|EventType=LsDeleted|Tn=1003|AdditionalInfo=по заявлению",
                    "Debug|LogService|Пользователь вышел из КЗ|EventType=UserLogoff|Tn=|AdditionalInfo="
                }, Events(log));
                // The value is read after the events are written; MemoryLog.Dispose clears it
                // afterwards.
                Assert.Equal("7", GlobalDiagnosticsContext.Get("DbCode"));
            }
        }

        [Fact]
        public void EventsNotChosenAreNotWritten()
        {
            using (new TestKzHome())
            using (var log = new MemoryLog())
            {
                // Log-in and user events fall outside this mask, so only two of the four calls
                // below may produce lines.
                var logger = Logger(LoggingEvents.UserLogoff | LoggingEvents.LsDeleted);

                logger.OnUserLogIn();
                // Only a message is given, so Tn and additional info are absent; the event is
                // dropped because UserEvent is not in the mask.
                logger.AddEvent(logger.CreateEvent(new object[] { "Отчет" }));
                logger.OnLsDeleted(new object[] { "1003", "Удален ЛС", "" });
                logger.OnUserLogoff();

                // Only the event types are compared, in the order written.
                Assert.Equal(new[] { "LsDeleted", "UserLogoff" }, Events(log).Select(l => Regex.Match(l, "EventType=(\\w+)").Groups[1].Value));
            }
        }

        /// <summary>
        /// The timesheet of January 2025 (absolute month 421) of position 0, as the host's script engine gives it:
        /// day 3 with the mark and hours given, the other days "Я" and 8 hours.
        /// </summary>
        private static string Scripts(string day3Mark, int day3Hours)
        {
            // Worked example: day 3 takes the given mark, and days 1, 2 and 4 to 31 get "Я".
            var marks = string.Concat(Enumerable.Range(1, 31).Select(d => $"<string>{(d == 3 ? day3Mark : "Я")}</string>"));
            var hours = string.Concat(Enumerable.Range(1, 31).Select(d => $"<double>{(d == 3 ? day3Hours : 8)}</double>"));
            // mtek answers the month 421, combines lists position 0 as the only one, and calm for
            // arguments 0 and 421 answers the marks array followed by the hours array.
            return "<scripts>" +
                   "<answer name=\"mtek\"><int>421</int></answer>" +
                   "<answer name=\"P2MES\"><int>0</int></answer><answer name=\"B2MES\"><int>0</int></answer>" +
                   "<answer name=\"combines\"><array of=\"int\"><int>0</int></array></answer>" +
                   $"<answer name=\"calm\" args=\"0,421\"><array><array of=\"string\">{marks}</array><array of=\"double\">{hours}</array></array></answer>" +
                   "</scripts>";
        }

        [Fact]
        public void PersonReadThenWrittenLogsTheTimesheetDaysThatChanged()
        {
            using (var home = new TestKzHome())
            using (var log = new MemoryLog())
            {
                // At the first read every day, day 3 included, is "Я" with 8 hours.
                home.Write("scripts.xml", Scripts("Я", 8));
                var logger = Logger(All);
                logger.OnReadLs(1001);

                // The host's engine answers from the timesheet as it is now; the stand-in reads its answers once, so a
                // new engine stands for the timesheet edited by the user (ScriptHelper keeps one engine for all).
                home.Write("scripts.xml", Scripts("Б", 0));
                new ScriptHelper(new XMachineClass());
                // Person 1002 was never read, so writing it logs nothing.
                logger.OnWriteLs(1002);
                // Only day 3 differs: "Я" becomes "Б" and 8 hours become 0, giving two change
                // lines dated 03.01.2025 (month 421, day 3) with combine=0 from position 0, then
                // the save line itself.
                logger.OnWriteLs(1001);

                Assert.Equal(new[]
                {
                    "Debug|LogService|ЛС прочитан|EventType=ReadLs|Tn=1001|AdditionalInfo=",
                    "Debug|LogService|\"03.01.2025\" изменился символ табеля: \"Я\" -> \"Б\"|EventType=TabelSimsChanged|Tn=1001|AdditionalInfo=combine=0",
                    "Debug|LogService|\"03.01.2025\" изменились часы табеля: 8 -> 0|EventType=TabelHoursChanged|Tn=1001|AdditionalInfo=combine=0",
                    "Debug|LogService|ЛС сохранен|EventType=WriteLs|Tn=1001|AdditionalInfo="
                }, Events(log));
            }
        }
    
        /// <summary>
        /// The message of a change the host reports through OnLsChanged ("message|additional info", or null when none is
        /// logged). OnLsChanged cannot build it under Mono: LogMessageGenerator.GetMessage shows MsgBox on an error, whose
        /// result is a WPF type; the builders behind it are called here as GetMessage calls them.
        /// </summary>
        private static string Message(string builder, params object[] par)
        {
            // The card test writes options.ini into KZ_HOME before calling this, so the options
            // read here carry its pseudo-name and field sections.
            var options = new KZApp(true).GetService<IOptions>();
            var generator = new LogMessageGenerator(options);
            // The builder takes the whole parameter array as its single argument, so par is
            // wrapped in another object array; the flags find the builder whether it is static or
            // an instance method.
            var info = (LogMessageInfo)typeof(LogMessageGenerator).GetMethod(builder, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static)
                .Invoke(generator, new object[] { par });
            // A null result means the change produces no log line.
            return info == null ? null : info.Message + "|" + info.AdditionalInfo;
        }

        /// <summary>
        /// FAM maps to a field with no kchfields entry, so a plain old -&gt; new message is built,
        /// and "Иванов  " against "Иванов" gives null once the trailing spaces are trimmed. BEG
        /// with combine 1 adds "; combine=1". ORG maps to a "dated" field, so the two dates decide
        /// between a changed date, a deleted value and an added value. XYZ has no mapping and gives
        /// null, while IspDoljnIsBaseCombine is described without any mapping.
        /// </summary>
        [Theory]
        [InlineData("FAM", 0, null, null, "Иванов  ", "Петров", "изменилось значение поля \"FAM\" : \"Иванов\" -> \"Петров\"|FAM")]
        [InlineData("FAM", 0, null, null, "Иванов  ", "Иванов", null)]
        [InlineData("BEG", 1, null, null, "01.02.2015", "01.03.2015", "изменилось значение поля \"BEG\" : \"01.02.2015\" -> \"01.03.2015\"|BEG; combine=1")]
        [InlineData("ORG", 0, "01.01.2020", "01.02.2020", "10", "10", " изменили дату начала для поля \"ORG\" у значения \"10\": \"01.01.2020\" -> \"01.02.2020\"|ORG")]
        [InlineData("ORG", 0, "01.01.2020", null, "10", "", "удалили значение поля \"ORG\" с датой начала \"01.01.2020\": \"10\" -> \"\"|ORG")]
        [InlineData("ORG", 0, null, "01.03.2020", "", "20", "добавили значение поля \"ORG\" с датой начала \"01.03.2020\": \"\" -> \"20\"|ORG")]
        [InlineData("IspDoljnIsBaseCombine", 0, null, null, "1", "2", "Изменилась основная должность: id 1->2|IspDoljnIsBaseCombine")]
        [InlineData("XYZ", 0, null, null, "1", "2", null)]
        public void CardChangesAreDescribedByTheWayTheFieldIsKept(string pseudo, int combine, string oldDate, string newDate, string oldValue, string newValue, string expected)
        {
            using (var home = new TestKzHome())
            {
                // Maps card pseudo-names to field names ([kchpseudo]) and field names to the way
                // each is kept ([kchfields]).
                home.Write("options.ini", "[kchpseudo]\nFAM=Kch02_F\nORG=idOrg\nBEG=IspDoljnBeginWork\n[kchfields]\nidOrg=dated\nIspDoljnBeginWork=ispdoljn\n");

                // Parameter order: event name, Tn, combine, pseudo-name, old date, new date, old
                // value, new value.
                Assert.Equal(expected, Message("GetMessage_KchChanged", "KchChanged", "1001", combine, pseudo, oldDate, newDate, oldValue, newValue));
            }
        }

        /// <summary>
        /// An element with month 0 and sum 0 counts as absent: old absent means added, new absent
        /// means deleted, and equal elements give null. Months 421 and 420 print as 01.2025 and
        /// 12.2024, and sums are printed with two decimals.
        /// </summary>
        [Theory]
        [InlineData(421, 421, 100, 421, 420, 200, "изменили сумму с месяцем принадлежности \"01.2025\" и месяцем начисления \"12.2024\": \"100.00\"->\"200.00\"")]
        [InlineData(0, 0, 0, 421, 420, 200, "добавили сумму \"200.00\" с месяцем принадлежности \"01.2025\" и месяцем начисления \"12.2024\"")]
        [InlineData(421, 420, 100, 0, 0, 0, "удалили сумму \"100.00\" с месяцем принадлежности \"01.2025\" и месяцем начисления \"12.2024\"")]
        [InlineData(421, 420, 100, 421, 420, 100, null)]
        public void SumChangesAreDescribedAsAddedDeletedOrChanged(int oldM, int oldMv, double oldSum, int newM, int newMv, double newSum, string expected)
        {
            using (new TestKzHome())
            {
                var oldElem = new SumElem { m = oldM, mv = oldMv, Sum = oldSum };
                var newElem = new SumElem { m = newM, mv = newMv, Sum = newSum };

                // The code is passed as the double 101.0 but appears as "101" in the message and
                // as code=101 in the additional info.
                Assert.Equal(expected == null ? null : "У вида с кодом \"101\" " + expected + "|code=101",
                             Message("GetMessage_SummChanged", "SummChanged", "1001", 0, 101.0, null, null, oldElem, newElem));
            }
        }

        [Fact]
        public void SumChangedInTheHistoryIsDescribedWithItsMonths()
        {
            using (new TestKzHome())
            {
                // The two months follow the code in place of the nulls, and the old and new sums
                // are given as plain doubles rather than as SumElem; the expected text has the
                // same form as in the theory above.
                Assert.Equal("У вида с кодом \"101\" изменили сумму с месяцем принадлежности \"01.2025\" и месяцем начисления \"12.2024\": \"100.00\"->\"150.50\"|code=101",
                             Message("GetMessage_SummChanged", "SummChanged", "1001", 0, 101.0, 421, 420, 100.0, 150.5));
            }
        }
    }
}

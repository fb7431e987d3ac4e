/*
 * This code records user activity in a payroll host as log events. LogService is exposed to COM
 * and turns host notifications into LogEventInfo objects: login, logoff, reading or writing the
 * record for a tn, field changes and deletions. Each event is checked against a LoggingEvents bit
 * mask set at construction, then handed to a LogContext, which stores and commits it. LogLsSession
 * takes a timesheet snapshot for each combine and month through LogLsDataGetter's script calls,
 * and compares it with a later snapshot to emit per-day symbol and hours changes.
 * LogMessageGenerator builds the text and additional info for field, sum, RV and NU changes from
 * positional argument arrays.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using NLog;
using TelnoVik.KZ.Common;
using TelnoVik.KZ.COM.Checks.Helpers;
using TelnoVik.KZ.COM.CommonLogger.Enums;
using TelnoVik.KZ.COM.Bank.Common.Helpers;
using TelnoVik.KZ.Core;
using TelnoVik.KZ.Core.Helpers;
using TelnoVik.KZ.Forms;
using usefulLib;

namespace TelnoVik.KZ.COM.CommonLogger
{
	/// <summary>
	/// AutoDispatch lets COM clients call the public members late-bound through IDispatch, and the
	/// fixed Guid keeps the class identity stable for registration.
	/// </summary>
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.AutoDispatch)]
	[Guid("B7462397-D11F-4A74-8351-9546F579AA8F")]
	public class LogService
	{
		/// <summary>
		/// Created once in the constructor from Kz and the event mask; every add, commit, flush and
		/// session call of this class goes through it.
		/// </summary>
		private LogContext LogContext { get; }
		/// <summary>
		/// Reentrancy guard for OnReadLs: while it is true, another OnReadLs call returns at once
		/// without starting a session.
		/// </summary>
		private bool InReceiveDataMode { get; set; }
		private IKZ Kz { get; }
		/// <summary>
		/// Bit mask of enabled event kinds; AddEvent drops any event whose type is not contained in
		/// it.
		/// </summary>
		private LoggingEvents LoggingEvents { get; }

		/// <summary>
		/// Number of months on each side of the current month that timesheet snapshots cover; it is
		/// passed on every OnReadLs, defaults to 2 and is changed only by
		/// SetTabelMonitorShiftCountMonth.
		/// </summary>
		private int _tabelMonitorShiftCountMonth = 2;

		public LogService(int whatLog, int dbCode, IKZ kz)
		{
			// Puts the database code into NLog's global diagnostics context under "DbCode", so any
			// NLog layout that reads that key can write it.
			NLog.GlobalDiagnosticsContext.Set("DbCode", dbCode.ToString());
			// Enum.Parse on a numeric string gives the value with exactly those bits, even when no
			// single member has that value. For example, "5" yields the flags 1 and 4 together.
			// Text that is not a number or member name throws here.
			LoggingEvents = (LoggingEvents)Enum.Parse(typeof(LoggingEvents), whatLog.ToString(CultureInfo.InvariantCulture));
			Kz = kz;
			LogContext = new LogContext(Kz, LoggingEvents);
		}

		public void OnUserLogIn()
		{
			// The event still passes the mask filter in AddEvent, and it is committed at once.
			AddEvent(new LogEventInfo(LoggingEvents.UserLogIn, "Пользователь вошел в КЗ"));
			CommitAll();
		}

		public void OnUserLogoff()
		{
			AddEvent(new LogEventInfo(LoggingEvents.UserLogoff, "Пользователь вышел из КЗ"));
			CommitAll();
			// Flush is called only here, after the logoff event has already gone through
			// CommitAll.
			LogContext.Flush();
		}

		public void OnReadLs(int tn)
		{
			if (InReceiveDataMode)
				return;
			try
			{
				InReceiveDataMode = true;
				// Starts the per-tn session covering _tabelMonitorShiftCountMonth months around
				// the current one.
				LogContext.InitLogLsSession(tn, _tabelMonitorShiftCountMonth);
				// No CommitAll follows, so the read event waits in the context for the next
				// CommitAll call.
				AddEvent(new LogEventInfo(LoggingEvents.ReadLs, "ЛС прочитан") { Tn = tn });
			}
			catch (Exception ex)
			{
				// The exception is written to the "KZ.USER.Logger" logger and swallowed, so the
				// COM caller gets no error.
				LogManager.GetLogger("KZ.USER.Logger").Error(ex);
			}
			finally
			{
				// Reset in finally, so a failed read cannot leave the guard set and block every
				// later read.
				InReceiveDataMode = false;
			}
		}

		public void OnWriteLs(int tn)
		{
			try
			{
				// When LogContext.CheckTn rejects tn, nothing is generated or committed.
				if (!LogContext.CheckTn(tn))
					return;
				// Timesheet diff events come first, then the session is added and the WriteLs
				// event queued. A single CommitAll then writes them together.
				LogContext.GenerateEvents_TabelChanged();
				LogContext.AddLogLsSession();
				AddEvent(new LogEventInfo(LoggingEvents.WriteLs, "ЛС сохранен") { Tn = tn });
				CommitAll();
			}
			catch (Exception ex)
			{
				LogManager.GetLogger("KZ.USER.Logger").Error(ex);
			}
		}

		public LogEventInfo CreateEvent(object args)
		{
            // The COM caller passes a variant array, seen here as object[]: message, tn,
            // additional info and event code, in that order. Missing trailing items get defaults:
            // null message, tn 0, null info and UserEvent. For example, {"text", 15} gives Tn 15
            // and AdditionalInfo null. The (int) casts unbox, so a boxed double or short at those
            // positions throws InvalidCastException.
            object[] parameters = (object[])args;
            string message = parameters.Length > 0 ? parameters[0].ToString() : null;
            int tn = parameters.Length > 1 ? (int)parameters[1] : 0;
            string additionalInfo = parameters.Length > 2 ? parameters[2].ToString() : null;
            var loggingEvent =
                parameters.Length > 3 ? ((int) parameters[3]).ToEnum(LoggingEvents.UserEvent) : LoggingEvents.UserEvent;
            return new LogEventInfo(loggingEvent, message)
			{
			    Tn = tn,
			    AdditionalInfo = additionalInfo
			};
		}
		/// <summary>
		/// Takes object so COM clients can pass the event they got from CreateEvent as a variant;
		/// any other type throws InvalidCastException.
		/// </summary>
		public void AddEventS(object logEventInfo)
		{
            AddEvent((LogEventInfo)logEventInfo);
		}
		public void AddEvent(LogEventInfo logEventInfo)
		{
			// HasFlag needs every bit of EventType to be in the mask; failing events are dropped
			// with no log.
			if (LoggingEvents.HasFlag(logEventInfo.EventType))
				LogContext.AddEvent(logEventInfo);
		}

        public void OnLsChanged(object args)
        {
            try
            {
                // The array is passed unchanged to LogContext, and errors are logged rather than
                // rethrown.
                LogContext.GenerateEvent_OnLsChanged((object[])args);
            }
            catch (Exception ex)
            {
                LogManager.GetLogger("KZ.USER.Logger").Error(ex);
            }
        }
        
        public void OnLsDeleted(object args)
		{
			try
			{
                // Positional: [0] is the tn, converted through its string form by ToInt; [1] is
                // the message; [2] is the additional info. An array with fewer than three items
                // throws, and the error is logged.
                object[] par = (object[])args;
				AddEvent(new LogEventInfo(LoggingEvents.LsDeleted, par[1].ToString())
				{
				    Tn = par[0].ToString().ToInt(),
				    AdditionalInfo = par[2].ToString()
				});
				CommitAll();
			}
			catch (Exception ex)
			{
				LogManager.GetLogger("KZ.USER.Logger").Error(ex);
			}
		}


		public void CommitAll()
		{
			// HaveData skips the LogContext commit when nothing is pending.
			if (LogContext.HaveData)
				LogContext.CommitAll();
		}

		public void SetTabelMonitorShiftCountMonth(int value)
		{
			_tabelMonitorShiftCountMonth = value;
		}

		/// <summary>
		/// Static and shared by all instances; internal, so other classes in the assembly can log
		/// under the name "LogService".
		/// </summary>
		internal static readonly Logger Logger = LogManager.GetLogger("LogService");
	}


    /// <summary>
    /// Holds the timesheet snapshot for one tn and collects the change events found by comparing it
    /// later.
    /// </summary>
    public class LogLsSession
    {
        /// <summary>
        /// GetTabel reads this on every call, so it must be set before InitTabel; if never set it
        /// stays 0 and only the current month is covered.
        /// </summary>
        public int TabelMonitorShiftCountMonth { get; set; }
        private readonly ILsList _lsList;

        /// <summary>
        /// Filled by InitTabel; GenerateEvents_TabelChanged loops over it, so InitTabel has to run
        /// first.
        /// </summary>
        private List<TabelInfo> OldTabel { get; set; }
        private ScriptHelper ScriptHelper { get; }
        private LoggingEvents LoggingEvents { get; }
        private LogLsDataGetter DataGetter { get; }
        /// <summary>
        /// Generated events build up here; nothing in this class removes them.
        /// </summary>
        public List<LogEventInfo> Events { get; }

        public LogLsSession(int tn, ScriptHelper scriptHelper, ILsList lsList,
            LoggingEvents loggingEvents)
        {
            _lsList = lsList;
            Tn = tn;
            ScriptHelper = scriptHelper;
            LoggingEvents = loggingEvents;
            DataGetter = new LogLsDataGetter(ScriptHelper);
            Events = new List<LogEventInfo>();
        }

        public int Tn { get; }

        List<TabelInfo> GetTabel()
        {
            var tabel = new List<TabelInfo>();
            // Evaluates a script expression through ScriptHelper; mtek comes back as an absolute
            // month number, the form AbsMonthToDate later converts.
            var month = ScriptHelper.Evaluate<int>("return mtek;");
            // The script walks a CombineList iterator and returns its keys as an int array.
            var combines = ScriptHelper.Evaluate<int[]>(
                @"var CL=CreateObject(""CombineList"");
                int combines[CL.Size()];
                var it = CL.CreateIterator();
                int idx = 0;
                for (it.SetBegin(); !it.IsEnd(); it.Next()){combines[idx++] = it.CurKey();}
            return combines;");
            // The window uses the narrower of the two limits on each side. With month 100, shift
            // 2, P2MES 1 and B2MES 3, the start is max(98, 99) = 99 and the end is min(102, 103) =
            // 102. If start ends above end, no months are read.
            int startMonth = Math.Max(month - TabelMonitorShiftCountMonth,
                month - ScriptHelper.Evaluate<int>("return P2MES;"));
            int endMonth = Math.Min(month + TabelMonitorShiftCountMonth,
                month + ScriptHelper.Evaluate<int>("return B2MES;"));
            // One TabelInfo per combine and month, each from its own script call. Two combines and
            // four months give eight entries.
            foreach (var combine in combines)
            for (int mon = startMonth; mon <= endMonth; mon++)
            {
                double[] hours;
                var sims = DataGetter.GetTabel(combine, mon, out hours);
                tabel.Add(new TabelInfo(combine, mon, sims, hours));
            }
            return tabel;
        }

        internal void InitTabel()
        {
            // Taken before the user edits, as the baseline for GenerateEvents_TabelChanged.
            OldTabel = GetTabel();
        }

        public void GenerateEvents_TabelChanged()
        {
            // The fresh snapshot uses the current window. Old months missing from it are skipped,
            // and months only in the new snapshot are never compared.
            var newTabel = GetTabel();

            foreach (TabelInfo oldTabelInfo in OldTabel)
            {
                int combine = oldTabelInfo.Combine;
                int month = oldTabelInfo.Month;
                if (!newTabel.Exists(item => item.Combine == combine && item.Month == month))
                    continue;

                TabelInfo newTabelInfo = newTabel.Find(p => p.Combine == combine && p.Month == month);
                // startDate is day 1 of the snapshot month, so adding i below gives day i+1.
                DateTime startDate = DateTimeHelpers.AbsMonthToDate(month).ToFirstDayInMonth();

                // Sims and Hours have 31 slots each; only the first CountDays slots, one per real
                // day of the month, are compared.
                for (int i = 0; i < DateTimeHelpers.AbsMonthToDate(month).CountDays(); i++)
                {
                    // startDate.Day is 1, so Day + i runs from 1 to the month length and never
                    // leaves the month.
                    string kDate = new DateTime(startDate.Year, startDate.Month, startDate.Day + i).ToKDateString();
                    // The mask is checked per event kind, so a disabled kind produces no events
                    // even when data differ.
                    if (LoggingEvents.HasFlag(LoggingEvents.TabelSimsChanged))
                    {
                        // String inequality here compares the symbol text by value.
                        if (oldTabelInfo.Sims[i] != newTabelInfo.Sims[i])
                        {
                            string info =
                                $"\"{kDate}\" изменился символ табеля: \"{oldTabelInfo.Sims[i]}\" -> \"{newTabelInfo.Sims[i]}\"";
                            Events.Add(new LogEventInfo(LoggingEvents.TabelSimsChanged, info)
                            {
                                Tn = Tn,
                                AdditionalInfo = $"combine={combine}",
                            });
                        }
                    }
                    if (LoggingEvents.HasFlag(LoggingEvents.TabelHoursChanged))
                    {
                        // Differences up to 1e-8 are treated as equal; hours 8 and 8.000000001
                        // give no event.
                        if (Math.Abs(oldTabelInfo.Hours[i] - newTabelInfo.Hours[i]) > 0.00000001)
                        {
                            string info =
                                $"\"{kDate}\" изменились часы табеля: {oldTabelInfo.Hours[i]} -> {newTabelInfo.Hours[i]}";
                            Events.Add(new LogEventInfo(LoggingEvents.TabelHoursChanged, info)
                            {
                                Tn = Tn,
                                AdditionalInfo = $"combine={combine}",
                            });
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Immutable snapshot of one combine and month: 31 symbols and 31 hour values as the script
    /// returned them.
    /// </summary>
    class TabelInfo
    {
        public TabelInfo(int combine, int month, string[] sims, double[] hours)
        {
            Combine = combine;
            Month = month;
            Sims = sims;
            Hours = hours;
        }

        public int Combine { get; }
        public int Month { get; }
        public string[] Sims { get; }
        public double[] Hours { get; }

        /// <summary>
        /// The month number is turned into a date by AbsMonthToDate and shown as MM.yyyy; combine
        /// is shown in decimal.
        /// </summary>
        public override string ToString()
        {
            return
                $"код должности: {Combine:D} месяц: {DateTimeHelpers.AbsMonthToDate(Month):MM.yyyy} табель: {Sims}";
        }
    }

    /// <summary>
    /// Wraps the script call that reads one month's timesheet for one combine.
    /// </summary>
    class LogLsDataGetter
    {
        private readonly ScriptHelper _scriptHelper;

        public LogLsDataGetter(ScriptHelper scriptHelper)
        {
            _scriptHelper = scriptHelper;
        }

        internal string[] GetTabel(int combine, int month, out double[] hours)
        {
            // The script selects combine through a TmpCurCombine object, saves mrasch and calls
            // s50(month). It fills slots below countday from calm and skoljko, and slots at or
            // above it with "" and 0. If mrasch changed, it calls s50 with the saved value to
            // restore it. It then clears tc and returns the two arrays.
            const string code = @"var tc=CreateObject(""TmpCurCombine"");tc.Init(combine);
            int tmpMrasch = mrasch;
            s50(month);
            string sims[31];
            double hours[31];
            for(int i=0;i<31;i++)
            {
               if(i<countday)
               {
                 sims[i]=OemToAnsi(CharAsString(calm[i]));
                 skoljko(hours[i],data,i+1,i+1,rsimv,calm,1);
               }    
               else
               {
                 sims[i]="""";
                 hours[i]=0.;
               }
            }
            if (mrasch != tmpMrasch)
             s50(tmpMrasch);
            tc = 0; 
            var res[2];
            res[0]=sims;
            res[1]=hours; 
            return res;";
            // Alternating name and value, matching the identifiers combine and month that the
            // script reads.
            var args = new object[]
            {
                "combine", combine,
                "month", month,
            };
            // Slot 0 holds the symbols and slot 1 the hours; the casts throw if the script returns
            // other types.
            var res = _scriptHelper.Evaluate<object[]>(code, args);
            hours = (double[])res[1];
            return (string[])res[0];
        }
    }

    /// <summary>
    /// Text and additional info for one change event, as returned by the generator.
    /// </summary>
    class LogMessageInfo
    {
        public readonly string Message;
        public readonly string AdditionalInfo;
        public LogMessageInfo(string message, string additionalInfo)
        {
            Message = message;
            AdditionalInfo = additionalInfo;
        }
    }

    /// <summary>
    /// Options resolves change-field pseudonyms to numbers and field settings for the Kch branch.
    /// </summary>
    class LogMessageGenerator
    {
        private IOptions Options { get; }

        public LogMessageGenerator(IOptions options)
        {
            Options = options;
        }

        /// <summary>
        /// Any unsupported type throws NotImplementedException, and it is caught like every other
        /// exception: shown to the user and turned into null. Callers must therefore handle null,
        /// which the per-type methods also return when nothing changed.
        /// </summary>
        public LogMessageInfo GetMessage(LoggingEvents eventType, object[] par)
        {
            try
            {
                switch (eventType)
                {
                        case LoggingEvents.KchChanged:
                            return GetMessage_KchChanged(par);
                        
                        case LoggingEvents.SummChanged:
                            return GetMessage_SummChanged(par);

                        case LoggingEvents.RvChanged:
                            return GetMessage_RvChanged(par);

                        case LoggingEvents.NuChanged:
                            return GetMessage_NuChanged(par);


                   default:
                        throw new NotImplementedException();
                }
            }
            catch (Exception ex)
            {
                MsgBox.ShowError(ex.AllMessages());
                return null;
            }
        }

        #region функции формирующие информационные сообшения с учетом информации о конкретном событии

        /// <summary>
        /// Layout: [2] message, [3] code as a double, [6] old value, [7] new value. The code goes
        /// through its invariant string, so 123.0 becomes "123" before Atoi.
        /// </summary>
        private static LogMessageInfo GetMessage_NuChanged(object[] par)
        {   
            var par3 = (double) par[3];
            int code = par3.ToString(CultureInfo.InvariantCulture).Atoi();
            var additionalInfo = $"code={code}";

            var message = par[2].ToString();
            // With a null old value, only the message is returned; a non-null old value appends
            // both values, and a null new value prints as empty.
            var valuesInfo = par[6] == null
                ? ""
                : $": \"{par[6]}\"->\"{par[7]}\"";

            return new LogMessageInfo(message + valuesInfo, additionalInfo);
        }

        /// <summary>
        /// Two layouts, chosen by par[4]. When it is null, [6] and [7] are ISumElem objects.
        /// Otherwise [4] and [5] are int months, and [6] and [7] are doubles.
        /// </summary>
        private static LogMessageInfo GetMessage_RvChanged(IList<object> par)
        {
            var par3 = (double) par[3];
            int code = par3.ToString(CultureInfo.InvariantCulture).Atoi();
            var additionalInfo = $"code={code}";

            if (par[4] == null)
            {
                //ситуация когда мы работаем не в исторических данных

                var oldSumElem = par[6] as ISumElem;
                var newSumElem = par[7] as ISumElem;

                // If [6] or [7] is not an ISumElem, "as" gives null and this line throws;
                // GetMessage then catches it.
                string oldM = ((int) oldSumElem.m).AbsMonthToDate().ToKMonthString();
                string oldMv = ((int) oldSumElem.mv).AbsMonthToDate().ToKMonthString();

                string newM = ((int) newSumElem.m).AbsMonthToDate().ToKMonthString();
                string newMv = ((int) newSumElem.mv).AbsMonthToDate().ToKMonthString();

                // Deleted is tested before added, so an element with m equal to 0 on both sides
                // counts as deleted. New m 0 means deleted; old m 0 with new m nonzero means
                // added; anything else is a change.
                if (IsElemDeleted(newSumElem, oldSumElem))
                {
                    // Deleting an element whose rv is within 1e-8 of zero produces no message, and
                    // the method returns null.
                    if (Math.Abs(oldSumElem.rv) > 0.00000001)
                    {
                        string msg =
                            $"У вида с кодом \"{par3}\" удалили РВ \"{oldSumElem.rv.ToStringF2()}\" с месяцем принадлежности \"{oldM}\" и месяцем начисления \"{
                                oldMv}\"";
                        return new LogMessageInfo(msg, additionalInfo);
                    }
                }
                else if (IsElemAdded(newSumElem, oldSumElem))
                {
                    if (Math.Abs(newSumElem.rv) > 0.00000001)
                    {
                        string msg =
                            $"У вида с кодом \"{par3}\" добавили РВ \"{newSumElem.rv.ToStringF2()}\" с месяцем принадлежности \"{newM}\" и месяцем начисления \"{
                                newMv}\"";
                        return new LogMessageInfo(msg, additionalInfo);
                    }
                }
                else
                {
                    // The change message uses the new element's months.
                    if (Math.Abs(oldSumElem.rv - newSumElem.rv) > 0.00000001)
                    {
                        string msg =
                            $"У вида с кодом \"{par3}\" изменили РВ с месяцем принадлежности \"{newM}\" и месяцем начисления \"{
                                newMv}\": \"{oldSumElem.rv.ToStringF2()}\"->\"{newSumElem.rv.ToStringF2()}\"";
                        return new LogMessageInfo(msg, additionalInfo);
                    }
                }
            }
            else
            {
                //ситуация когда мы работаем с исторем
                string oldM = ((int) par[4]).AbsMonthToDate().ToKMonthString();
                string oldMv = ((int) par[5]).AbsMonthToDate().ToKMonthString();

                double oldPar = (double) par[6];
                double newPar = (double) par[7];
                if (Math.Abs(oldPar - newPar) > 0.00000001)
                {
                    string msg =
                        $"У вида с кодом \"{par3}\" изменили РВ с месяцем принадлежности \"{oldM}\" и месяцем начисления \"{
                            oldMv}\": \"{oldPar.ToStringF2()}\"->\"{newPar.ToStringF2()}\"";
                    return new LogMessageInfo(msg, additionalInfo);
                }
            }

            // Reached when no branch found a difference larger than 1e-8.
            return null;
        }

        /// <summary>
        /// Same layouts and branches as GetMessage_RvChanged, but compares Sum instead of rv.
        /// </summary>
        private LogMessageInfo GetMessage_SummChanged(IList<object> par)
        {
            var par3 = (double)par[3];
            int code = par3.ToString(CultureInfo.InvariantCulture).Atoi();
            var additionalInfo = $"code={code}";

            if (par[4] == null)
            {
                //ситуация когда мы работаем не в исторических данных

                var oldSumElem = par[6] as ISumElem;
                var newSumElem = par[7] as ISumElem;

                string oldM = ((int) oldSumElem.m).AbsMonthToDate().ToKMonthString();
                string oldMv = ((int) oldSumElem.mv).AbsMonthToDate().ToKMonthString();

                string newM = ((int) newSumElem.m).AbsMonthToDate().ToKMonthString();
                string newMv = ((int) newSumElem.mv).AbsMonthToDate().ToKMonthString();

                if (IsElemDeleted(newSumElem, oldSumElem))
                {
                    if (Math.Abs(oldSumElem.Sum) > 0.00000001)
                    {
                        string msg =
                            $"У вида с кодом \"{par3}\" удалили сумму \"{oldSumElem.Sum.ToStringF2()}\" с месяцем принадлежности \"{oldM}\" и месяцем начисления \"{oldMv}\"";
                        return new LogMessageInfo(msg, additionalInfo);
                    }
                }
                else if (IsElemAdded(newSumElem, oldSumElem))
                {
                    if (Math.Abs(newSumElem.Sum) > 0.00000001)
                    {
                        string msg =
                            $"У вида с кодом \"{par3}\" добавили сумму \"{newSumElem.Sum.ToStringF2()}\" с месяцем принадлежности \"{newM}\" и месяцем начисления \"{newMv}\"";
                        return new LogMessageInfo(msg, additionalInfo);
                    }
                }
                else
                {
                    if (Math.Abs(oldSumElem.Sum - newSumElem.Sum) > 0.00000001)
                    {
                        string msg =
                            $"У вида с кодом \"{par3}\" изменили сумму с месяцем принадлежности \"{newM}\" и месяцем начисления \"{newMv}\": \"{oldSumElem.Sum.ToStringF2()}\"->\"{newSumElem.Sum.ToStringF2()}\"";
                        return new LogMessageInfo(msg, additionalInfo);
                    }
                }
            }
            else
            {
                //ситуация когда мы работаем с исторем
                string oldM = ((int) par[4]).AbsMonthToDate().ToKMonthString();
                string oldMv = ((int) par[5]).AbsMonthToDate().ToKMonthString();

                double oldPar = (double) par[6];
                double newPar = (double) par[7];
                if (Math.Abs(oldPar - newPar) > 0.00000001)
                {
                    string msg =
                        $"У вида с кодом \"{par3}\" изменили сумму с месяцем принадлежности \"{oldM}\" и месяцем начисления \"{oldMv}\": \"{oldPar.ToStringF2()}\"->\"{newPar.ToStringF2()}\"";
                    return new LogMessageInfo(msg, additionalInfo);
                }
            }

            return null;
        }

        /// <summary>
        /// Only the new element is looked at: an m of 0 marks the element as removed.
        /// </summary>
        private static bool IsElemDeleted(ISumElem newSumElem, ISumElem oldSumElem)
        {
            return newSumElem.m == 0;
        }

        /// <summary>
        /// Only the old element is looked at: an m of 0 marks a newly created element.
        /// </summary>
        private static bool IsElemAdded(ISumElem newSumElem, ISumElem oldSumElemm)
        {
            return oldSumElemm.m == 0;
        }

        /// <summary>
        /// Layout: [2] combine, [3] pseudonym, [4] and [5] old and new start dates, [6] and [7] old
        /// and new values. Values lose trailing spaces, and null values become "".
        /// </summary>
        private LogMessageInfo GetMessage_KchChanged(IList<object> par)
        {                        
            string pseudo = par[3].ToString();
            string oldVal = par[6]?.ToString().TrimEnd() ?? "";
            string newVal = par[7]?.ToString().TrimEnd() ?? "";

            KchNum num = Options.KchNumFromPseudo(pseudo);
            // A pseudonym unknown to Options gives a message only when it starts with
            // "IspDoljnIsBaseCombine", with the pseudonym as additional info; any other returns
            // null.
            if (num == KchNum.no_num)
            {
                if (pseudo.StartsWith("IspDoljnIsBaseCombine"))
                {
                    //это событие о смене основной должности
                    return new LogMessageInfo($"Изменилась основная должность: id {oldVal}->{newVal}", pseudo);
                }
                else
                {
                    return null;
                }
            }

            KchFieldConfig kchFieldConfig = Options.GetKchFieldConfig(num);
            int combine = par[2].ToString().ToInt();
            // The combine is appended only for IspDoljn fields; pseudonym X with combine 7 gives
            // "X; combine=7".
            string additionalInfo = pseudo + (kchFieldConfig.IspDoljn
                ? $"; combine={combine}"
                : string.Empty);
            string kchChangeType = "изменилось значение";
            string newDateInfo = "";
            string valInfo =
                $"\"{oldVal}\" -> \"{newVal}\"";

            // Single-valued fields: an unchanged value logs a warning and produces no event.
            if (kchFieldConfig.FieldKind == KchFieldValKind.single)
            {
                if (oldVal == newVal)
                {
                    logger.Warn($"Значение к.ч. для поля \"{pseudo}\"не изменилось");
                    return null;
                }
            }
            else
            {
                // Dated fields: a null date becomes Consts.EmptyDate before comparison.
                DateTime oldDate = par[4]?.ToString().ToKDate() ?? Consts.EmptyDate;
                DateTime newDate = par[5]?.ToString().ToKDate() ?? Consts.EmptyDate;
                newDateInfo = $"с датой начала \"{newDate.ToKDateString()}\"";
                // Same date and value: no event. Same value with another date: start-date change,
                // showing the two dates. New date not valid: deletion with the old date.
                // Otherwise: a value was added.
                if (oldDate.Equals(newDate))
                {
                    if (oldVal == newVal)
                    {
                        logger.Warn($"Значение к.ч. для поля \"{pseudo}\"не изменилось");
                        return null;
                    }
                }
                else if (oldVal == newVal)
                {
                    kchChangeType = " изменили дату начала для";
                    newDateInfo = $"у значения \"{oldVal}\"";
                    valInfo =
                        $"\"{oldDate.ToKDateString()}\" -> \"{newDate.ToKDateString()}\"";
                }
                else if(!newDate.IsValid())
                {
                    kchChangeType = "удалили значение";
                    newDateInfo = $"с датой начала \"{oldDate.ToKDateString()}\"";
                }
                else
                {
                    kchChangeType = "добавили значение";
                }
            }
            return new LogMessageInfo(
                $"{kchChangeType} поля \"{pseudo}\" {newDateInfo}: {valInfo}",
                additionalInfo);
        }

        /// <summary>
        /// Static and named "KZ.USER.Logger", the same name LogService uses for its error logging.
        /// </summary>
        private static readonly Logger logger = LogManager.GetLogger("KZ.USER.Logger");

        #endregion функции формирующие информационные сообшения с учетом информации о конкретном событии
    }
}

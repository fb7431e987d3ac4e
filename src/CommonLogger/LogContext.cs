/*
 * Buffers log events in memory and writes them through NLog as a batch. Events come in through
 * AddEvent or through a per-Tn LogLsSession: InitLogLsSession creates it, the generate methods
 * fill its Events, and AddLogLsSession moves them into the buffer. CommitAll writes the buffer
 * ordered by CreationDate and then empties it. AddLogLsSession uses the session without a null
 * check, so InitLogLsSession must run first.
 */
using System.Collections.Generic;
using System.Linq;
using NLog;
using NLogLogEventInfo = NLog.LogEventInfo;
using TelnoVik.KZ.Common;
using TelnoVik.KZ.COM.CommonLogger.Enums;
using TelnoVik.KZ.COM.Checks.Helpers;
using TelnoVik.KZ.Core;
using TelnoVik.KZ.COM.Checks;
namespace TelnoVik.KZ.COM.CommonLogger
{
	public class LogContext
	{
		private IOptions Options { get; }
		private LoggingEvents LoggingEvents { get; }
		private ILsList LsList { get; }
		private LogLsSession LogLsSession { get; set; }
		private ScriptHelper ScriptHelper { get; }
		private readonly List<LogEventInfo> _eventList;
		private LogMessageGenerator LogMessageGenerator { get; }
		public bool HaveData { get { return _eventList.Count > 0; } }
		public LogContext(IKZ kz, LoggingEvents loggingEvents)
		{
			LoggingEvents = loggingEvents;
			_eventList = new List<LogEventInfo>();
			LsList = kz.GetService<ILsList>();
			Options = kz.GetService<IOptions>();
			ScriptHelper = new ScriptHelper(kz.GetService<IScriptService>().GetXMachine());
			LogMessageGenerator = new LogMessageGenerator(Options);
		}
		public void AddEvent(LogEventInfo logEventInfo)
		{
			_eventList.Add(logEventInfo);
		}
		/// <summary>
		/// NoSet takes every event; any other value keeps only events whose EventType equals it
		/// exactly, not events that merely share a flag with it.
		/// </summary>
		private void AddEvent(IEnumerable<LogEventInfo> events, LoggingEvents eventType = LoggingEvents.NoSet)
		{
			_eventList.AddRange(eventType == LoggingEvents.NoSet
			                    	? events
			                    	: events.Where(p => p.EventType == eventType));
		}
		public void CommitAll()
		{
			// OrderBy is a stable sort, so events with the same CreationDate keep the order they
			// were added in; the list is cleared only after every write returns.
			foreach (LogEventInfo item in _eventList.OrderBy(p => p.CreationDate))
			{
				WriteEvent(item);
			}
			_eventList.Clear();
		}
		private void WriteEvent(LogEventInfo logEventInfo)
		{
			// Every event is written at Debug level under LogService.Logger's name, and a Tn of
			// zero or less becomes an empty Tn property.
			NLogLogEventInfo eventInfo = new NLogLogEventInfo(LogLevel.Debug, LogService.Logger.Name, logEventInfo.Message)
			{
				Properties =
				{
					{"CreationDate", logEventInfo.CreationDate.ToString("yyyy-MM-dd HH:mm:ss.fff")},
					{"EventType", logEventInfo.EventType.ToString()},
					{"Tn", logEventInfo.Tn > 0 ? logEventInfo.Tn.ToString() : ""},
					{"AdditionalInfo", logEventInfo.AdditionalInfo}
				}
			};
			LogService.Logger.Log(eventInfo);
		}
		public void InitLogLsSession(int tn, int tabelMonitorShiftCountMonth)
		{
			// Replaces any earlier session, so that session's Events are lost unless
			// AddLogLsSession ran first.
			LogLsSession = new LogLsSession(tn, ScriptHelper, LsList, LoggingEvents)
			{
				TabelMonitorShiftCountMonth = tabelMonitorShiftCountMonth
			};
			if (LoggingEvents.HasFlag(LoggingEvents.TabelSimsChanged) ||
			    LoggingEvents.HasFlag(LoggingEvents.TabelHoursChanged))
			{
				LogLsSession.InitTabel();
			}
		}
		public bool CheckTn(int tn)
		{
			return LogLsSession != null && (LogLsSession.Tn == tn);
		}
		public void GenerateEvents_TabelChanged()
		{
			if (LoggingEvents.HasFlag(LoggingEvents.TabelSimsChanged) ||
			    LoggingEvents.HasFlag(LoggingEvents.TabelHoursChanged))
			{
				LogLsSession.GenerateEvents_TabelChanged();
			}
		}
		public void AddLogLsSession()
		{
			AddEvent(LogLsSession.Events);
			LogLsSession.Events.Clear();
		}
		public void Flush()
		{
			LogManager.Flush();
		}
		/// <summary>
		/// par[0] names the event and par[1] holds the Tn. Nothing is added when the event is not
		/// enabled, there is no session or its Tn differs, or the generator returns null.
		/// </summary>
		public void GenerateEvent_OnLsChanged(object[] par)
		{
			LoggingEvents loggingEvent = EnumHelpers.ToEnum<LoggingEvents>(par[0].ToString());
			if (!LoggingEvents.HasFlag(loggingEvent))
			{
				return;
			}
			int tn = StringHelpers.ToInt(par[1].ToString());
			if (!CheckTn(tn))
			{
				return;
			}
			LogMessageInfo logMessageInfo = LogMessageGenerator.GetMessage(loggingEvent, par);
			if (logMessageInfo == null)
			{
				return;
			}
			LogLsSession.Events.Add(new LogEventInfo(loggingEvent, logMessageInfo.Message)
			{
				Tn = tn,
				AdditionalInfo = logMessageInfo.AdditionalInfo
			});
		}
	}
}

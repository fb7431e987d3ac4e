/*
 * A COM-visible log record whose type, message and creation time are fixed when it is built. The
 * public constructor stamps DateTime.Now, sets Tn to 0 and leaves AdditionalInfo null; callers set
 * Tn and AdditionalInfo afterwards, as LogContext does with an object initializer.
 */
using System;
using System.Runtime.InteropServices;
using TelnoVik.KZ.COM.CommonLogger.Enums;
namespace TelnoVik.KZ.COM.CommonLogger
{
	[ClassInterface(ClassInterfaceType.AutoDispatch)]
	[ComVisible(true)]
	[Guid("AE5E885A-C447-4914-9EA4-5799914FCE33")]
	public class LogEventInfo
	{
		public LoggingEvents EventType { get; }
		public string Message { get; }
		public DateTime CreationDate { get; }
		public int Tn { get; set; }
		public string AdditionalInfo { get; set; }
		public LogEventInfo(LoggingEvents eventType, string message)
			: this(eventType, message, DateTime.Now, 0)
		{
		}
		private LogEventInfo(LoggingEvents eventType, string message, DateTime creationDate, int tn)
		{
			AdditionalInfo = null;
			EventType = eventType;
			Message = message;
			CreationDate = creationDate;
			Tn = tn;
		}
	}
}

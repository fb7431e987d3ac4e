// Stand-in for the KZ host's ExceptionHelpers (TelnoVik.KZ.Core): the messages of an exception and its inner ones.
using System;
using System.Collections.Generic;
using System.Linq;

namespace TelnoVik.KZ.Core
{
    public static class ExceptionHelpers
    {
        /// <summary>The messages of the exception and all its inner exceptions, one a line.</summary>
        public static string AllExceptionMessages(this Exception exception)
        {
            return exception == null ? null : string.Join(Environment.NewLine, Messages(exception).Distinct());
        }

        /// <summary>The same text as AllExceptionMessages (called in the static form; the extension form is in Core.Helpers).</summary>
        public static string AllMessages(Exception exception)
        {
            return AllExceptionMessages(exception);
        }

        private static IEnumerable<string> Messages(Exception exception)
        {
            for (var e = exception; e != null; e = e.InnerException)
            {
                if (e is AggregateException aggregate && aggregate.InnerExceptions.Count > 1)
                {
                    foreach (var inner in aggregate.InnerExceptions.SelectMany(Messages))
                        yield return inner;
                    yield break;
                }
                yield return e.Message;
            }
        }
    }
}

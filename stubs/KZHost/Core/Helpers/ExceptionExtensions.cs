// Stand-in for the KZ host's exception extensions (TelnoVik.KZ.Core.Helpers): ex.AllMessages().
using System;

namespace TelnoVik.KZ.Core.Helpers
{
    public static class ExceptionExtensions
    {
        /// <summary>The messages of the exception and all its inner exceptions, one a line.</summary>
        public static string AllMessages(this Exception exception)
        {
            return ExceptionHelpers.AllExceptionMessages(exception);
        }
    }
}

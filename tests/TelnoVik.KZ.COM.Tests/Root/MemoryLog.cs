/*
 * Replaces NLog's configuration for one test with a single in-memory target that receives every
 * level. Dispose drops the configuration and clears the global diagnostics context, so values such
 * as DbCode do not carry into the next test.
 */
using System;
using System.Collections.Generic;
using NLog;
using NLog.Config;
using NLog.Targets;

namespace TelnoVik.KZ.COM.Tests.Root
{
    /// <summary>The host's logging set-up for one test: every message into memory, as "level|logger|message|properties".</summary>
    internal sealed class MemoryLog : IDisposable
    {
        /// <summary>
        /// Each event property is appended as |key=value with empty values kept, which is why
        /// expected lines show Tn= and AdditionalInfo= when empty.
        /// </summary>
        private readonly MemoryTarget _target = new MemoryTarget("memory")
        {
            Layout = "${level}|${logger}|${message}${all-event-properties:format=|[key]=[value]:separator=:includeEmptyValues=true}"
        };

        public MemoryLog()
        {
            var config = new LoggingConfiguration();
            config.AddRuleForAllLevels(_target);
            LogManager.Configuration = config;
        }

        public IList<string> Lines => _target.Logs;

        public void Dispose()
        {
            LogManager.Configuration = null;
            GlobalDiagnosticsContext.Clear();
        }
    }
}

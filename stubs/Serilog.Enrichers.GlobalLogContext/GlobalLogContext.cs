// Replacement of the Serilog.Enrichers.GlobalLogContext package (not served by any registry): the members
// that LiveStats calls. GlobalLogContext.PushProperty adds a property that every event of the process gets,
// on every thread, until the returned handle is disposed; Enrich.FromGlobalLogContext() adds the enricher.
using System;
using System.Collections.Immutable;
using Serilog.Configuration;
using Serilog.Context;
using Serilog.Core;
using Serilog.Events;

namespace Serilog.Context
{
    public static class GlobalLogContext
    {
        private static readonly object Sync = new object();
        private static ImmutableList<Entry> _entries = ImmutableList<Entry>.Empty;

        public static IDisposable PushProperty(string name, object value, bool destructureObjects = false)
        {
            var entry = new Entry(name, value, destructureObjects);
            lock (Sync)
            {
                _entries = _entries.Add(entry);
            }

            return new Handle(entry);
        }

        internal static void Enrich(LogEvent logEvent, ILogEventPropertyFactory propertyFactory)
        {
            var entries = _entries;
            // The latest push of a name wins, as in LogContext.
            for (var i = entries.Count - 1; i >= 0; i--)
            {
                var entry = entries[i];
                logEvent.AddPropertyIfAbsent(propertyFactory.CreateProperty(entry.Name, entry.Value, entry.Destructure));
            }
        }

        // A class, not a record: a handle removes its own entry, not an equal one pushed elsewhere.
        private sealed class Entry
        {
            public Entry(string name, object value, bool destructure)
            {
                Name = name;
                Value = value;
                Destructure = destructure;
            }

            public string Name { get; }

            public object Value { get; }

            public bool Destructure { get; }
        }

        private sealed class Handle : IDisposable
        {
            private Entry _entry;

            public Handle(Entry entry) => _entry = entry;

            public void Dispose()
            {
                lock (Sync)
                {
                    if (_entry == null)
                    {
                        return;
                    }

                    _entries = _entries.Remove(_entry);
                    _entry = null;
                }
            }
        }
    }

    internal sealed class GlobalLogContextEnricher : ILogEventEnricher
    {
        public void Enrich(LogEvent logEvent, ILogEventPropertyFactory propertyFactory) =>
            GlobalLogContext.Enrich(logEvent, propertyFactory);
    }
}

namespace Serilog
{
    public static class GlobalLogContextLoggerConfigurationExtensions
    {
        public static LoggerConfiguration FromGlobalLogContext(this LoggerEnrichmentConfiguration enrich) =>
            enrich.With(new GlobalLogContextEnricher());
    }
}

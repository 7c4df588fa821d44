/*
 * Copies each timed operation's context pairs into log4net's per-thread properties when timing
 * starts and removes them when it ends. Nested timings skip the removal.
 */
using System.Collections.Generic;
using QuadeTra.LiveStats.Instrumentation.Model;
using log4net;

namespace QuadeTra.LiveStats.Instrumentation.Log4Net
{
    public static class Log4NetInstrumentationConfigurationExtensions
    {
        public static InstrumentationConfigurationBuilder WithLog4NetTimingContextThreadStorage(this InstrumentationConfigurationBuilder builder)
        {
            builder.WithOnStartTiming(OnStartTiming);
            builder.WithOnEndTiming(OnEndTiming);
            return builder;
        }

        private static void OnStartTiming(IOperationTiming operationTiming)
        {
            if (operationTiming.Context == null) return;

            foreach (var contextField in operationTiming.Context)
            {
                // Indexer assignment overwrites any value already stored under the same key.
                ThreadContext.Properties[contextField.Key] = contextField.Value;
            }
        }

        private static void OnEndTiming(IOperationTiming operationTiming)
        {
            // A nested timing leaves the keys in place; only a non-nested timing's end removes
            // them.
            if (operationTiming.Context == null || operationTiming.IsNested) return;

            foreach (var contextField in operationTiming.Context)
            {
                ThreadContext.Properties.Remove(contextField.Key);
            }
        }
    }
}

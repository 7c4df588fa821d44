/*
 * Keeps the single configuration that Instrument reads, falling back to the shared Empty
 * configuration while none is set, so readers never get null.
 */
namespace QuadeTra.LiveStats.Instrumentation
{
    internal static class InstrumentationConfigurationStore
    {
        private static InstrumentationConfiguration configuration;

        internal static InstrumentationConfiguration Configuration
        {
            get { return InstrumentationConfigurationStore.configuration ?? InstrumentationConfiguration.Empty; }
            set { InstrumentationConfigurationStore.configuration = value; }
        }
    }
}

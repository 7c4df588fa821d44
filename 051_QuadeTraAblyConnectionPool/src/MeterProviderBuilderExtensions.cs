using OpenTelemetry.Metrics;

namespace QuadeTra.Ably.ConnectionPool
{
    public static class MeterProviderBuilderExtensions
    {
        /// <summary>
        /// Adds the meter named QuadeTra.Ably.ConnectionPool to an OpenTelemetry meter provider and
        /// returns the builder for chaining.
        /// </summary>
        public static MeterProviderBuilder AddAbly(this MeterProviderBuilder builder)
        {
            builder.AddMeter("QuadeTra.Ably.ConnectionPool");
            return builder;
        }
    }
}

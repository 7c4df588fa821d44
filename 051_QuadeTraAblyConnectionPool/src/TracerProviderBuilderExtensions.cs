/*
 * Lets OpenTelemetry tracing listen to the library's ActivitySource, so publish spans are
 * exported.
 */
using OpenTelemetry.Trace;

namespace QuadeTra.Ably.ConnectionPool
{
    public static class TracerProviderBuilderExtensions
    {
        public static TracerProviderBuilder AddAbly(this TracerProviderBuilder builder)
        {
            return builder.AddSource(Constants.ActivitySourceName);
        }
    }
}

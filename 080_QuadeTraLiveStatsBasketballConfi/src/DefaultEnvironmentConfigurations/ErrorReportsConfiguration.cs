/*
 * Supplies error-report upload defaults: a 10 megabyte size limit, 10 upload retries and a retry
 * interval built from 1 with the Seconds extension.
 */
using QuadeTra.LiveStats.Utils.Extensions;

namespace QuadeTra.LiveStats.Basketball.Configuration.DefaultEnvironmentConfigurations;

internal static class ErrorReportsConfiguration
{
    public static Dictionary<string, object> Values()
        => new()
        {
            { "ErrorReportsMaxUploadSizeInMegabytes", 10 },
            { "ErrorReportsUploadMaxRetries", 10 },
            { "ErrorReportsUploadRetryInterval", 1.Seconds() },
        };
}

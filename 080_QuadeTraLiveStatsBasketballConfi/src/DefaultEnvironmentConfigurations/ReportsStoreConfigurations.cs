/*
 * Builds report-storage defaults with the enabled flag from the caller and fixed limits: 1
 * megabyte uploads, 100 retries, a 60-second maximum retry interval and a 60-minute storage
 * timeout.
 */
using QuadeTra.LiveStats.Configuration.Environments;

namespace QuadeTra.LiveStats.Basketball.Configuration.DefaultEnvironmentConfigurations;
internal static class ReportsStoreConfigurations
{
    public static Dictionary<string, object> Values(
        EnvironmentType envType,
        bool isReportsStorageEnabled)
        => new()
        {
            { "IsReportsStorageEnabled", isReportsStorageEnabled },
            { "ReportsMaxUploadSizeInMegabytes", 1 },
            { "ReportsUploadMaxRetries", 100 },
            { "ReportsUploadMaxRetryInterval", TimeSpan.FromSeconds(60) },
            { "ReportsStorageTimeout", TimeSpan.FromMinutes(60) },
        };
}

/*
 * Declares one shared string constant, used as the name of the HTTP client for report uploads.
 */
namespace QuadeTra.LiveStats.ReportingStorage;

public static class Constants
{
    public const string UploadHttpClientName = "reports-upload-client";
}

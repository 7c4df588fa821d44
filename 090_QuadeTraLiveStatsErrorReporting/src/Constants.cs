/*
 * Holds the shared name used to look up the upload HTTP client.
 */
namespace QuadeTra.LiveStats.ErrorReporting;

public static class Constants
{
    public const string UploadHttpClientName = "upload-client";
}

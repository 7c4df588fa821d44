/*
 * Lists why an export can fail: no data, or a write error.
 */
namespace QuadeTra.LiveStats.Basketball.DataTransfer.GameFileHandling
{
    public enum ExportErrorCode
    {
        NoDataToExport,
        ErrorWritingToFile,
    }
}

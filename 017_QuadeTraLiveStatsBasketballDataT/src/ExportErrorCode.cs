/*
 * Error codes that GameFileExportException carries to say why an export failed.
 */
namespace QuadeTra.LiveStats.Basketball.DataTransfer
{
    public enum ExportErrorCode
    {
        NoDataToExport,
        ErrorWritingToFile
    }
}

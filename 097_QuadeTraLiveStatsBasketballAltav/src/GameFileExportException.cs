/*
 * Error codes, plus an exception carrying one, for export failures: a fixture with no local game,
 * or a failed file write.
 */
using System;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataTransfer
{
    public enum ExportErrorCode
    {
        NoDataToExport,
        ErrorWritingToFile
    }

    public class GameFileExportException : Exception
    {
        public ExportErrorCode ErrorCode { get; }

        public GameFileExportException(ExportErrorCode errorCode)
        {
            ErrorCode = errorCode;
        }
    }
}

/*
 * Exception that carries an ExportErrorCode; GameFileExporter throws it with NoDataToExport when
 * there is no local game.
 */
using System;

namespace QuadeTra.LiveStats.Basketball.DataTransfer.GameFileHandling
{
    public class GameFileExportException : Exception
    {
        public ExportErrorCode ErrorCode { get; }

        public GameFileExportException(ExportErrorCode errorCode)
        {
            this.ErrorCode = errorCode;
        }
    }
}

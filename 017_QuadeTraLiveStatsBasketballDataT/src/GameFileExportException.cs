/*
 * Exception that carries an ExportErrorCode and sets no message, so callers read ErrorCode to
 * learn the cause.
 */
using System;

namespace QuadeTra.LiveStats.Basketball.DataTransfer
{
    public class GameFileExportException : Exception
    {
        public GameFileExportException(ExportErrorCode errorCode)
        {
            ErrorCode = errorCode;
        }

        public ExportErrorCode ErrorCode { get; }
    }
}

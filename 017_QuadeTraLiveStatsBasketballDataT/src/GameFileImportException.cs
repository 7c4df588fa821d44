/*
 * Exception that carries an ImportErrorCode and sets no message, so callers read ErrorCode to
 * learn the cause.
 */
using System;

namespace QuadeTra.LiveStats.Basketball.DataTransfer
{
    public class GameFileImportException : Exception
    {
        public GameFileImportException(ImportErrorCode errorCode)
        {
            ErrorCode = errorCode;
        }

        public ImportErrorCode ErrorCode { get; }
    }
}

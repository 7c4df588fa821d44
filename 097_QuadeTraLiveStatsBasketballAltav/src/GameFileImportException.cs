/*
 * Error codes, plus an exception carrying one, for import failures: an unreadable file, or a
 * fixture already present locally.
 */
using System;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataTransfer
{
    public enum ImportErrorCode
    {
        FileIsInvalid,
        GameAlreadyExists
    }

    public class GameFileImportException : Exception
    {
        public ImportErrorCode ErrorCode { get; }

        public GameFileImportException(ImportErrorCode errorCode)
        {
            ErrorCode = errorCode;
        }
    }
}

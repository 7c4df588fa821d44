using System;

namespace QuadeTra.LiveStats.Basketball.DataTransfer.GameFileHandling
{
    /// <summary>
    /// Carries an ImportErrorCode and no message.
    /// </summary>
    public class GameFileImportException : Exception
    {
        public ImportErrorCode ErrorCode { get; }

        public GameFileImportException(ImportErrorCode errorCode)
        {
            ErrorCode = errorCode;
        }
    }
}

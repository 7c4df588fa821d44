/*
 * Exception that GameFileReader throws for truncated input, a header without a version, an
 * unsupported version or a failed version-one deserialization.
 */
using System;

namespace QuadeTra.LiveStats.Basketball.DataTransfer.GameFileHandling
{
    public class GameFileReaderException : Exception
    {
        public GameFileReaderException()
        {
        }

        public GameFileReaderException(string message) : base(message)
        {
        }

        public GameFileReaderException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}

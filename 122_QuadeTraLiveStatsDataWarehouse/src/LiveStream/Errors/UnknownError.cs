/*
 * Error of kind Unknown that keeps the unrecognized original text as its message.
 */
namespace QuadeTra.LiveStats.DataWarehouse.LiveStream.Errors
{
    public sealed class UnknownError : LiveStreamError
    {
        public UnknownError(string message)
            : base(ErrorKind.Unknown, message)
        {
        }
    }
}

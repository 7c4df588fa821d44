/*
 * A live-stream error of kind InvalidMessageFormat that carries whatever message text the caller
 * supplies.
 */
namespace QuadeTra.LiveStats.DataWarehouse.LiveStream.Errors
{
    public sealed class InvalidMessageFormatError : LiveStreamError
    {
        public InvalidMessageFormatError(string errorMessage)
            : base(ErrorKind.InvalidMessageFormat, errorMessage)
        {
        }
    }
}

/*
 * A live-stream error of kind InvalidStreamKey whose user-facing text is fixed in the constructor.
 */
namespace QuadeTra.LiveStats.DataWarehouse.LiveStream.Errors
{
    public sealed class InvalidStreamKeyError : LiveStreamError
    {
        public InvalidStreamKeyError()
            : base(ErrorKind.InvalidStreamKey, "Web Cast is not available for this match.")
        {
        }
    }
}

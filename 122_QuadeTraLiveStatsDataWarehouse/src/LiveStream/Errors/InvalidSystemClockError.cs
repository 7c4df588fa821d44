/*
 * A live-stream error of kind InvalidSystemClock with fixed user-facing text that points the user
 * to a system check.
 */
namespace QuadeTra.LiveStats.DataWarehouse.LiveStream.Errors
{
    public sealed class InvalidSystemClockError : LiveStreamError
    {
        public InvalidSystemClockError()
            : base(ErrorKind.InvalidSystemClock, "System clock is not correct. Run System Check to verify.")
        {
        }
    }
}

/*
 * Base for live-stream errors: an immutable kind plus an optional message. The constructor is
 * protected, so only subclasses create instances.
 */
namespace QuadeTra.LiveStats.DataWarehouse.LiveStream.Errors
{
    public class LiveStreamError
    {
        public ErrorKind ErrorKind { get; }
        public string ErrorMessage { get; }

        protected LiveStreamError(ErrorKind errorKind, string message = null)
        {
            ErrorKind = errorKind;
            ErrorMessage = message;
        }
    }
}

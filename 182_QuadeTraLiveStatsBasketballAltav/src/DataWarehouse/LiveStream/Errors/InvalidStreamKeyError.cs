/*
 * Error raised when the stream key is invalid, with fixed user-facing text.
 */
namespace QuadeTra.LiveStats.Basketball.Altavel.DataWareHouse.LiveStream.Errors
{
	public class InvalidStreamKeyError : LiveStreamError
	{
		public InvalidStreamKeyError()
		    : base(ErrorKind.InvalidStreamKey, "Web Cast is not available for this match.")
		{
		}
	}
}

/*
 * Error for a live stream message whose format is invalid, with caller-supplied text.
 */
namespace QuadeTra.LiveStats.Basketball.Altavel.DataWareHouse.LiveStream.Errors
{
	public class InvalidMessageFormatError : LiveStreamError
	{
		public InvalidMessageFormatError(string errorMessage) 
			: base(ErrorKind.InvalidMessageFormat, errorMessage)
		{
		}
	}
}

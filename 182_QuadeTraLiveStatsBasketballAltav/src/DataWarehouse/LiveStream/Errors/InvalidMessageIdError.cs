/*
 * Error that records a received message id next to the id that was expected. It passes no message
 * text to the base class.
 */
namespace QuadeTra.LiveStats.Basketball.Altavel.DataWareHouse.LiveStream.Errors
{
	public class InvalidMessageIdError : LiveStreamError
	{
		public InvalidMessageIdError(int invalidMessageId, int expectedMessageId)
			: base(ErrorKind.InvalidMessageId)
		{
			InvalidMessageId = invalidMessageId;
			ExpectedMessageId = expectedMessageId;
		}

		public int InvalidMessageId { get; }
		public int ExpectedMessageId { get; }
	}
}

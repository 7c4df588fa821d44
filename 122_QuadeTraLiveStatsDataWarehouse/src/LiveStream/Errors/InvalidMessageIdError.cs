/*
 * A live-stream error of kind InvalidMessageId that has no message text. It records the message id
 * that was received and the id that was expected.
 */
namespace QuadeTra.LiveStats.DataWarehouse.LiveStream.Errors
{
    public sealed class InvalidMessageIdError : LiveStreamError
    {
        public int InvalidMessageId { get; }
        public int ExpectedMessageId { get; }

        public InvalidMessageIdError(int invalidMessageId, int expectedMessageId)
            : base(ErrorKind.InvalidMessageId, null)
        {
            InvalidMessageId = invalidMessageId;
            ExpectedMessageId = expectedMessageId;
        }
    }
}

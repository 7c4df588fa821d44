/*
 * Fixed-message error of kind Timeout, built by ErrorMessageParser for timeout texts.
 */
namespace QuadeTra.LiveStats.DataWarehouse.LiveStream.Errors;

public sealed class TimeoutError : LiveStreamError 
{
    public TimeoutError() 
        : base(ErrorKind.Timeout, $"Stats Engine disconnected due to timeout.") 
    {
    }
}

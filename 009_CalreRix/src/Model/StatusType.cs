/*
 * Connection status values. Connected is explicitly 0, and the other eight follow as 1 through 8.
 */
namespace CalreRix.Model
{
    public enum StatusType
    {
        Connected = 0,
        SendData,
        Disconnecting,
        Disconnected,
        BotNotFound,
        MaxStreamsReached,
        MaxCommandsReached,
        BotNotSendingData,
        NotAuthorized
    }
}

/*
 * Wraps a message with a status that starts as Sending and can later be changed, and captures the
 * wrapped value's runtime type once at construction.
 */
using QuadeTra.LiveStats.InstantMessaging.DataContracts.ClientMessage;

namespace QuadeTra.LiveStats.InstantMessaging.Client;

public sealed record Message
{
    public MessageStatus Status { get; private set; }

    private readonly MessageBase value;
    public MessageBase Value => value;

    private readonly Type type;
    public Type Type => type;

    public Message(MessageBase value)
    {
        this.value = value;
        Status = MessageStatus.Sending;
        // GetType returns the concrete subtype, not MessageBase.
        type = value.GetType();
    }

    public void SetStatus(MessageStatus status)
    {
        Status = status;
    }
}

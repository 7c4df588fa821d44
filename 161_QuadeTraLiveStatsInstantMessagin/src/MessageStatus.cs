/*
 * Message states; every newly constructed Message starts as Sending.
 */
namespace QuadeTra.LiveStats.InstantMessaging.Client;

public enum MessageStatus
{
    Sending,
    Sent,
    Delivered,
    Failed,
}

/*
 * Creates IDataPlatformSubscriber instances with no arguments; each receives its SubscriberContext
 * when SubscribeAsync is called.
 */
namespace QuadeTra.LiveStats.DataPlatform.Subscribers;

public interface IDataPlatformSubscriberFactory
{
    IDataPlatformSubscriber Create();
}

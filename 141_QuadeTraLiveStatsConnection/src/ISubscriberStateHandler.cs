/*
 * Declares the subscribing counterpart to the publish handler: querying a fixture feed's
 * connection state, starting its subscriber scheduler or stopping it, doing either for every feed
 * of a fixture, and raising error and coverage-change events.
 */
using QuadeTra.LiveStats.Connection.Models;
using QuadeTra.LiveStats.Connection.Models.Arguments;
using QuadeTra.LiveStats.Models;

namespace QuadeTra.LiveStats.Connection;

public interface ISubscriberStateHandler : Interfaces.ISubscriberStateHandler
{
    public event EventHandler<ConnectionErrorEventArgs> SubscriberErrorOccurred;
    public event EventHandler<CoverageStatusEventArgs> SubscribableStatusChanged;

	public IConnectionState GetSubscriberState(string fixtureId, FeedType feed);

	public void StartSubscriberScheduler(string fixtureId, FeedType feed);
	public void StopSubscriber(string fixtureId, FeedType feed);
	public void StartAllSubscribersSchedulers(string fixtureId);
	public void StopAllSubscribers(string fixtureId);
}

/*
 * Declares the publishing side of per-fixture, per-feed connection control: reading and replacing
 * publish progress, querying connection state, and starting schedulers or stopping publishes for
 * one feed or all feeds of a fixture. It also raises events on errors and on changes in
 * publishable coverage.
 */
using QuadeTra.LiveStats.Connection.Models;
using QuadeTra.LiveStats.Connection.Models.Arguments;
using QuadeTra.LiveStats.Models;

namespace QuadeTra.LiveStats.Connection;

public interface IPublishStateHandler : Interfaces.IPublishStateHandler
{
    public event EventHandler<ConnectionErrorEventArgs> PublishErrorOccurred;
    public event EventHandler<CoverageStatusEventArgs> PublishableStatusChanged;

	public PublishProgressState GetPublishProgressState(string fixtureId, FeedType feed);
	public void SetPublishProgressState(string fixtureId, FeedType feed, PublishProgressState progressState);

	public IConnectionState GetPublishState(string fixtureId, FeedType feed);

	public void StartPublishScheduler(string fixtureId, FeedType feed);
	public void StopPublish(string fixtureId, FeedType feed);
	public void StartAllPublishSchedulers(string fixtureId);
	public void StopAllPublishes(string fixtureId);
}

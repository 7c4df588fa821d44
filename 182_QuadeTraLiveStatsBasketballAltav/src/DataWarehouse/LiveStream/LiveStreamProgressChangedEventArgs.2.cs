/*
 * Immutable event payload that ties a fixture id to a live stream progress snapshot.
 */
namespace QuadeTra.LiveStats.Basketball.Altavel.DataWareHouse.LiveStream
{
	public class LiveStreamProgressChangedEventArgs
	{
		public LiveStreamProgressChangedEventArgs(string fixtureId, LiveStreamProgress liveStreamProgress)
		{
			FixtureId = fixtureId;
			this.LiveStreamProgress = liveStreamProgress;
		}

		public string FixtureId { get; }
		public LiveStreamProgress LiveStreamProgress { get; }
	}
}

/*
 * Pairs a fixture id with its progress snapshot; both are stored as given, without null checks,
 * and exposed read-only.
 */
namespace QuadeTra.LiveStats.Basketball.DataWarehouse.LiveStream
{
    public class LiveStreamProgressChangedEventArgs
    {
        public LiveStreamProgressChangedEventArgs(string fixtureId, LiveStreamProgress liveStreamProgress)
        {
            FixtureId = fixtureId;
            LiveStreamProgress = liveStreamProgress;
        }

        public string FixtureId { get; }
        public LiveStreamProgress LiveStreamProgress { get; }
    }
}

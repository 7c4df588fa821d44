/*
 * Stands in as an IHeartbeatService whose stop and dispose calls do nothing.
 */
namespace QuadeTra.LiveStats.Basketball.Heartbeat
{
    public class DoNothingHeartbeatService : IHeartbeatService
    {
        public void StopHeartbeat(string fixtureId)
        {
        }

        public void Dispose()
        {
        }
    }
}

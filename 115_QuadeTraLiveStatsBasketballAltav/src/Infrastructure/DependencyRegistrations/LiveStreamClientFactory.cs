/*
 * Builds a new live stream client on each call from the given connection and fixture id, always
 * passing the same 10.Seconds() value.
 */
using QuadeTra.LiveStats.DataWarehouse.LiveStream.Client;
using QuadeTra.LiveStats.Utils.Extensions;
using QuadeTra.Logging;

namespace QuadeTra.LiveStats.Basketball.Altavel.WinDesktopApp.Infrastructure.DependencyRegistrations
{
    public class LiveStreamClientFactory : ILiveStreamClientFactory
    {
        private static readonly ILogger Logger = LoggerManager.GetLogger<LiveStreamClientFactory>();

        public ILiveStreamClient CreateClient(ILiveStreamConnection connection, string fixtureId)
        {
            return new LiveStreamClient(connection, 10.Seconds(), fixtureId);
        }
    }
}

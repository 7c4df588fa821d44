/*
 * Creates a basketball live stream client per fixture, passing a fixed 10.Seconds() value, no
 * informative connection arguments and the system clock.
 */
using System;
using QuadeTra.LiveStats.DataWarehouse.LiveStream.Client;
using QuadeTra.LiveStats.Utils.Extensions;

namespace QuadeTra.LiveStats.Basketball.Altavan.WinDesktopApp.Infrastructure.DependencyRegistrations
{
    class LiveStreamClientFactory : ILiveStreamClientFactory
    {
        public ILiveStreamClient CreateClient(ILiveStreamConnection connection, string fixtureId)
        {
            return new LiveStreamClient(connection, 10.Seconds(), fixtureId, "basketball", (InformativeConnectionArguments)null, TimeProvider.System);
        }
    }
}

/*
 * Subscribes to the time synchronizer's OffsetUpdated event. On each update, it stores the current
 * clock correction and the UTC time of that update in the application settings repository.
 */
using System;
using QuadeTra.LiveStats.LocalStorage.ApplicationSettings;
using QuadeTra.LiveStats.Synchronization.Time;

namespace QuadeTra.LiveStats.DesktopBase.Services;

static class SynchronizerCoordinator
{
    public static void ConfigureLaunchBehavior(
        ISynchronizedTimeProvider synchronizer,
        IApplicationSettingsRepository repository)
    {
        synchronizer.OffsetUpdated += (sender, _) =>
        {
            // If the event is raised by a sender that is not a time provider, it is ignored and
            // nothing is stored.
            if (sender is not ISynchronizedTimeProvider timeProvider)
            {
                return;
            }

            repository.Store(
                "LocalTimeOffset",
                timeProvider.CurrentCorrection.ToString()
            );

            // Uses a fixed format with seven fractional digits and the invariant culture, so the
            // stored text does not depend on the machine's locale.
            repository.Store(
                "LastSyncedTimeAt",
                DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ss.fffffffZ", System.Globalization.CultureInfo.InvariantCulture)
            );

        };
    }
}

/*
 * Declares per-fixture test listing, asynchronous running and cancelling, plus an event for status
 * updates.
 */
using System;
using System.Threading.Tasks;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataContracts.PreMatchTests
{
    public interface IPreMatchTestsRunner
    {
        event EventHandler<PreMatchTestsStatusUpdatedEventArgs> TestsStateChanged;

        Test[] GetTests(string fixtureId);

        Task RunTests(string fixtureId, bool includeInternetSpeedMeasurements);

        void CancelTestsRun(string fixtureId);
    }
}

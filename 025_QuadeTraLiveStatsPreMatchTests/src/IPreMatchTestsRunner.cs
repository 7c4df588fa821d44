#nullable enable

using System;
using System.Threading.Tasks;
using QuadeTra.LiveStats.Utils.PowerManagement;

namespace QuadeTra.LiveStats.PreMatchTests;

public interface IPreMatchTestsRunner
{
    #region Events
    /// <summary>Occurs when the state of the tests change</summary>
    event EventHandler<TestsStateChangedEventArgs>? TestsStateChanged;
    #endregion

    #region Methods
    /// <summary>
    /// Settings are optional, so callers may pass none and get the tests for the given fixture.
    /// </summary>
    Test[] GetOrCreateTests(string fixtureId, PreMatchTestsSettings? createSettings = null);

    PowerSource GetPowerSource();

    /// <summary>
    /// The correlation ID is a caller-chosen Guid that identifies one run of the tests for a
    /// fixture.
    /// </summary>
    Task RunTests(string fixtureId, Guid correlationId);

    /// <summary>
    /// Cancellation is keyed by fixture ID only, not by correlation ID.
    /// </summary>
    void CancelTestsRun(string fixtureId);

    /// <summary>Resets the test for the specified fixture based on fixtureId.</summary>
    void ResetTests(string fixtureId);

    #endregion
}

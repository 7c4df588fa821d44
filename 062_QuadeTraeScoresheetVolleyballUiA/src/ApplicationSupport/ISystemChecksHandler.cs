/*
 * Contract for listing, running and cancelling the pre-match system checks of one fixture.
 */
using System;
using System.Threading.Tasks;
using QuadeTra.LiveStats.PreMatchTests;

namespace QuadeTra.eScoresheet.Volleyball.UiAggregation.ApplicationSupport;

public interface ISystemChecksHandler
{
    Test[] GetSystemChecks(string fixtureId);

    void CancelSystemChecksRun(string fixtureId);
    
    /// <summary>
    /// The correlation id is passed through with the run, tying it to the request that started it.
    /// </summary>
    Task RunSystemChecks(string fixtureId, Guid correlationId);
}

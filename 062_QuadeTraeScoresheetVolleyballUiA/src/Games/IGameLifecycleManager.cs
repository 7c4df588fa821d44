/*
 * Contract for creating, opening, closing and deleting games, for sending commands to them, and
 * for fetching prematch data. Every call carries a correlation id or request metadata, and the
 * asynchronous calls accept a cancellation token.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using QuadeTra.eScoresheet.Volleyball.Prematch.Models;
using QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.Ruleset;
using QuadeTra.LiveStats.DataContracts.Commands;
using QuadeTra.LiveStats.Hubs;

namespace QuadeTra.eScoresheet.Volleyball.UiAggregation.Games;

public interface IGameLifecycleManager
{
    /// <summary>
    /// Returns a string, unlike the other creation methods, which return a plain Task.
    /// </summary>
    Task<string> CreateNewGame(Guid correlationId, string fixtureId, VolleyballDiscipline discipline,
        CancellationToken cancellationToken);

    Task CreateNewTrainingGame(string fixtureId, Guid correlationId, VolleyballDiscipline discipline,
        CancellationToken cancellationToken);

    /// <summary>
    /// Creates a training game from an existing manual game identified by manualGameFixtureId.
    /// </summary>
    Task CreateTrainingGameFromMatchKey(string fixtureId, string manualGameFixtureId, Guid correlationId,
        CancellationToken cancellationToken);

    Task OpenExistingGameWithFixtureId(string fixtureId, Guid correlationId, CancellationToken cancellationToken);

    Task OpenExistingGameWithStreamKey(string streamKey, Guid correlationId, CancellationToken cancellationToken);

    void CloseGame(string fixtureId, Guid correlationId);
    
    void DeleteGame(string fixtureId, Guid correlationId);

    /// <summary>
    /// TCommand needs a public parameterless constructor, so the manager can create the command
    /// itself. The optional initializer then fills in its fields. When no initializer is passed,
    /// the command is sent as constructed.
    /// </summary>
    Task SendCommand<TCommand>(string fixtureId, RequestMetadata requestMetadata, Action<TCommand> commandInitializer = null)
        where TCommand : Command, new();

    Task<PrematchData> GetPrematchData(string streamKey, Guid correlationId, CancellationToken cancellationToken);
}

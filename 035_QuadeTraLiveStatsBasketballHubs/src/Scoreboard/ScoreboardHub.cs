/*
 * Exposes a SignalR hub method that returns the scoreboard view model for a fixture id by asking
 * the shared aggregator, giving clients a current snapshot alongside the updates pushed by the
 * broadcaster.
 */
using QuadeTra.LiveStats.Hubs;
using Microsoft.AspNetCore.SignalR;

namespace QuadeTra.LiveStats.Basketball.Hubs.Scoreboard;

public sealed class ScoreboardHub : Hub<IScoreboardHubClient>
{
    private readonly ScoreboardReadModelAggregator _scoreboardReadModelAggregator;

    public ScoreboardHub(ScoreboardReadModelAggregator scoreboardReadModelAggregator)
    {
        _scoreboardReadModelAggregator = scoreboardReadModelAggregator;
    }

    public ScoreboardViewModel GetScoreboardData(RequestMetadata requestMetadata, string fixtureId) =>
        _scoreboardReadModelAggregator.GetScoreboardViewModel(fixtureId);
}

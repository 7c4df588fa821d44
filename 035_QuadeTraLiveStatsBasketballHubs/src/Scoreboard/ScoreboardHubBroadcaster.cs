/*
 * Pushes scoreboard changes to SignalR clients: the constructor subscribes to the aggregator's
 * StateChanged event, each change is gated by license and ruleset checks, and Dispose removes the
 * subscription.
 */
using QuadeTra.LiveStats.Aggregation;
using QuadeTra.LiveStats.Basketball.Rulesets.Services;
using QuadeTra.LiveStats.Hubs;
using QuadeTra.LiveStats.Licensing.Contracts;
using QuadeTra.LiveStats.Licensing.Extensions;
using QuadeTra.LiveStats.Licensing.Services;
using Microsoft.AspNetCore.SignalR;

namespace QuadeTra.LiveStats.Basketball.Hubs.Scoreboard;

public class ScoreboardHubBroadcaster : HubBroadcaster<ScoreboardHub, IScoreboardHubClient>, IDisposable
{
    private readonly ScoreboardReadModelAggregator _scoreboardReadModelAggregator;
    private readonly IGameRulesetProvider _gameRulesetProvider;
    private readonly IActiveLicenseProvider _activeLicenseProvider;

    public ScoreboardHubBroadcaster(
        IHubContext<ScoreboardHub, IScoreboardHubClient> context,
        ScoreboardReadModelAggregator scoreboardReadModelAggregator, 
        IGameRulesetProvider gameRulesetProvider,
        IActiveLicenseProvider activeLicenseProvider)
        : base(context)
    {
        _scoreboardReadModelAggregator = scoreboardReadModelAggregator;
        _gameRulesetProvider = gameRulesetProvider;
        _activeLicenseProvider = activeLicenseProvider;
        _scoreboardReadModelAggregator.StateChanged += ScoreboardReadModelAggregator_StateChanged;
    }

    /// <summary>
    /// The early return happens only when the license lacks ViewAssistsStats and the fixture's
    /// ruleset also hides player points; if either one allows it, the update is sent. For example,
    /// a license without the option but a ruleset with points visible still broadcasts. The ruleset
    /// is looked up only when the license check fails.
    /// </summary>
    private void ScoreboardReadModelAggregator_StateChanged(object sender, ReadModelChangedEventArgs<ScoreboardValue> e)
    {
        var active = _activeLicenseProvider.GetActiveLicense();
        if (!active.Allow(LicenseOptionName.ViewAssistsStats) &&
            !_gameRulesetProvider.GetGameRuleset(e.FixtureId).Game.Configuration.IsPlayerPointsVisible)
            return;

        CallOnClients(c => c.OnScoreboardUpdated(e.FixtureId, e.ReadModel.Scoreboard));
    }

    public void Dispose()
    {
        // Unsubscribing stops the aggregator from calling into this instance after disposal.
        _scoreboardReadModelAggregator.StateChanged -= ScoreboardReadModelAggregator_StateChanged;
    }
}

/*
 * Reacts to a confirmed coin toss by sending an AddStartingLineupsCommand. If the current gameset
 * number is zero, nothing is sent. If the action log has no LineupAction, the command carries no
 * lineup. Otherwise it carries the latest lineup of each team, with injured, expelled and
 * disqualified players removed.
 */
using QuadeTra.eScoresheet.Volleyball.Domain.Events;
using QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.Common;
using QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.StartingLineups;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.Containers;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.Sanction;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameSetup;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions.Interfaces;
using QuadeTra.LiveStats.Aggregation.Dispatchers;
using QuadeTra.LiveStats.Infrastructure.Commanding;

namespace QuadeTra.eScoresheet.Volleyball.Domain.ProcessManagers;

/// <summary>
/// After a coin toss is confirmed, sends starting lineups that carry over the last recorded lineups.
/// </summary>
public class StartingLineupsProcessManager(ICommandSender commandSender, ISharedActionAggregator actionLogAggregator)
    : ProcessManagerBase(commandSender, actionLogAggregator)
{
    protected override void RegisterEvents(Dispatcher dispatcher)
    {
        base.RegisterEvents(dispatcher);
        dispatcher.Register<GameActionConfirmedEvent>(this, HandleGameActionConfirmedEvent);
    }

    private void HandleGameActionConfirmedEvent(GameActionConfirmedEvent @event)
    {
        if (@event.ActionType != ActionType.CoinToss)
        {
            return;
        }

        SendPendingCommand(null, _ => GetCommand(@event));
    }

    private LiveStats.DataContracts.Commands.Command? GetCommand(VolleyballEvent @event)
    {
        // With a current gameset number of zero the factory returns null, and SendPendingCommand
        // treats that as nothing to send.
        if (SharedValue.Gameset.CurrentGamesetNumber == 0)
        {
            return null;
        }

        // LastOrDefault takes the final lineup action in the order the action log returns them.
        LineupAction lineupAction = SharedValue.ActionLog.GetGameActions<LineupAction>().LastOrDefault();
        if (lineupAction == null)
        {
            // With no earlier lineup, the command's StartingLineup stays null.
            return CreateAddStartingLineupsCommand(@event);
        }

        // Filtering builds new lists, so the lineup lists on the logged action stay unchanged. For
        // example, a six-player lineup with one injured player carries five positions over.
        List<PlayerCourtPosition> team1Lineups = RemoveAllNotValidPlayers(TeamId.TeamOne, lineupAction.TeamOneLineup);
        List<PlayerCourtPosition> team2Lineups = RemoveAllNotValidPlayers(TeamId.TeamTwo, lineupAction.TeamTwoLineup);
        StartingLineupContainer startingLineupContainer = new(team1Lineups, team2Lineups);

        return CreateAddStartingLineupsCommand(@event, startingLineupContainer);
    }

    private LiveStats.DataContracts.Commands.Command? CreateAddStartingLineupsCommand(VolleyballEvent @event,
        StartingLineupContainer? prevGamesetLineups = null)
    {
        return new AddStartingLineupsCommand
        {
            Id = Guid.NewGuid(),
            FixtureId = @event.FixtureId,
            UserId = nameof(StartingLineupsProcessManager),
            CorrelationId = @event.Metadata.CorrelationId,

            StartingLineup = prevGamesetLineups
        };
    }

    private List<PlayerCourtPosition> RemoveAllNotValidPlayers(TeamId teamId, List<PlayerCourtPosition> lineups)
    {
        // A player is kept only if not injured and holding neither an Expulsion nor a
        // Disqualification sanction. The player is looked up again for each condition that gets
        // checked.
        lineups = lineups.Where(player => !GetPlayer(teamId, player.PlayerId).IsInjured
                                          && !GetPlayer(teamId, player.PlayerId).Sanctions
                                              .Contains(SanctionOutcome.Expulsion)
                                          && !GetPlayer(teamId, player.PlayerId).Sanctions
                                              .Contains(SanctionOutcome.Disqualification)).ToList();

        return lineups;
    }

    private Player GetPlayer(TeamId teamId, long playerId)
    {
        // Any team id other than TeamOne reads the team two roster. First throws
        // InvalidOperationException when no player has the given LiveStatsId.
        return teamId != TeamId.TeamOne
            ? SharedValue.Setup.TeamTwoPlayers.First(x => x.Id.LiveStatsId == playerId)
            : SharedValue.Setup.TeamOnePlayers.First(x => x.Id.LiveStatsId == playerId);
    }
}

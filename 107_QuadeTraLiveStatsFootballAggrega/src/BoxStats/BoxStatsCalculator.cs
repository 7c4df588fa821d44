/*
 * Builds box-score statistics for a fixture from its play-by-play actions: team and per-player
 * totals for goals, shots, saves, penalties, cards, corners, fouls and offsides. The public entry
 * points fetch actions from the play-by-play calculator and start from an empty BoxStats whose
 * player rows come from the game setup's active players. Each action is then sent through dynamic
 * dispatch to the ApplyPlayByPlayEvent overload that matches its concrete type. Goalkeeper lookups
 * ask the players-on-pitch aggregator who was in goal at that action's id. Single-snapshot results
 * also get play times for both teams, while per-period results are bucketed by phase without play
 * times.
 */
using QuadeTra.LiveStats.Football.Aggregators.ActionLog;
using QuadeTra.LiveStats.Football.Aggregators.ActionLog.Actions;
using QuadeTra.LiveStats.Football.Aggregators.GameSetup;
using QuadeTra.LiveStats.Football.Aggregators.GameSetup.Models;
using QuadeTra.LiveStats.Football.Aggregators.PlayByPlay;
using QuadeTra.LiveStats.Football.Aggregators.PlayerOnPitchTimeCalculator;
using QuadeTra.LiveStats.Football.Aggregators.PlayersOnPitchCalculator;
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Domain.Events.Cards;
using QuadeTra.LiveStats.Football.Domain.Events.FreeKicks;
using QuadeTra.LiveStats.Football.Domain.Events.Penalties;
using QuadeTra.LiveStats.Football.Domain.Events.Phases;
using QuadeTra.LiveStats.Football.Domain.Events.Shots;
using QuadeTra.LiveStats.Football.Shared;
using Action = QuadeTra.LiveStats.Football.Aggregators.ActionLog.Actions.Action;

namespace QuadeTra.LiveStats.Football.Aggregators.BoxStats;

public abstract class BoxStatsCalculator
{
    private readonly PlayByPlayCalculator playByPlayCalculator;
    private readonly PlayersOnPitchAggregator playersOnPitchAggregator;
    private readonly PlayerPlayTimeCalculator playerPlayTimeCalculator;
    private readonly GameSetupAggregator gameSetupAggregator;

    protected BoxStatsCalculator(
        PlayByPlayCalculator playByPlayCalculator,
        PlayersOnPitchAggregator playersOnPitchAggregator,
        PlayerPlayTimeCalculator playerPlayTimeCalculator,
        GameSetupAggregator gameSetupAggregator)
    {
        this.playByPlayCalculator = playByPlayCalculator;
        this.playersOnPitchAggregator = playersOnPitchAggregator;
        this.playerPlayTimeCalculator = playerPlayTimeCalculator;
        this.gameSetupAggregator = gameSetupAggregator;
    }

    /// <summary>
    /// Whole-fixture stats; the null phase is passed on so play times are computed without a phase
    /// filter.
    /// </summary>
    public BoxStats GetBoxStats(string fixtureId, TimeSpan currentPhaseTime)
    {
        var playByPlay = playByPlayCalculator.GetPlayByPlay(fixtureId);
        return GetBoxStatsFromPlayByPlay(fixtureId, playByPlay, currentPhaseTime, phase: null);
    }

    /// <summary>
    /// The same phase value limits both the actions fetched and the play-time calculation.
    /// </summary>
    public BoxStats GetBoxStats(string fixtureId, TimeSpan currentPhaseTime, Phase phase)
    {
        var playByPlay = playByPlayCalculator.GetPlayByPlay(fixtureId, phase);
        return GetBoxStatsFromPlayByPlay(fixtureId, playByPlay, currentPhaseTime, phase);
    }

    /// <summary>
    /// Uses the half-time action list and fixes the play-time phase to FirstHalf, whatever phase is
    /// current.
    /// </summary>
    public BoxStats GetHalfTimeBoxStats(string fixtureId, TimeSpan currentPhaseTime)
    {
        var playByPlay = playByPlayCalculator.GetHalfTimePlayByPlay(fixtureId);
        return GetBoxStatsFromPlayByPlay(fixtureId, playByPlay, currentPhaseTime, Phase.FirstHalf);
    }

    public BoxStatsByPeriod[] GetBoxStatsByPeriod(string fixtureId)
    {
        var playByPlayEvents = playByPlayCalculator.GetPlayByPlayWithPhaseActions(fixtureId);
        return GetBoxStatsByPeriod(fixtureId, playByPlayEvents);
    }

    public BoxStatsByPeriod[] GetBoxStatsByPeriod(string fixtureId, Phase phase)
    {
        var playByPlayEvents = playByPlayCalculator.GetPlayByPlayWithPhaseActions(fixtureId, phase);
        return GetBoxStatsByPeriod(fixtureId, playByPlayEvents);
    }

    /// <summary>
    /// Each phase gets its own fresh BoxStats, so totals never carry over from one period to the
    /// next. Actions in the GameCompleted phase are dropped. The result is sorted by the Phase
    /// key's default ordering, and only phases that had at least one action appear.
    /// </summary>
    private BoxStatsByPeriod[] GetBoxStatsByPeriod(string fixtureId, IEnumerable<Action> playByPlayEvents)
    {
        var boxStatsByPeriod = new Dictionary<Phase, BoxStats>();

        foreach (var @event in playByPlayEvents.Where(p => p.Phase.Type != PhaseType.GameCompleted))
        {
            // The first action seen for a phase creates that phase's bucket; later actions of the
            // same phase reuse it.
            if (!boxStatsByPeriod.TryGetValue(@event.Phase, out var boxStats))
            {
                boxStats = CreateEmptyBoxStats(fixtureId);
                boxStatsByPeriod.Add(@event.Phase, boxStats);
            }

            ((dynamic)this).ApplyPlayByPlayEvent(fixtureId, (dynamic)@event, boxStats); // Calls a method that accepts the derived type of event, not Action, which represents all derived Actions
        }

        return boxStatsByPeriod
            .OrderBy(p => p.Key)
            .Select(kvp => new BoxStatsByPeriod(kvp.Key, kvp.Value))
            .ToArray();
    }

    /// <summary>
    /// All actions are applied first, and play times are filled in afterwards for TeamOne and then
    /// TeamTwo. Each team's times are computed and written with the same phase and current phase
    /// time.
    /// </summary>
    private BoxStats GetBoxStatsFromPlayByPlay(string fixtureId, Action[] actions, TimeSpan currentPhaseTimeSpan, Phase phase)
    {
        var boxStats = CreateEmptyBoxStats(fixtureId);

        foreach (var action in actions)
        {
            ((dynamic)this).ApplyPlayByPlayEvent(fixtureId, (dynamic)action, boxStats); // Calls a method that accepts the derived type of event, not Action, which represents all derived Actions
        }

        var homePlayersPlayTimes = playerPlayTimeCalculator.CalculatePlayersPlayTimes(fixtureId, currentPhaseTimeSpan, phase, TeamId.TeamOne);
        playerPlayTimeCalculator.FillBoxStatsPlayerPlayTimes(fixtureId, phase, currentPhaseTimeSpan, boxStats, TeamId.TeamOne, homePlayersPlayTimes);

        var awayPlayersPlayTimes = playerPlayTimeCalculator.CalculatePlayersPlayTimes(fixtureId, currentPhaseTimeSpan, phase, TeamId.TeamTwo);
        playerPlayTimeCalculator.FillBoxStatsPlayerPlayTimes(fixtureId, phase, currentPhaseTimeSpan, boxStats, TeamId.TeamTwo, awayPlayersPlayTimes);

        return boxStats;
    }

    private void ApplyPlayByPlayEvent(string fixtureId, Action @event, BoxStats boxStats)
    {
        // This method is called when there are events without a specific overload in this class. These events can be safely ignored.
    }

    /// <summary>
    /// Goals whose GoalForTeam is None change nothing. Goals against and shots faced are charged to
    /// GoalForTeam's stats, while goal, shot and scorer credit goes to its opponent.
    /// </summary>
    private void ApplyPlayByPlayEvent(string fixtureId, Goal goal, BoxStats boxStats)
    {
        if (goal.GoalForTeam == TeamId.None)
        {
            return;
        }

        var teamBoxStats = boxStats.GetTeamBoxStats(goal.GoalForTeam.Opponent());
        var opponentBoxStats = boxStats.GetTeamBoxStats(goal.GoalForTeam);
        // If no goalkeeper is found at this action id, or the id is not among the player rows,
        // only the team totals for goals against and shots faced change.
        var goalkeeperId = GetGoalkeeperOnPitch(fixtureId, goal.Id, opponentBoxStats.TeamId);
        var opponentGoalkeeperStats = opponentBoxStats.PlayersStats.FirstOrDefault(p => p.PlayerId == goalkeeperId);

        opponentBoxStats.GoalsAgainst++;
        opponentBoxStats.ShotsFaced++;

        if (opponentGoalkeeperStats is not null)
        {
            opponentGoalkeeperStats.GoalsAgainst++;
            opponentGoalkeeperStats.ShotsFaced++;
        }

        // An own goal adds only OwnGoalsFor to the other side and gives no shot, scorer or assist
        // credit. The conceding side has already been charged a goal against and a shot faced.
        if (goal.IsOwnGoal())
        {
            teamBoxStats.OwnGoalsFor++;
            return;
        }

        teamBoxStats.Goals++;
        teamBoxStats.ShotOnGoal++;
        teamBoxStats.TotalShots++;

        if (goal.Scorer is not null)
        {
            // First throws if the scorer is not among the active players the stats were created
            // with.
            var scorerStats = teamBoxStats.PlayersStats.First(p => p.PlayerId == goal.Scorer.PlayerId);
            scorerStats.Goals++;
            scorerStats.ShotOnGoal++;
            scorerStats.TotalShots++;
        }

        // Each non-null assist adds one to both the team total and the player total of the
        // assisting player's own team.
        AddAssist(boxStats, goal.Assist);
        AddAssist(boxStats, goal.SecondAssist);
    }

    /// <summary>
    /// Null means there was no such assist and nothing is counted. First throws if the player has
    /// no row in that team's stats.
    /// </summary>
    private static void AddAssist(BoxStats boxStats, TeamPlayer teamAssistPlayer)
    {
        if (teamAssistPlayer is null)
        {
            return;
        }

        var assistTeamStats = boxStats.GetTeamBoxStats(teamAssistPlayer.TeamId);
        var playerAssistStats = assistTeamStats.PlayersStats.First(p => p.PlayerId == teamAssistPlayer.PlayerId);
        assistTeamStats.Assists++;
        playerAssistStats.Assists++;
    }

    /// <summary>
    /// A penalty counts as a shot for the awarded team and a shot faced for the opponent. Example
    /// for a saved kick: the outcome is not ShotOff, so onTarget is 1, goalScored is 0 and saved is
    /// 1. The awarded team gets PenaltyKicks +1, TotalShots +1 and ShotOnGoal +1, and the opponent
    /// gets TotalSavedShots +1 and ShotsFaced +1.
    /// </summary>
    private void ApplyPlayByPlayEvent(string fixtureId, Penalty penalty, BoxStats boxStats)
    {
        var teamBoxStats = boxStats.GetTeamBoxStats(penalty.PenaltyAwardedTeam);
        var opponentTeamBoxStats = boxStats.GetTeamBoxStats(penalty.PenaltyAwardedTeam.Opponent());
        var goalScored = penalty.ResultsInGoal ? 1 : 0;
        var onTarget = penalty.Outcome != PenaltyOutcome.ShotOff ? 1 : 0;

        teamBoxStats.PenaltyKicks++;
        teamBoxStats.PenaltyGoals += goalScored;
        teamBoxStats.TotalShots++;
        teamBoxStats.ShotOnGoal += onTarget;

        if (penalty.PenaltyTakerId is not null)
        {
            var player = teamBoxStats.PlayersStats.First(p => p.PlayerId == penalty.PenaltyTakerId);
            player.PenaltyKicks++;
            player.PenaltyGoals += goalScored;
            player.TotalShots++;
            player.ShotOnGoal += onTarget;
        }

        // Penalties where CausedByCard() is true add no foul counts. A foul with no committer id
        // is booked as a team foul instead of a player foul.
        if (penalty is { FoulCommitted: true } && !penalty.CausedByCard())
        {
            opponentTeamBoxStats.FoulsCommitted++;

            if (penalty.FoulCommitterId is not null)
            {
                opponentTeamBoxStats.PlayersStats.First(p => p.PlayerId == penalty.FoulCommitterId).FoulsCommitted++;
            }
            else
            {
                opponentTeamBoxStats.TeamFoulsCommitted++;
            }

            teamBoxStats.FoulsSuffered++;

            if (penalty.FoulAgainstPlayerId is not null)
            {
                teamBoxStats.PlayersStats.First(p => p.PlayerId == penalty.FoulAgainstPlayerId).FoulsSuffered++;
            }
        }

        // A handball adds a foul committed to the opponent but no foul suffered to the awarded
        // team.
        if (penalty is { IsHandball: true } && !penalty.CausedByCard())
        {
            opponentTeamBoxStats.FoulsCommitted++;

            if (penalty.FoulCommitterId is not null)
            {
                opponentTeamBoxStats.PlayersStats.First(p => p.PlayerId == penalty.FoulCommitterId).FoulsCommitted++;
            }
            else
            {
                opponentTeamBoxStats.TeamFoulsCommitted++;
            }
        }

        var saved = penalty.WasSaved ? 1 : 0;
        var goalForenstOponner = penalty.ResultsInGoal ? 1 : 0;

        opponentTeamBoxStats.TotalSavedShots += saved;
        opponentTeamBoxStats.GoalsAgainst += goalForenstOponner;
        opponentTeamBoxStats.ShotsFaced++;

        // With no goalkeeper on the pitch only team totals change. When an id is returned, First
        // throws if that keeper has no player row.
        var opponentGoalkeeperId = GetGoalkeeperOnPitch(fixtureId, penalty.Id, opponentTeamBoxStats.TeamId);

        if (opponentGoalkeeperId is not null)
        {
            var opponentGoalkeeperStats = opponentTeamBoxStats.PlayersStats.First(p => p.PlayerId == opponentGoalkeeperId);
            opponentGoalkeeperStats.Saves += saved;
            opponentGoalkeeperStats.GoalsAgainst += goalForenstOponner;
            opponentGoalkeeperStats.ShotsFaced++;
        }
    }

    /// <summary>
    /// Card types other than Yellow, Red and SecondYellow are ignored. A booked member without a
    /// player row, for example someone not in the active players, changes only the team totals.
    /// </summary>
    private void ApplyPlayByPlayEvent(string fixtureId, Booking booking, BoxStats boxStats)
    {
        var teamBoxStats = boxStats.GetTeamBoxStats(booking.TeamId);
        var playerBoxStats = teamBoxStats.PlayersStats.FirstOrDefault(p => p.PlayerId == booking.TeamMemberId);

        switch (booking.CardType)
        {
            case CardType.Yellow:
                teamBoxStats.YellowCards++;

                if (playerBoxStats is not null)
                {
                    playerBoxStats.YellowCards++;
                }

                break;
            case CardType.Red:
                teamBoxStats.RedCards++;

                if (playerBoxStats is not null)
                {
                    playerBoxStats.RedCards++;
                }

                break;
            case CardType.SecondYellow:
                teamBoxStats.TwoYellowsForRedCard++;

                if (playerBoxStats is not null)
                {
                    playerBoxStats.TwoYellowsForRedCard++;
                }

                break;
        }
    }

    /// <summary>
    /// Every shot adds one to the shooting team's TotalShots and to the opponent's ShotsFaced, and
    /// it counts as on goal only when Outcome is OnTarget. A null WasSaved counts as not saved. A
    /// save goes to the goalkeeper unless no keeper row was found or IsTeamSave is set, in which
    /// case it goes to TeamSavedShots. Example: a saved on-target shot with a keeper present gives
    /// TotalShots +1 and ShotOnGoal +1 for the shooter's team, plus ShotsFaced +1, TotalSavedShots
    /// +1 and Saves +1 on the defending side.
    /// </summary>
    private void ApplyPlayByPlayEvent(string fixtureId, Shot shot, BoxStats boxStats)
    {
        var teamBoxStats = boxStats.GetTeamBoxStats(shot.TeamId);
        var playerBoxStats = teamBoxStats.PlayersStats.FirstOrDefault(p => p.PlayerId == shot.PlayerId);
        var opponentTeamBoxStats = boxStats.GetTeamBoxStats(shot.TeamId.Opponent());
        var opponentGoalkeeperId = GetGoalkeeperOnPitch(fixtureId, shot.Id, opponentTeamBoxStats.TeamId);
        var opponentGoalkeeperStats = opponentTeamBoxStats.PlayersStats.FirstOrDefault(p => p.PlayerId == opponentGoalkeeperId);
        var isOnTarget = shot.Outcome == ShotOutcome.OnTarget ? 1 : 0;

        teamBoxStats.TotalShots++;
        teamBoxStats.ShotOnGoal += isOnTarget;
        opponentTeamBoxStats.ShotsFaced++;

        if (opponentGoalkeeperStats is not null)
        {
            opponentGoalkeeperStats.ShotsFaced++;
        }

        if (playerBoxStats is not null)
        {
            playerBoxStats.TotalShots++;
            playerBoxStats.ShotOnGoal += isOnTarget;
        }

        var saved = shot.WasSaved == true ? 1 : 0;
        var wasSavedByOpponentGoalkeeper = opponentGoalkeeperStats is not null && !shot.IsTeamSave;

        opponentTeamBoxStats.TotalSavedShots += saved;

        if (wasSavedByOpponentGoalkeeper)
        {
            opponentGoalkeeperStats!.Saves += saved;
        }
        else
        {
            opponentTeamBoxStats.TeamSavedShots += saved;
        }
    }

    /// <summary>
    /// The corner is credited to the team named on the action.
    /// </summary>
    private void ApplyPlayByPlayEvent(string fixtureId, Corner corner, BoxStats boxStats)
    {
        var teamBoxStats = boxStats.GetTeamBoxStats(corner.TeamId);

        teamBoxStats.Corners++;
    }

    /// <summary>
    /// Free kicks caused by a card add nothing here, and reasons other than the four listed are
    /// ignored.
    /// </summary>
    private void ApplyPlayByPlayEvent(string fixtureId, FreeKick freeKick, BoxStats boxStats)
    {
        if (freeKick.CausedByCard())
        {
            return;
        }

        switch (freeKick.Reason)
        {
            case FreeKickReason.Offside:
                ApplyOffside(freeKick, boxStats);
                break;

            case FreeKickReason.Foul:
                ApplyFoul(freeKick, boxStats);
                break;

            case FreeKickReason.Handball:
                ApplyHandball(freeKick, boxStats);
                break;

            case FreeKickReason.Offence:
                ApplyOffense(freeKick, boxStats);
                break;
        }
    }

    /// <summary>
    /// The free kick's team is the side awarded the kick, so the offside is charged to its
    /// opponent.
    /// </summary>
    private void ApplyOffside(FreeKick freeKick, BoxStats boxStats)
    {
        var opponentBoxStats = boxStats.GetTeamBoxStats(freeKick.TeamId.Opponent());

        opponentBoxStats.Offsides++;
    }

    /// <summary>
    /// The awarded team suffers the foul and its opponent commits it. If the committing player has
    /// no row, the foul goes to the opponent's TeamFoulsCommitted so that player and team-foul
    /// counts still add up to FoulsCommitted.
    /// </summary>
    protected void ApplyFoul(FreeKick freeKick, BoxStats boxStats)
    {
        var teamBoxStats = boxStats.GetTeamBoxStats(freeKick.TeamId);
        var playerSufferedBoxStats = teamBoxStats.PlayersStats.FirstOrDefault(p => p.PlayerId == freeKick.FoulSufferedPlayer);

        teamBoxStats.FoulsSuffered++;

        if (playerSufferedBoxStats is not null)
        {
            playerSufferedBoxStats.FoulsSuffered++;
        }

        var opponentTeamBoxStats = boxStats.GetTeamBoxStats(freeKick.TeamId.Opponent());
        var playerCommittedBoxStats = opponentTeamBoxStats.PlayersStats.FirstOrDefault(p => p.PlayerId == freeKick.FoulCommittedPlayer);

        opponentTeamBoxStats.FoulsCommitted++;
        opponentTeamBoxStats.TeamFoulsCommitted += playerCommittedBoxStats is null ? 1 : 0;

        if (playerCommittedBoxStats is not null)
        {
            playerCommittedBoxStats.FoulsCommitted++;
        }
    }

    /// <summary>
    /// Unlike ApplyFoul, this counts no foul suffered for the awarded team.
    /// </summary>
    protected void ApplyHandball(FreeKick freeKick, BoxStats boxStats)
    {
        var opponentTeamBoxStats = boxStats.GetTeamBoxStats(freeKick.TeamId.Opponent());
        var playerCommittedBoxStats = opponentTeamBoxStats.PlayersStats.FirstOrDefault(p => p.PlayerId == freeKick.FoulCommittedPlayer);
        opponentTeamBoxStats.FoulsCommitted++;

        if (playerCommittedBoxStats is not null)
        {
            playerCommittedBoxStats.FoulsCommitted++;
        }
        else
        {
            opponentTeamBoxStats.TeamFoulsCommitted++;
        }
    }

    /// <summary>
    /// Hook for free kicks with reason Offence; each subclass decides what, if anything, these
    /// count.
    /// </summary>
    protected abstract void ApplyOffense(FreeKick freeKick, BoxStats boxStats);

    /// <summary>
    /// Returns null when the aggregator reports no active goalkeeper for that team at that action.
    /// </summary>
    private int? GetGoalkeeperOnPitch(string fixtureId, int actionId, TeamId team)
    {
        return playersOnPitchAggregator.GetActiveGoalKeeper(fixtureId, team, actionId);
    }

    private BoxStats CreateEmptyBoxStats(string fixtureId)
    {
        return new BoxStats(
            CreateEmptyTeamBoxStats(fixtureId, TeamId.TeamOne),
            CreateEmptyTeamBoxStats(fixtureId, TeamId.TeamTwo));
    }

    /// <summary>
    /// Player rows are taken from the setup's active players at call time. Stats for anyone else
    /// are skipped by the FirstOrDefault lookups, while the First lookups throw.
    /// </summary>
    private TeamBoxStats CreateEmptyTeamBoxStats(string fixtureId, TeamId teamId)
    {
        return new TeamBoxStats(teamId)
        {
            PlayersStats = gameSetupAggregator.GetActivePlayers(fixtureId, teamId).Select(p => new PlayerStats(p.Id)).ToArray()
        };
    }
}

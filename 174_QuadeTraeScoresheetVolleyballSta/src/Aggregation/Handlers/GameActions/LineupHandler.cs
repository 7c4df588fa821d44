/*
 * Publishes confirmed starting lineups as live-stream court-enter actions, one per team, and gives
 * each a first-serve child action. Lineup actions whose workflow is not finished are ignored. Team
 * one's court action is keyed to the game action, and team two's is a related team action hanging
 * off it. Each carries a Players qualifier of comma-joined player numbers resolved through the
 * shared fixture setup, and a message goes out only when the action log reports a change. For the
 * first set, a change in either team also refreshes the starter flags in the pre-match teams
 * message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.Extensions;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions.Interfaces;
using QuadeTra.eScoresheet.Volleyball.StatsEngine.LiveStream.Aggregation.Models;
using QuadeTra.eScoresheet.Volleyball.StatsEngine.LiveStream.DataContracts;
using QuadeTra.LiveStats.Core;
using QuadeTra.Logging;
using Qualifier = QuadeTra.eScoresheet.Volleyball.StatsEngine.LiveStream.DataContracts.Qualifier;

namespace QuadeTra.eScoresheet.Volleyball.StatsEngine.LiveStream.Aggregation.Handlers.GameActions
{
    public class LineupHandler : GameActionHandler
    {
        private static readonly ILogger Logger = LoggerManager.GetLogger<LineupHandler>();
        private readonly PreMatchHandler _preMatchHandler;
        private readonly ISharedActionAggregator _sharedActionAggregator;

        public LineupHandler(LiveStreamContext context,
            ISharedActionAggregator sharedActionAggregator,
            PreMatchHandler preMatchHandler)
            : base(context)
        {
            _sharedActionAggregator = sharedActionAggregator;
            _preMatchHandler = preMatchHandler;
        }

        public override void Handle(IGameAction gameAction, DateTime timeActual)
        {
            if (!gameAction.IsWorkflowFinished)
            {
                return;
            }

            var lineup = (LineupAction) gameAction;

            var teamOneCourtEnter = GetOrAddLiveStreamAction(lineup,
                ActionType.Court, timeActual);
            // Team one must be processed first because team two's action is derived from
            // teamOneCourtEnter.
            ProcessTeamLineupAction(teamOneCourtEnter, TeamId.TeamOne, lineup.TeamOneLineup, timeActual,
                out var hasFirstTeamLineupChanged);

            var teamTwoCourtEnter =
                GetOrAddRelatedTeamAction(teamOneCourtEnter, ActionType.Court, timeActual);

            ProcessTeamLineupAction(teamTwoCourtEnter, TeamId.TeamTwo, lineup.TeamTwoLineup, timeActual,
                out var hasSecondTeamLineupChanged);
            // Flags court-exit messages as required only when this lineup belongs to the set the
            // context currently tracks, and clears the flag otherwise.
            Context.IsCourtExitsMessageRequired = lineup.GamesetNumber == Context.CurrentGamesetNumber;

            // Starter flags are refreshed only for set 1 and only if at least one team's court
            // action changed: a set 2 lineup, or an unchanged set 1 lineup, returns here.
            if (gameAction.GamesetNumber > 1 || (!hasFirstTeamLineupChanged && !hasSecondTeamLineupChanged))
            {
                return;
            }

            HandleTeamsMessage(lineup);
        }

        private void ProcessTeamLineupAction(LiveStreamAction action, TeamId teamId,
            List<PlayerCourtPosition> teamLineup,
            DateTime timeActual,
            out bool hasLineupChanged)
        {
            // The change flag depends only on the court-enter update, so it is still reported even
            // when no first server can be found below.
            hasLineupChanged = HandleCourtEnters(action, teamId, teamLineup);

            // SingleOrDefault yields null when no player is marked serving, and throws if more
            // than one is.
            var firstTeamServerId = teamLineup.SingleOrDefault(x => x.IsServing)?.PlayerId;

            if (firstTeamServerId is null)
            {
                Logger.Warn($"Couldn't identify first server for action {action.Id}, team {teamId}");
                return;
            }

            HandleFirstSetServe(action, teamId, firstTeamServerId.Value, timeActual);
        }

        private bool HandleCourtEnters(LiveStreamAction action, TeamId teamId, List<PlayerCourtPosition> teamLineup)
        {
            // Subtype, success, team and qualifiers are all rewritten on every call, and the whole
            // qualifier list is replaced. The log's Update then decides whether anything actually
            // differs.
            action.ActionSubtype = ActionSubtype.Enters;
            action.Success = true;
            action.TeamNumber = MapTeamNumber(teamId);

            var result = _sharedActionAggregator.GetSharedValue(Context.FixtureId);
            var players = teamLineup.Select(x => result.Setup.GetPlayerPnoById(x.PlayerId)).ToList();
            // Numbers keep lineup order: players with numbers 4, 7 and 12 give the qualifier value
            // "4,7,12".
            var playersQualifier = new Qualifier(ActionQualifierName.Players, string.Join(",", players));

            action.Qualifiers = new List<Qualifier>
            {
                playersQualifier
            };

            // AddActionMessage is called only when Update returns true, so re-handling an
            // identical lineup emits nothing and reports no change.
            if (LiveStreamActionLog.Update(action))
            {
                AddActionMessage(action);
                return true;
            }

            return false;
        }

        private void HandleFirstSetServe(LiveStreamAction action, TeamId teamId, long firstServerId,
            DateTime timeActual)
        {
            var result = _sharedActionAggregator.GetSharedValue(Context.FixtureId);
            // The first serve is stored as a child of the team's court-enter action, so each team
            // gets its own first-serve record.
            var firstSetServeAction = GetOrAddChildAction(action, ActionType.Serve, timeActual);

            firstSetServeAction.ActionSubtype = ActionSubtype.FirstSetServe;
            firstSetServeAction.TeamNumber = MapTeamNumber(teamId);
            firstSetServeAction.Pno = result.Setup.GetPlayerPnoById(firstServerId);

            if (LiveStreamActionLog.Update(firstSetServeAction))
            {
                AddActionMessage(firstSetServeAction);
            }
        }

        private void HandleTeamsMessage(LineupAction lineup)
        {
            // Player ids from both teams are pooled, so starter matching ignores which team a
            // player belongs to.
            var playerIds = lineup.TeamOneLineup.Concat(lineup.TeamTwoLineup)
                .Select(x => x.PlayerId);

            _preMatchHandler.UpdateTeamsMessage(m =>
            {
                m.Teams.Select(team => team.Players).ForEach(s =>
                {
                    // Every player in every team of the teams message is overwritten. Players
                    // without a PersonId are always set to non-starter, and any player whose
                    // PersonId appears in either lineup is set to starter.
                    s.ForEach(p => p.IsStarter = p.PersonId.HasValue && playerIds.Contains(p.PersonId.Value));
                });
            });
        }
    }
}

/*
 * Emits the messages for a gameset's phases and for a team's loss, using the base handler's action
 * log and message sequence. InitializeGameset sends a Pending status, StartGameset a Period start
 * plus a Started status, EndGameset an End action plus an Ended status, and ConfirmGameset a
 * confirmed End action, optional court exits and a Confirmed status. The first two also record the
 * phase in CurrentGamesetState, and ConfirmGameset resets the context's set scores last.
 */
using System;
using System.Collections.Generic;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.Gameset;
using QuadeTra.eScoresheet.Volleyball.StatsEngine.LiveStream.Aggregation.Models;
using QuadeTra.eScoresheet.Volleyball.StatsEngine.LiveStream.DataContracts;

namespace QuadeTra.eScoresheet.Volleyball.StatsEngine.LiveStream.Aggregation.Handlers
{
    public class GamesetPhaseHandler : BaseMessageHandler
    {
        public GamesetPhaseHandler(LiveStreamContext context) : base(context)
        {
        }

        public void InitializeGameset(int gamesetNumber, DateTime timeActual)
        {
            // The number is set first so the pending status, whose Period CreateBaseActionMessage
            // leaves unset, is stamped with the new gameset.
            Context.CurrentGamesetNumber = gamesetNumber;
            var actionMessage =
                CreateBaseActionMessage(ActionType.PeriodStatus, timeActual, TimeSpan.Zero);
            actionMessage.SubType = ActionSubtype.Pending;
            AddActionMessage(actionMessage);

            Context.CurrentGamesetState = GamesetState.Initialized;
        }

        public void StartGameset(DateTime timeActual)
        {
            // The start action's PeriodNumber is not set here, so a 0 there is replaced with the
            // context's gameset in its message.
            var periodAction = CreateBaseLiveStreamAction(
                Guid.NewGuid(), 
                ActionType.Period,
                timeActual);
            periodAction.ActionSubtype = ActionSubtype.Start;
            LiveStreamActionLog.Add(periodAction);
            AddActionMessage(periodAction);

            var statusActionMessage =
                CreateBaseActionMessage(ActionType.PeriodStatus, timeActual, TimeSpan.Zero);
            statusActionMessage.SubType = ActionSubtype.Started;
            AddActionMessage(statusActionMessage);

            Context.CurrentGamesetState = GamesetState.Started;
        }

        public void EndGameset(LiveStreamAction action, DateTime timeActual, TimeSpan gamesetClock)
        {
            // The caller's action is marked End and added as a new log entry.
            action.ActionSubtype = ActionSubtype.End;
            LiveStreamActionLog.Add(action);
            AddActionMessage(action);

            var actionMessage = CreateBaseActionMessage(ActionType.PeriodStatus, timeActual, gamesetClock);
            actionMessage.SubType = ActionSubtype.Ended;
            AddActionMessage(actionMessage);
        }

        public void ConfirmGameset(LiveStreamAction action, DateTime timeActual, TimeSpan gamesetClock)
        {
            // Any qualifiers are replaced by a single Confirmed one, and the action is updated in
            // the log rather than added.
            action.ActionSubtype = ActionSubtype.End;
            action.Qualifiers = new List<Qualifier>
            {
                new Qualifier(ActionQualifierName.Confirmed, null)
            };
            LiveStreamActionLog.Update(action);
            AddActionMessage(action);
            
            // Court exits and the Confirmed status are sent before the scores are reset below, so
            // these messages still carry the set's final scores.
            AddCourtExitsMessages(timeActual, gamesetClock);

            var statusActionMessage =
                CreateBaseActionMessage(ActionType.PeriodStatus, timeActual, gamesetClock);
            statusActionMessage.SubType = ActionSubtype.Confirmed;
            AddActionMessage(statusActionMessage);

            Context.TeamOneSetScore = 0;
            Context.TeamTwoSetScore = 0;
        }

        public void AddTeamLoseMessage(ReasonOfEnding reason, TeamId loserTeamId,
            DateTime timeActual, TimeSpan gameClock)
        {
            // The loser's team number comes from MapTeamNumber.
            var action = CreateBaseLiveStreamAction(Guid.NewGuid(), ActionType.Team, timeActual);
            action.GamesetClock = gameClock;
            action.ActionSubtype = ActionSubtype.Lose;
            action.TeamNumber = MapTeamNumber(loserTeamId);
            action.Qualifiers = GetTeamLoseQualifiers(reason, loserTeamId, 
                Context.TeamOneSetScore, Context.TeamTwoSetScore);
            LiveStreamActionLog.Add(action);
            AddActionMessage(action);
        }

        private void AddCourtExitsMessages(DateTime timeActual, TimeSpan gameClock)
        {
            // The flag is cleared at the end, so later confirmations send no court exits unless it
            // is set again.
            if (!Context.IsCourtExitsMessageRequired)
                return;

            var courtAction = CreateBaseLiveStreamAction(Guid.NewGuid(), ActionType.Court, timeActual);
            courtAction.ActionSubtype = ActionSubtype.Exits;
            courtAction.GamesetClock = gameClock;

            // One object serves both teams: it is sent for team 1, then switched to team 2 with
            // ActionNumber reset to 0 before being added and sent again.
            courtAction.TeamNumber = 1;
            LiveStreamActionLog.Add(courtAction);
            AddActionMessage(courtAction);

            courtAction.TeamNumber = 2;
            courtAction.ActionNumber = 0;
            LiveStreamActionLog.Add(courtAction);
            AddActionMessage(courtAction);

            Context.IsCourtExitsMessageRequired = false;
        }

        private static List<Qualifier> GetTeamLoseQualifiers(ReasonOfEnding reason, TeamId loserTeamId,
            int teamOneScore, int teamTwoScore)
        {
            // A regular end returns null, leaving the action without qualifiers.
            if (reason == ReasonOfEnding.RegularEnd)
                return null;

            // For example, a forfeit where team two loses with set scores 2 (team one) and 1 (team
            // two) gives Forfeit, TeamSetScore "1" and OppTeamSetScore "2".
            var qualifiers = new List<Qualifier>();

            // A forfeit and an incomplete team have their own qualifiers; any other reason counts as
            // Default.
            var qualifierName = reason == ReasonOfEnding.Forfeit ? ActionQualifierName.Forfeit
                : reason == ReasonOfEnding.IncompleteTeam ? ActionQualifierName.Incomplete
                : ActionQualifierName.Default;
            qualifiers.Add(new Qualifier(qualifierName, null));

            Qualifier teamScoreQualifier;
            Qualifier oppsTeamScoreQualifier;
            // Scores are named from the loser's side: if team one loses, the team score is team one's
            // and the opponent score is team two's; any other loser value takes the reverse order.
            if (loserTeamId == TeamId.TeamOne)
            {
                teamScoreQualifier = new Qualifier(ActionQualifierName.TeamSetScore, teamOneScore.ToString());
                oppsTeamScoreQualifier = new Qualifier(ActionQualifierName.OppTeamSetScore, teamTwoScore.ToString());
            }
            else
            {
                teamScoreQualifier = new Qualifier(ActionQualifierName.TeamSetScore, teamTwoScore.ToString());
                oppsTeamScoreQualifier = new Qualifier(ActionQualifierName.OppTeamSetScore, teamOneScore.ToString());
            }
            qualifiers.Add(teamScoreQualifier);
            qualifiers.Add(oppsTeamScoreQualifier);

            return qualifiers;
        }
    }
}

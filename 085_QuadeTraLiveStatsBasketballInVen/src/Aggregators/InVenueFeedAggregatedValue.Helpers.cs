/*
 * Helpers for an in-venue feed aggregate that keeps an action-message log, two team scorers and
 * the last status, teams, box-score and play-by-play messages in step. Registering an action
 * message adds it to the log, recomputes every logged message's running score in match-time order
 * and, for non-administrative actions, rebuilds the play-by-play message from the log. Other
 * helpers build game-time records for period start, period end and in-play moments, and map team
 * numbers 1 and 2 to scorers, team slots and opponents. Further helpers look up player numbers by
 * live-stats id and set or clear qualifier flags on rebound, field goal, free throw and foul
 * messages.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Aggregation;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Clock;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.PeriodControl;
using QuadeTra.LiveStats.Basketball.InVenueFeed.DataContracts;
using QuadeTra.LiveStats.Basketball.InVenueFeed.Extensions;
using QuadeTra.LiveStats.Core;
using PeriodBoxScore = QuadeTra.LiveStats.Basketball.InVenueFeed.DataContracts.PeriodBoxScore;

namespace QuadeTra.LiveStats.Basketball.InVenueFeed.Aggregators
{
    public sealed partial class InVenueFeedAggregatedValue : AggregatedValueBase
    {
        #region Helper Methods

        /// <summary>
        /// Reads clones for TV feed ids 1 to LastTvFeedId, drops deleted ones, sorts by match time
        /// and converts each to a play-by-play action, replacing _lastPlayByPlayMessage outright.
        /// OrderBy is stable, so actions with equal match times keep their feed-id order.
        /// </summary>
        private void RebuildPlayByPlayMessage()
        {
            var actionMessages = new List<ActionMessage>();

            for (int i = 1; i <= _actionMessageLog.LastTvFeedId; ++i)
            {
                actionMessages.Add(_actionMessageLog.GetCloneMessageByTvFeedActionId(i));
            }

            var freshMessages = _actionMessageLog.GetCloneMessages(0);
            var playByPlayActions = actionMessages
                .Where(m => !m.IsDeleted)
                .OrderBy(action => action.MatchTime)
                .Select(action => action.ToPlayByPlayAction());

            _lastPlayByPlayMessage = new PlayByPlayMessage
            {
                Actions = playByPlayActions.ToArray()
            };
        }

        /// <summary>
        /// Uses the same collection, filter and ordering as the play-by-play rebuild but returns
        /// the ActionMessage clones themselves. With LastTvFeedId at 0 the loop never runs and the
        /// result is an empty array.
        /// </summary>
        public ActionMessage[] GetAllActionMessagesByTvFeed()
        {
            var actionMessages = new List<ActionMessage>();

            for (int i = 1; i <= _actionMessageLog.LastTvFeedId; ++i)
            {
                actionMessages.Add(_actionMessageLog.GetCloneMessageByTvFeedActionId(i));
            }

            return actionMessages
                .Where(m => !m.IsDeleted)
                .OrderBy(action => action.MatchTime)
                .ToArray();
        }

        /// <summary>
        /// Only 1 and 2 are valid: 1 gives 2 and 2 gives 1. Null fails the guard, and any other
        /// value throws ArgumentOutOfRangeException.
        /// </summary>
        private int GetOpponentTeam(int? teamId)
        {
            Guard.ArgumentNotNull(teamId, nameof(teamId));

            switch (teamId)
            {
                case 1:
                    return 2;

                case 2:
                    return 1;

                default:
                    throw new ArgumentOutOfRangeException(nameof(teamId));
            }
        }

        /// <summary>
        /// The guard limits teamId to 1..2, so the ternary's else branch can only mean team 2.
        /// </summary>
        private Scorer GetTeamScorer(int teamId)
        {
            Guard.ArgumentWithinRange(teamId, 1, 2, nameof(teamId));

            return teamId == 1 ? _team1Scorer : _team2Scorer;
        }

        /// <summary>
        /// Null is rejected here before the range-checked overload runs.
        /// </summary>
        private Scorer GetTeamScorer(int? teamId)
        {
            if (teamId == null) throw new ArgumentNullException(nameof(teamId));

            return GetTeamScorer(teamId.Value);
        }

        /// <summary>
        /// Team 1 reads slot 0 and every other value reads slot 1, with no range check, so a team
        /// number of 3 would read team 2's entry.
        /// </summary>
        private TeamsMessageTeam GetLastTeamsMessageTeam(int teamId)
        {
            var index = teamId == 1 ? 0 : 1;

            return _lastTeamsMessage.Teams[index];
        }

        /// <summary>
        /// Does nothing while rebootstrapping or before a current period is known. Each team's
        /// status fouls become team fouls plus personal fouls from that team's box score for the
        /// current period, for example 2 team and 4 personal give 6. A team with no box score for
        /// the period keeps its previous value.
        /// </summary>
        private void UpdateLastStatusMessageFouls()
        {
            if (IsRebootstrapping || _currentPeriodInfoDto == null)
                return;

            var perBoxScoreTeam1 = _lastBoxScoreMessage.Teams[0].GetPeriodBoxScore(_currentPeriodInfoDto);
            if (perBoxScoreTeam1 != null)
                _lastStatusMessage.Scores[0].Fouls = perBoxScoreTeam1.Team.FoulsTeam + perBoxScoreTeam1.Team.FoulsPersonal;

            var perBoxScoreTeam2 = _lastBoxScoreMessage.Teams[1].GetPeriodBoxScore(_currentPeriodInfoDto);
            if (perBoxScoreTeam2 != null)
                _lastStatusMessage.Scores[1].Fouls = perBoxScoreTeam2.Team.FoulsTeam + perBoxScoreTeam2.Team.FoulsPersonal;
        }

        /// <summary>
        /// When no game time can be worked out for the instant, the status message is left
        /// unchanged.
        /// </summary>
        private void UpdateLastStatusMessageTime(DateTime atTimeUtc)
        {
            var gameTime = GetCurrentGameTime(atTimeUtc);
            if (gameTime != null)
                UpdateLastStatusMessageTime(gameTime.Value);
        }

        private void UpdateLastStatusMessageTime(TimeSpan gameTime)
        {
            _lastStatusMessage.Clock = gameTime;
            // With no clock state yet, the clock is reported as stopped.
            _lastStatusMessage.ClockRunning = _clockState != null ? _clockState.IsRunning : false;
        }

        /// <summary>
        /// Slot 0 takes team 1's score and slot 1 takes team 2's score.
        /// </summary>
        private void UpdateLastStatusMessageFromScorers()
        {
            _lastStatusMessage.Scores[0].Score = _team1Scorer.CurrentScore;
            _lastStatusMessage.Scores[1].Score = _team2Scorer.CurrentScore;
        }

        /// <summary>
        /// Period end is recorded with the game clock at zero.
        /// </summary>
        private GameActionTimeInfoDto GetPeriodEndTime(DateTime timeStampUtc)
        {
            return new GameActionTimeInfoDto
            {
                Period = _currentPeriodInfoDto,
                GameTime = TimeSpan.Zero,
                ActualTimeUtc = timeStampUtc
            };
        }

        /// <summary>
        /// Period start is recorded with the game clock at the full period length, so game time
        /// counts down toward the zero used for period end. This needs _currentPeriodInfoDto to be
        /// set.
        /// </summary>
        private GameActionTimeInfoDto GetPeriodStartTime(DateTime timeStampUtc)
        {
            return new GameActionTimeInfoDto
            {
                Period = _currentPeriodInfoDto,
                GameTime = _currentPeriodInfoDto.Length,
                ActualTimeUtc = timeStampUtc
            };
        }

        /// <summary>
        /// Unlike the overload below, this one passes the supplied clock value through as given,
        /// including null.
        /// </summary>
        private GameActionTimeInfoDto GetInGameTime(DateTime timeStampUtc, TimeSpan? gameClockTime)
        {
            return new GameActionTimeInfoDto
            {
                Period = _currentPeriodInfoDto,
                ActualTimeUtc = timeStampUtc,
                GameTime = gameClockTime,
            };
        }

        private GameActionTimeInfoDto GetInGameTime(DateTime timeStampUtc)
        {
            var gameClockTime = TimeSpan.Zero;

            // Outside a started or pending period, or once the match has ended, the clock is
            // taken as zero; otherwise the full period length is used.
            if (_lastStatusMessage?.PeriodStatus is PeriodStatus.Started or PeriodStatus.Pending &&
                _lastStatusMessage?.Status is not (MatchStatus.Complete or MatchStatus.Cancelled or MatchStatus.Finished or MatchStatus.Protested))
                gameClockTime = _currentPeriodInfoDto.Length;

            return new GameActionTimeInfoDto
            {
                Period = _currentPeriodInfoDto,
                ActualTimeUtc = timeStampUtc,
                GameTime = gameClockTime,
            };
        }

        /// <summary>
        /// With a master message, the new message's PreviousActionId becomes the master's
        /// ActionNumber and it is stored as a linked message; otherwise it is stored plainly.
        /// Scores are recomputed before the play-by-play rebuild, so the rebuild reads messages
        /// whose Score1 and Score2 are already updated. Administrative actions skip the rebuild.
        /// </summary>
        private void RegisterActionMessage(ActionMessage message, int? domainId = null, ActionMessage masterActionMessage = null)
        {
            if (masterActionMessage != null)
                message.PreviousActionId = masterActionMessage.ActionNumber;

            if (masterActionMessage == null)
                _actionMessageLog.AddMessage(message, domainId);
            else
                _actionMessageLog.AddLinkedMessage(message, domainId, masterActionMessage);

            RecalculateActionMessagesScore();

            if (message.IsAdministrativeAction == false)
                RebuildPlayByPlayMessage();
        }

        /// <summary>
        /// Searches the last teams message for the player; -1 means no player with that live-stats
        /// id is listed.
        /// </summary>
        private int GetPlayerPno(int teamNumber, long liveStatsId)
        {
            return GetLastTeamsMessageTeam(teamNumber).Players.FirstOrDefault(x => x.LiveStatsId == liveStatsId)?.Pno ?? -1;
        }

        private int GetPlayerPno(TeamIdDto teamId, long liveStatsId)
        {
            return GetLastTeamsMessageTeam((int)teamId).Players.FirstOrDefault(x => x.LiveStatsId == liveStatsId)?.Pno ?? -1;
        }

        /// <summary>
        /// The nullable overloads return null both when no id is given and when no player matches,
        /// in place of -1.
        /// </summary>
        private int? GetPlayerPno(int teamNumber, long? liveStatsId)
        {
            if (liveStatsId == null)
                return null;

            return GetLastTeamsMessageTeam(teamNumber).Players.FirstOrDefault(x => x.LiveStatsId == liveStatsId)?.Pno;
        }

        private int? GetPlayerPno(TeamIdDto teamId, long? liveStatsId)
        {
            if (liveStatsId == null)
                return null;

            return GetLastTeamsMessageTeam((int)teamId).Players.FirstOrDefault(x => x.LiveStatsId == liveStatsId)?.Pno;
        }

        /// <summary>
        /// Only people in the Player role have a number; any other role, or a null role, gives
        /// null.
        /// </summary>
        private int? GetPersonPno(TeamIdDto teamId, long? personId, PersonRoleDto? personRole)
        {
            if (personRole != PersonRoleDto.Player)
                return null;

            return GetPlayerPno(teamId, personId);
        }

        /// <summary>
        /// The parent is fetched by treating the child's PreviousActionId as a TV feed action id,
        /// so the guard requires it to be above zero.
        /// </summary>
        private ActionMessage CloneParentActionMessage(ActionMessage linkedChildActionMessage)
        {
            Guard.ArgumentNotNull(linkedChildActionMessage, nameof(linkedChildActionMessage));
            Guard.ArgumentGreaterThan(linkedChildActionMessage.PreviousActionId, 0,
                "linkedChildActionMessage.PreviousActionId");

            return _actionMessageLog.GetCloneMessageByTvFeedActionId(linkedChildActionMessage.PreviousActionId);
        }

        private ActionMessage CloneActionMessageByDomainId(int domainId)
        {
            return _actionMessageLog.GetCloneMessageByDomainId(domainId);
        }

        /// <summary>
        /// Both arguments are 1-based; the table is indexed by sequence length, then by position.
        /// For example, the second of three free throws reads _freeThrowTypeIndex[2][1]. Length
        /// must be 1..3 and number 1..length.
        /// </summary>
        private static ActionSubType GetFreeThrowType(int sequenceNumber, int sequenceLength)
        {
            Guard.ArgumentWithinRange(sequenceLength, 1, 3, nameof(sequenceLength));
            Guard.ArgumentWithinRange(sequenceNumber, 1, sequenceLength, nameof(sequenceNumber));

            return _freeThrowTypeIndex[sequenceLength - 1][sequenceNumber - 1];
        }

        /// <summary>
        /// Clones every logged message by TV feed id, sorts by match time, then walks them keeping
        /// running totals. Each scorer's points for the message's domain id are added and the
        /// cumulative totals are written back to the log. For example, team 1 scoring 2 on one
        /// message and 3 on a later one stores Score1 as 2, then 5.
        /// </summary>
        private void RecalculateActionMessagesScore()
        {
            var actionMessages = new List<ActionMessage>();

            for (int i = 1; i <= _actionMessageLog.LastTvFeedId; ++i)
            {
                actionMessages.Add(_actionMessageLog.GetCloneMessageByTvFeedActionId(i));
            }

            var freshMessages = actionMessages.ToList();
            freshMessages = freshMessages
                .OrderBy(m => m.MatchTime)
                .ToList();

            int team1Score = 0;
            int team2Score = 0;

            foreach (var message in freshMessages)
            {
                team1Score += _team1Scorer.GetScore(message.ActionDomainId);
                team2Score += _team2Scorer.GetScore(message.ActionDomainId);
                message.Score1 = team1Score;
                message.Score2 = team2Score;
                _actionMessageLog.UpdateMessage(message);
            }
        }

        /// <summary>
        /// DeadBall mirrors the flag. Team is added only for a live-ball rebound with no player
        /// (null or 0); otherwise it is removed. For example, playerId null and isDeadBall false
        /// adds Team and removes DeadBall.
        /// </summary>
        private static void SetActionMessageReboundQualifiers(ActionMessage reboundActionMessage, int? playerId, bool isDeadBall = false)
        {
            if (isDeadBall)
                reboundActionMessage.AddQualifier(ActionQualifier.DeadBall);
            else
                reboundActionMessage.RemoveQualifier(ActionQualifier.DeadBall);

            if ((playerId ?? 0) == 0 && !isDeadBall)
                reboundActionMessage.AddQualifier(ActionQualifier.Team);
            else
                reboundActionMessage.RemoveQualifier(ActionQualifier.Team);
        }

        /// <summary>
        /// Each qualifier is explicitly added or removed, so re-applying this to an edited message
        /// leaves no stale flags. PointsInThePaint needs both a two-point value and the
        /// in-the-paint area.
        /// </summary>
        private static void SetActionMessageFieldGoalQualifiers(
            ActionMessage fieldGoalMsg,
            bool secondChance, 
            bool fastBreak, 
            bool fromTurnover, 
            CourtLocationInfoDto courtLocation)
        {
            if (secondChance)
                fieldGoalMsg.AddQualifier(ActionQualifier.SecondChance);
            else
                fieldGoalMsg.RemoveQualifier(ActionQualifier.SecondChance);

            if (fastBreak)
                fieldGoalMsg.AddQualifier(ActionQualifier.FastBreak);
            else
                fieldGoalMsg.RemoveQualifier(ActionQualifier.FastBreak);

            if (fromTurnover)
                fieldGoalMsg.AddQualifier(ActionQualifier.FromTurnover);
            else
                fieldGoalMsg.RemoveQualifier(ActionQualifier.FromTurnover);

            if (courtLocation.Points == ScoringPointsDto.Two && courtLocation.Area == CourtAreaDto.InThePaint)
                fieldGoalMsg.AddQualifier(ActionQualifier.PointsInThePaint);
            else
                fieldGoalMsg.RemoveQualifier(ActionQualifier.PointsInThePaint);
        }

        /// <summary>
        /// Same add-or-remove handling as for field goals, without the paint check.
        /// </summary>
        private static void SetActionMessageFreeThrowQualifiers(ActionMessage freeThrowMsg, bool secondChance, bool fastBreak, bool fromTurnover)
        {
            if (secondChance)
                freeThrowMsg.AddQualifier(ActionQualifier.SecondChance);
            else
                freeThrowMsg.RemoveQualifier(ActionQualifier.SecondChance);

            if (fastBreak)
                freeThrowMsg.AddQualifier(ActionQualifier.FastBreak);
            else
                freeThrowMsg.RemoveQualifier(ActionQualifier.FastBreak);

            if (fromTurnover)
                freeThrowMsg.AddQualifier(ActionQualifier.FromTurnover);
            else
                freeThrowMsg.RemoveQualifier(ActionQualifier.FromTurnover);
        }

        /// <summary>
        /// FastBreak is always overwritten. Second-chance and from-turnover qualifiers change only
        /// when a value is supplied, and null leaves them as they were.
        /// </summary>
        private static void EditActionMessageFreeThrowQualifiers(ActionMessage freeThrowMsg, bool fastBreak,
                    bool? secondChancePoints, bool? pointsFromTurnover)
        {
            if (fastBreak)
                freeThrowMsg.AddQualifier(ActionQualifier.FastBreak);
            else
                freeThrowMsg.RemoveQualifier(ActionQualifier.FastBreak);

            if (secondChancePoints != null)
            {
                freeThrowMsg.RemoveQualifier(ActionQualifier.SecondChance);
                if (secondChancePoints.Value)
                    freeThrowMsg.AddQualifier(ActionQualifier.SecondChance);
            }

            if (pointsFromTurnover != null)
            {
                freeThrowMsg.RemoveQualifier(ActionQualifier.FromTurnover);
                if (pointsFromTurnover.Value)
                    freeThrowMsg.AddQualifier(ActionQualifier.FromTurnover);
            }
        }

        /// <summary>
        /// Keeps only qualifiers listed in _freeThrowQualifiers, which drops any earlier foul-type
        /// qualifier, then adds the one mapped from the subtype.
        /// </summary>
        private static void SetActionMessageFoulTypeQualifiers(ActionMessage foulMessage,
            ActionSubtypeDto subTypeDto)
        {
            foulMessage.Qualifiers = foulMessage.Qualifiers?.Where(q => _freeThrowQualifiers.Contains(q)).ToArray();
            foulMessage.AddQualifier(subTypeDto.ToActionQualifier());
        }

        /// <summary>
        /// All four award qualifiers are cleared first so exactly one, or none, remains. Two shots
        /// with a missed-attempt threshold of 1 are marked OneAndOne, otherwise TwoFreeThrow. Null
        /// or counts other than 1 to 3 leave no award qualifier.
        /// </summary>
        private static void SetSetActionMessageFoulAwardedFreeThrows(ActionMessage foulMessage,
            int? freeThrowCount, int missedAttemptThreshold)
        {
            //remove all free throw qualifiers
            foulMessage.RemoveQualifier(ActionQualifier.OneFreeThrow);
            foulMessage.RemoveQualifier(ActionQualifier.TwoFreeThrow);
            foulMessage.RemoveQualifier(ActionQualifier.ThreeFreeThrow);
            foulMessage.RemoveQualifier(ActionQualifier.OneAndOne);

            switch (freeThrowCount)
            {
                case 1:
                    foulMessage.AddQualifier(ActionQualifier.OneFreeThrow);
                    break;
                case 2:
                    foulMessage.AddQualifier(missedAttemptThreshold == 1 ? ActionQualifier.OneAndOne : ActionQualifier.TwoFreeThrow);
                    break;
                case 3:
                    foulMessage.AddQualifier(ActionQualifier.ThreeFreeThrow);
                    break;
            }
        }

        /// <summary>
        /// Without gameTime the message gets no game time. Shooting sides always come from the
        /// current team shooting directions.
        /// </summary>
        private ActionMessage CreateActionMessage(
            ActionType actionType,
            ActionSubType subType,
            GameActionTimeInfoDto gameTime = null,
            bool succeeded = true)
        {
            var message = new ActionMessage
            {
                ActionType = actionType,
                SubType = subType,
                Success = succeeded
            };

            if (gameTime != null)
                message.SetGameTime(gameTime, _currentRules);

            message.SetShootingSides(_team1ShootingDirection, _team2ShootingDirection);

            return message;
        }

        /// <summary>
        /// When an action with domain id relativeToActionId exists, its recorded shooting sides
        /// replace the current ones before UpdateShootingSide runs. Otherwise the current
        /// directions set by CreateActionMessage are kept.
        /// </summary>
        private ActionMessage CreateInsertedActionMessage(
            ActionType actionType,
            ActionSubType subType,
            int relativeToActionId,
            GameActionTimeInfoDto gameTime = null,
            bool succeeded = true)
        {
            var message = CreateActionMessage(actionType, subType, gameTime, succeeded);

            var relatedActionMsg = _actionMessageLog.GetCloneMessageByDomainId(relativeToActionId);
            if (relatedActionMsg != null)
            {
                message.SetShootingSides(
                    relatedActionMsg.Team1ShootingSide,
                    relatedActionMsg.Team2ShootingSide);
                message.UpdateShootingSide();
            }

            return message;
        }

        /// <summary>
        /// Shorthand for an action with an Unspecified subtype.
        /// </summary>
        private ActionMessage CreateActionMessage(
            ActionType actionType,
            GameActionTimeInfoDto gameTime = null,
            bool succeeded = true)
        {
            return CreateActionMessage(actionType, ActionSubType.Unspecified, gameTime, succeeded);
        }

        #endregion
    }
}

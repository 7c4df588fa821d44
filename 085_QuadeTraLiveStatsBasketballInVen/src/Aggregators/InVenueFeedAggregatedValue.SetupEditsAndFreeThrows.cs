/*
 * Applies in-venue feed events to the aggregated game state: removing, moving and relocating game
 * actions, changing team, player, official and rules setup, and inserting or editing free throws.
 * Every Apply method except ApplyGameActionsMoved runs under the _sync lock. Action edits share
 * one pattern: clone the stored ActionMessage by its domain id, change the clone, then pass it
 * back through RegisterActionMessage. Point changes go to the per-team scorers first, and only
 * then is the status message recomputed with UpdateLastStatusMessageFromScorers. The setup
 * handlers overwrite cached last messages (teams, officials, setup, match information) in place or
 * rebuild them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Aggregation;
using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.Aggregators.Common.Timeouts;
using TimeoutsCalculator = QuadeTra.LiveStats.Basketball.Aggregators.Common.Timeouts.TimeoutsCalculator;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.GameSetup;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Shots;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Substitutions;
using QuadeTra.LiveStats.Basketball.InVenueFeed.DataContracts;
using QuadeTra.LiveStats.Basketball.InVenueFeed.Extensions;
using QuadeTra.LiveStats.Basketball.InVenueFeed.Translators;
using QuadeTra.LiveStats.Basketball.Rulesets;
using QuadeTra.LiveStats.Basketball.Rulesets.Services;
using QuadeTra.LiveStats.Countries;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Utils;

namespace QuadeTra.LiveStats.Basketball.InVenueFeed.Aggregators
{
    public sealed partial class InVenueFeedAggregatedValue : AggregatedValueBase
    {
        /// <summary>
        /// Builds the action message for one substitution entry. The player's Pno is resolved from
        /// the team and the feed player id through GetPlayerPno.
        /// </summary>
        private ActionMessage CreateSubstitutionActionMessage(TeamIdDto team, GameActionTimeInfoDto gameTime, PlayerSubstitutionDto playerSubstitution)
        {
            var actionSubType = playerSubstitution.Type.Translate();   // Using subtype to carry type throughout.

            var actionMessage = CreateActionMessage(ActionType.Substitution, actionSubType, gameTime, true);

            actionMessage.TeamNumber = team.ToDataContractFormat();
            actionMessage.Pno = GetPlayerPno(team, playerSubstitution.PlayerId);

            return actionMessage;
        }

        #region Events Processing Methods

        /// <summary>
        /// Marks an action as deleted and keeps it, rather than discarding it. If no message is
        /// stored for the id, the method returns before touching scorers, timeouts or either log.
        /// Only shot, timeout and foul actions have their effects reversed before the message is
        /// flagged; all other types are just flagged.
        /// </summary>
        public void ApplyGameActionRemoved(GameActionRemovedEventDto eventDto)
        {
            lock (_sync)
            {
                var actionMessage = CloneActionMessageByDomainId(eventDto.GameActionId);

                if (actionMessage == null)
                {
                    return;
                }

                switch (actionMessage.ActionType)
                {
                    case ActionType.ThreePoints:
                    case ActionType.TwoPoints:
                    case ActionType.FreeThrow:
                    {
                        var team = GetTeamScorer(actionMessage.TeamNumber);
                        team.RemoveShot(eventDto.GameActionId);
                        // The shot is removed from the scorer before the status message is
                        // rebuilt, so the status totals no longer count it.
                        UpdateLastStatusMessageFromScorers();

                        UpdateLastStatusMessageTime(eventDto.UtcEventTime);

                        break;
                    }
                    case ActionType.TimeOut:
                    {
                        _timeoutsCalculator.RemoveTimeout(eventDto.GameActionId, false);
                        UpdateTimeoutsRemaining(eventDto.UtcEventTime);

                        break;
                    }
                    case ActionType.Foul:
                    {
                        // Fouls are only recalculated here; no foul count is decremented directly
                        // in this method.
                        UpdateLastStatusMessageFouls();
                        UpdateLastStatusMessageTime(eventDto.UtcEventTime);
                        break;
                    }

                }

                // The deletion time is stamped on the clone, and OriginalMessageId is set to the
                // clone's own MessageId before it is registered again.
                actionMessage.Deleted = eventDto.UtcEventTime;
                actionMessage.OriginalMessageId = actionMessage.MessageId;

                RegisterActionMessage(actionMessage, eventDto.GameActionId);
                // Only an action that points to a parent (PreviousActionId not 0) has its entry
                // cleared from the linked child map.
                if (actionMessage.PreviousActionId != 0)
                {
                    _actionMessageLog.DeleteLinkedActionIdFromChildMap(actionMessage.ActionDomainId);
                }
                // The action leaves the game action log last, after its message has been
                // re-registered as deleted.
                _gameActionLog.RemoveGameAction(eventDto.GameActionId);
            }
        }

        /// <summary>
        /// Only reorders entries in the game action log, placing the given events after the target
        /// event. It takes no lock and changes no action messages or scores.
        /// </summary>
        public void ApplyGameActionsMoved(GameActionsMovedEventDto eventDto)
        {
            _gameActionLog.MoveGameActions(eventDto.TargetEventIdToInsertAfter, eventDto.GameEventIds);
        }

        /// <summary>
        /// Returns true only when a made two or three changes point value and the score is updated.
        /// Returns false when no message is stored for the id, and in every other case.
        /// </summary>
        public bool ApplyGameActionCourtLocationChanged(GameActionFieldLocationModifiedEventDto eventDto)
        {
            lock (_sync)
            {
                var actionMessage = CloneActionMessageByDomainId(eventDto.GameActionId);
                if (actionMessage == null)
                {
                    return false;
                }

                bool broadcastOnce = false;

                if (actionMessage.ActionType.In(ActionType.TwoPoints, ActionType.ThreePoints))
                {
                    // Any location whose Points value is not Two maps to ThreePoints. Example: a
                    // made TwoPoints moved to a Three location becomes ThreePoints, and the scorer
                    // re-edits that shot at 3 points, so the team total rises by 1.
                    var actionType = eventDto.Location.Points == ScoringPointsDto.Two ? ActionType.TwoPoints : ActionType.ThreePoints;

                    if (actionType != actionMessage.ActionType)
                    {
                        actionMessage.ActionType = actionType;

                        // A missed shot only changes type, because it carries no points for the
                        // scorer to adjust.
                        if (actionMessage.Success)
                        {
                            var team = GetTeamScorer(actionMessage.TeamNumber);
                            team.AddOrEditShot(eventDto.GameActionId, actionType == ActionType.TwoPoints ? 2 : 3, actionMessage.Success);
                            UpdateLastStatusMessageTime(eventDto.UtcEventTime);
                            UpdateLastStatusMessageFromScorers();

                            broadcastOnce = true;
                        }
                    }
                }

                // The new location is stored for every action type, including actions that are not
                // shots.
                actionMessage.SetLocation(eventDto.Location);

                // Must set Edited/IsFinal after all other properties are updated, since it increments MessageVersionNumber for final messages.
                actionMessage.SetEdited(eventDto.UtcEventTime, actionMessage.MessageId);

                RegisterActionMessage(actionMessage, eventDto.GameActionId);

                return broadcastOnce;
            }
        }

        /// <summary>
        /// Replaces the whole comments array with the given reference.
        /// </summary>
        public void ApplyCommentsUpdated(string[] comments)
        {
            lock (_sync)
            {
                _lastCommentsMessage.Comments = comments;
            }
        }

        /// <summary>
        /// Sets IsStarter on every player of the team: players listed become starters and all
        /// others are cleared. With putOnCourt false, the current IsOnCourt flags are left as they
        /// are.
        /// </summary>
        public void ApplyStartingFive(TeamIdDto teamId, long[] startingPlayers, bool putOnCourt)
        {
            lock (_sync)
            {
                var team = GetLastTeamsMessageTeam((int)teamId);

                foreach (var teamsMessagePlayer in team.Players)
                {
                    teamsMessagePlayer.IsStarter = startingPlayers.Contains(teamsMessagePlayer.LiveStatsId);
                    if (putOnCourt)
                    {
                        teamsMessagePlayer.IsOnCourt = teamsMessagePlayer.IsStarter;
                    }
                }
            }
        }

        /// <summary>
        /// Recomputes IsOnCourt for every player on the team from the given list. Ids in the list
        /// that match no player are ignored.
        /// </summary>
        public void ApplyPlayersOnCourt(TeamIdDto teamId, long[] playersOnCourt)
        {
            lock (_sync)
            {
                var team = GetLastTeamsMessageTeam((int)teamId);

                foreach (var teamsMessagePlayer in team.Players)
                {
                    teamsMessagePlayer.IsOnCourt = playersOnCourt.Contains(teamsMessagePlayer.LiveStatsId);
                }
            }
        }

        /// <summary>
        /// Stores both teams' directions, converted with ToActionSide.
        /// </summary>
        public void ApplyTeamShootingDirectionUpdated(TeamShootingDirectionUpdatedEventDto eventDto)
        {
            lock (_sync)
            {
                _team1ShootingDirection = eventDto.Team1ShootingDirection.ToActionSide();
                _team2ShootingDirection = eventDto.Team2ShootingDirection.ToActionSide();
            }
        }

        /// <summary>
        /// Besides updating the match information message, copies the spectator count into the
        /// summary message's attendance.
        /// </summary>
        public void ApplyMatchInfoChanged(GeneralGameInfoDtoV2 infoDto)
        {
            lock (_sync)
            {
                _lastMatchInformationMessage.Update(infoDto);
                _lastSummaryMessage.Attendance = infoDto.SpectatorsCount;
            }
        }

        /// <summary>
        /// Adds or updates active players by LiveStatsId and removes inactive ones. Team players
        /// absent from the incoming list are left unchanged.
        /// </summary>
        public void ApplyTeamPlayersChanged(TeamIdDto teamId, IEnumerable<PlayerInfoDtoV2> players)
        {
            lock (_sync)
            {
                // The check runs inside the lock, but the exception still leaves the lock when it
                // propagates.
                if (teamId == TeamIdDto.Unspecified)
                {
                    throw new ArgumentException("Unspecified TeamId", nameof(teamId));
                }

                var team = GetLastTeamsMessageTeam((int)teamId);
                foreach (var playerInfo in players)
                {
                    var playerMessage = team.Players.FirstOrDefault(p => p.LiveStatsId == playerInfo.Id.LiveStatsId);
                    if (playerInfo.IsActive)
                    {
                        if (playerMessage == null)
                        {
                            playerMessage = new TeamsMessagePlayer();
                            team.Players.Add(playerMessage);
                        }

                        playerMessage.UpdateFrom(playerInfo);
                    }
                    else if (playerMessage != null)
                    {
                        team.Players.Remove(playerMessage);
                    }
                }
            }
        }

        /// <summary>
        /// Updates the detail block of the team's entry in the last teams message. An unspecified
        /// team id throws.
        /// </summary>
        public void ApplyTeamInfoChangedChanged(TeamIdDto teamId, TeamGeneralInfoDtoV2 info)
        {
            lock (_sync)
            {
                if (teamId == TeamIdDto.Unspecified)
                {
                    throw new ArgumentException("Unspecified TeamId", nameof(teamId));
                }

                this.GetLastTeamsMessageTeam((int)teamId).Detail.Update(info);
            }
        }

        /// <summary>
        /// Rebuilds the coaching staff from members that are not deleted.
        /// </summary>
        public void ApplyTeamMembersChanged(TeamIdDto teamId, TeamMemberInfoDtoV2[] members, ICountryRegistry countryRegistry)
        {
            lock (_sync)
            {
                if (teamId == TeamIdDto.Unspecified)
                {
                    throw new ArgumentException("Unspecified TeamId", nameof(teamId));
                }

                TeamsMessageTeam team = this.GetLastTeamsMessageTeam((int)teamId);
                TeamMemberInfoDtoV2[] nonDeletedTeamMembers = members.Where(m => !m.IsDeleted).ToArray();
                // The first coach wins. If there is no coach, an empty TeamsMessageMember replaces
                // any previous one.
                team.Coach = nonDeletedTeamMembers.FirstOrDefault(m => m.Type == TeamMemberTypeDto.Coach)?.ToTeamsMessageMember(countryRegistry) ?? new TeamsMessageMember();

                List<TeamMemberInfoDtoV2> list = (from m in nonDeletedTeamMembers
                    where m.Type == TeamMemberTypeDto.AssistantCoach
                    select m).ToList();

                // Assistant slots are filled from the first two assistant coaches in input order.
                // With fewer than two assistants, the unfilled slots keep their previous values.
                if (list.Count >= 1)
                {
                    team.AssistantCoach1 = list[0].ToTeamsMessageMember(countryRegistry);
                }

                if (list.Count >= 2)
                {
                    team.AssistantCoach2 = list[1].ToTeamsMessageMember(countryRegistry);
                }
            }
        }

        /// <summary>
        /// Starts from a new OfficialsMessage, so officials left out of this list, or marked
        /// deleted, no longer appear.
        /// </summary>
        public void ApplyOfficialsChanged(OfficialInfoDtoV2[] officials, ICountryRegistry countryRegistry)
        {
            lock (_sync)
            {
                _lastOfficialsMessage = new OfficialsMessage();

                int refereeCount = 0;
                foreach (OfficialInfoDtoV2 official in from o in officials
                    where !o.IsDeleted
                    select o)
                {
                    OfficialsMessageOfficial officialsMessageOfficial = official.ToOfficialsMessageOfficial(countryRegistry);
                    // Referee and umpire types fill the three referee slots in the order
                    // they arrive; a fourth referee is ignored.
                    if (official.OfficialType.In(OfficialTypeDto.Referee, OfficialTypeDto.Umpire))
                    {
                        // refereeCount only rises when a slot is filled. Example: four referees
                        // fill Referee1 to Referee3, and the fourth matches no case.
                        switch (refereeCount)
                        {
                            case 0:
                                _lastOfficialsMessage.Referee1 = officialsMessageOfficial;
                                refereeCount++;
                                break;
                            case 1:
                                _lastOfficialsMessage.Referee2 = officialsMessageOfficial;
                                refereeCount++;
                                break;
                            case 2:
                                _lastOfficialsMessage.Referee3 = officialsMessageOfficial;
                                refereeCount++;
                                break;
                        }
                    }
                    else if (official.OfficialType == OfficialTypeDto.Commissioner)
                    {
                        _lastOfficialsMessage.Commissioner = officialsMessageOfficial;
                    }
                    else if (official.OfficialType == OfficialTypeDto.TechnicalDelegate)
                    {
                        _lastOfficialsMessage.TechnicalDelegate = officialsMessageOfficial;
                    }
                }
            }
        }

        /// <summary>
        /// Stores the rules DTO and copies its limits into the setup message. The timeouts
        /// calculator gets its ruleset from the provider by FixtureId, not from rulesDto. The
        /// calculator is created on the first call, and later calls only swap its rules.
        /// </summary>
        public void ApplyGameRulesChanged(GameRulesInfoDto rulesDto)
        {
            lock (_sync)
            {
                _currentRules = rulesDto;

                if (_timeoutsCalculator == null)
                {
                    var ruleset = _gameRulesetProvider.GetGameRuleset(FixtureId);
                    _timeoutsCalculator = new TimeoutsCalculator(ruleset);
                }
                else
                {
                    var ruleset = _gameRulesetProvider.GetGameRuleset(FixtureId);
                    _timeoutsCalculator.SetRules(ruleset);
                }

                _lastSetupMessage.FoulsBeforeBonus = rulesDto.NumberOfTeamFoulsBeforeBonus;
                _lastSetupMessage.FoulsPersonal = rulesDto.NumberOfAllowedPersonalFouls;
                _lastSetupMessage.FoulsTechnical = rulesDto.NumberOfAllowedTechnicalFouls;
                // The personal and technical maximums are set to the same values as the allowed
                // counts above.
                _lastSetupMessage.MaxFoulsPersonal = rulesDto.NumberOfAllowedPersonalFouls;
                _lastSetupMessage.MaxFoulsTechnical = rulesDto.NumberOfAllowedTechnicalFouls;

                _lastSetupMessage.Periods.Number = rulesDto.NumberOfPeriods;
                // The int cast truncates minutes. Example: a 10.5 minute period is stored as 10.
                _lastSetupMessage.Periods.Length = (int)rulesDto.PeriodLength.TotalMinutes;
                // ExtraTime is always set to 1, whatever the rules say.
                _lastSetupMessage.Periods.ExtraTime = 1;
                _lastSetupMessage.Periods.ExtraTimeLength = (int)rulesDto.OverTimePeriodLength.TotalMinutes;
                _lastSetupMessage.Periods.BreakPeriod = (int)rulesDto.BreakPeriodLength.TotalMinutes;
                _lastSetupMessage.Periods.BreakHalfTime = (int)rulesDto.BreakHalfLength.TotalMinutes;

                _lastSetupMessage.Timeouts.TimeoutsExtraTime = rulesDto.MaxTimeoutsCountOvertime;
                _lastSetupMessage.Timeouts.TimeoutsHalf1 = rulesDto.MaxTimeoutsCountHalf1;
                _lastSetupMessage.Timeouts.TimeoutsHalf2 = rulesDto.MaxTimeoutsCountHalf2;
                _lastSetupMessage.Timeouts.TimeoutsPeriod1 = rulesDto.MaxTimeoutsCountPeriod1;
                _lastSetupMessage.Timeouts.TimeoutsPeriod2 = rulesDto.MaxTimeoutsCountPeriod2;
                _lastSetupMessage.Timeouts.TimeoutsPeriod3 = rulesDto.MaxTimeoutsCountPeriod3;
                _lastSetupMessage.Timeouts.TimeoutsPeriod4 = rulesDto.MaxTimeoutsCountPeriod4;
                _lastSetupMessage.Timeouts.TimeoutsStyle = EventTranslator.Translate(rulesDto.TimeoutCountingStyle);
            }
        }

        /// <summary>
        /// Re-applies a free throw edit. The shot is removed from its old team's scorer and added
        /// again, worth 1 point, to the team named in the event. Linked child actions are revised
        /// only when the clock or the team changed.
        /// </summary>
        public void ApplyFreeThrowEdited(FreeThrowEditedEventDto eventDto)
        {
            lock (_sync)
            {
                UpdateLastStatusMessageTime(eventDto.UtcEventTime);

                var freeThrow = CloneActionMessageByDomainId(eventDto.GameActionId);
                ActionMessage foul = null;

                // The foul is optional. When present, its cloned message is passed as the parent
                // when the free throw is registered.
                if (eventDto.FoulId != null)
                {
                    foul = CloneActionMessageByDomainId(eventDto.FoulId.Value);
                }

                // Edit for period/team updates for any child events.
                bool childUpdatesNeeded = eventDto.GameTime.GameTime != freeThrow.Clock || eventDto.TeamId.ToDataContractFormat() != freeThrow.TeamNumber;

                // Example: a made free throw moved from team 1 to team 2 takes a point off team
                // 1's scorer and adds one to team 2's. The status message is rebuilt from the
                // scorers afterwards.
                var team = GetTeamScorer(freeThrow.TeamNumber);
                team.RemoveShot(eventDto.GameActionId);

                GetTeamScorer(eventDto.TeamId.ToDataContractFormat()).AddOrEditShot(
                    eventDto.GameActionId,
                    1,
                    eventDto.Succeeded);

                UpdateLastStatusMessageFromScorers();

                // The subtype is derived from the shot's position in its sequence and the sequence
                // length.
                freeThrow.SubType = GetFreeThrowType(eventDto.ShotSequenceNo, eventDto.SequenceLength);
                freeThrow.TeamNumber = eventDto.TeamId.ToDataContractFormat();
                freeThrow.Pno = GetPlayerPno(eventDto.TeamId, eventDto.PlayerId);
                freeThrow.Success = eventDto.Succeeded;

                // The game time is converted using _currentRules, so it depends on rules set by
                // ApplyGameRulesChanged.
                freeThrow.SetGameTime(eventDto.GameTime, _currentRules);

                // Must set Edited/IsFinal after all other properties are updated, since it increments MessageVersionNumber for final messages.
                freeThrow.SetEdited(eventDto.GameTime.ActualTimeUtc, freeThrow.MessageId);
                EditActionMessageFreeThrowQualifiers(freeThrow, eventDto.IsFastBreak, eventDto.SecondChancePoints, eventDto.PointsFromTurnover);

                RegisterActionMessage(freeThrow, eventDto.GameActionId, foul);

                // When neither clock nor team changed, the children already match and are not
                // re-registered.
                if (!childUpdatesNeeded)
                {
                    // Information updates that don't require a revision to child events.
                    return;
                }

                // Edit any linked action messages that depend on the free throw message.
                ActionMessage[] linkedChildMessages = _actionMessageLog.GetLinkedActionMessages(eventDto.GameActionId);
                // Each child gets the free throw's new clock and team, and is registered again
                // with the edited free throw as its parent.
                foreach (var childMessage in UpdateChildEventsTeamAndClockByParent(eventDto.GameTime,eventDto.TeamId, linkedChildMessages))
                {
                    RegisterActionMessage(childMessage, childMessage.ActionDomainId, freeThrow);
                }
            }
        }

        /// <summary>
        /// Records a free throw inserted at a given position. The scorer is credited first (1 point
        /// when made), then the status message is rebuilt, then the message is created and
        /// registered, linked to the optional foul.
        /// </summary>
        public void ApplyFreeThrowInserted(FreeThrowInsertedEventDto eventDto)
        {
            lock (_sync)
            {
                UpdateLastStatusMessageTime(eventDto.UtcEventTime);

                var team = GetTeamScorer(eventDto.TeamId.ToDataContractFormat());
                team.AddOrEditShot(
                    eventDto.GameActionId,
                    1,
                    eventDto.Succeeded);

                UpdateLastStatusMessageFromScorers();

                ActionMessage foul = null;

                if (eventDto.FoulId != null)
                {
                    foul = CloneActionMessageByDomainId(eventDto.FoulId.Value);
                }

                ActionSubType subType = GetFreeThrowType(eventDto.ShotSequenceNo, eventDto.SequenceLength);

                // The message is created relative to the position's game action id, so it sits
                // after that action rather than at the end.
                var actionMessage = CreateInsertedActionMessage(
                    ActionType.FreeThrow,
                    subType,
                    eventDto.Position.GameActionId,
                    eventDto.GameTime,
                    eventDto.Succeeded);
                actionMessage.TeamNumber = eventDto.TeamId.ToDataContractFormat();
                actionMessage.Pno = GetPlayerPno(eventDto.TeamId, eventDto.PlayerId);
                // The Inserted timestamp is the event time, while the action's own game time comes
                // from eventDto.GameTime.
                actionMessage.Inserted = eventDto.UtcEventTime;
                
                SetActionMessageFreeThrowQualifiers(actionMessage, eventDto.SecondChancePoints, eventDto.IsFastBreak, eventDto.PointsFromTurnover);

                RegisterActionMessage(actionMessage, eventDto.GameActionId, foul);
                // The game action log records the new id at the event's position after the message
                // is registered.
                _gameActionLog.InsertGameAction(eventDto.GameActionId, eventDto.Position);
            }
        }

        /// <summary>
        /// The event carries no team, so the shot edit is sent to both scorers. Scores change even
        /// when no action message is found and the method returns early.
        /// </summary>
        public void ApplyFreeThrowResultUpdated(FreeThrowResultUpdatedEventDto eventDto)
        {
            lock (_sync)
            {
                // Example: a free throw flipped from made to missed changes only the scorer that
                // holds that shot id, lowering its total by 1.
                _team1Scorer.EditShot(eventDto.GameActionId, eventDto.Succeeded);
                _team2Scorer.EditShot(eventDto.GameActionId, eventDto.Succeeded);
                UpdateLastStatusMessageFromScorers();

                var actionMessage = CloneActionMessageByDomainId(eventDto.GameActionId);
                if (actionMessage == null)
                {
                    return;
                }

                // Only the success flag changes on the clone, which is marked edited and
                // registered again.
                actionMessage.Success = eventDto.Succeeded;
                actionMessage.SetEdited(eventDto.UtcEventTime, actionMessage.MessageId);
                RegisterActionMessage(actionMessage, eventDto.GameActionId);
            }
        }

        #endregion
    }
}

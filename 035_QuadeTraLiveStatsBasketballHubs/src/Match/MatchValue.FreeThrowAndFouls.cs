/*
 * Handles free throw and foul actions in the match state: editing free throws and their effect on
 * the score, adding and linking fouls, managing fighting foul participants, and keeping free throw
 * containers in step with the free throws awarded on a foul. Most methods look up a view model by
 * id through _actions or GetGameActionContainer, change it, then pass its container to
 * RaiseContainerUpdated. Score-affecting edits run inside _actionsLog.TrackScores, and when that
 * call returns true the usual container update is skipped. Fighting foul participant and count
 * changes recompute the free throw suggestion with UpdateTotalFreeThrowsSuggestion.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.Aggregators.Common.Extensions;
using QuadeTra.LiveStats.Basketball.Hubs.Extensions;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.FightingFoul;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.FreeThrow;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.Foul;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.Turnover;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ContainerViewModels;
using QuadeTra.LiveStats.Basketball.Rulesets.Services;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match
{
    public sealed partial class MatchValue
    {
        #region Free Throws

        /// <summary>
        /// Applies a full edit to an existing free throw and its container, then refreshes the
        /// scoreboard, the container's position and the rebound options for its period.
        /// </summary>
        public void EditFreeThrow(int freeThrowId, GameActionTimeInfoDto actionTime, int? foulId, int sequenceLength, TeamIdDto teamId, long playerId, bool succeeded, bool fastBreak)
        {
            var freeThrow = _actions.GetAction<FreeThrowViewModel>(freeThrowId);
            // Captured before the edit. A change of team alone counts as a score change even when
            // the result stays the same, because the point moves to the other side.
            var scoreChanged = freeThrow.Succeeded != succeeded || freeThrow.TeamId != teamId;
            // The old period time is kept so RaiseContainerMoveIfNeeded can compare it with the
            // time after the edit.
            var previousPeriodTimeInMilliseconds = freeThrow.Container.GameTime.PeriodTimeInMilliseconds;
            
            // The foul stays null when no foul id is given, and the awarded shots then come from
            // the sequence length.
            FoulViewModel? foul = null;
            if (foulId.HasValue)
            {
                foul = _actions.GetAction<FoulViewModel>(foulId.Value);
            }
            
            // All changes that can affect the score happen inside this callback. A true result
            // makes the method return before the container update, move and rebound steps,
            // although the scoreboard is still refreshed first.
            var overtimeScoreAdjusted = _actionsLog.TrackScores((FreeThrowContainerViewModel)freeThrow.Container, freeThrowContainer =>
            {
                freeThrow.InGameTime = actionTime.ToHubInGameTime();
                freeThrow.CausedByFoulId = foulId;
                freeThrow.Succeeded = succeeded;
                freeThrow.TeamId = teamId;
                freeThrow.Player = GetPlayer(teamId, playerId);
                freeThrow.SequenceLength = sequenceLength;
                // A linked foul's awarded count wins, even when it is null. For example, no foul
                // and sequenceLength 2 gives Two.
                freeThrowContainer.AwardedShotsCount = foul?.AwardedFreeThrowsCount ?? SequenceLengthToAwardedShotsCount(sequenceLength);
                freeThrowContainer.FastBreak = fastBreak;
                freeThrowContainer.Foul = foul;
                freeThrowContainer.TeamId = teamId;

                // An assist on the container follows the free throw's new time and team so both
                // stay in the same place on the log.
                if (freeThrowContainer.Assist != null)
                {
                    freeThrowContainer.Assist.InGameTime = freeThrow.InGameTime;
                    freeThrowContainer.Assist.TeamId = freeThrow.TeamId;
                }
            });

            if (scoreChanged)
            {
                UpdateScoresOnScoreboard();
            }
            
            if (overtimeScoreAdjusted)
            {
                return;
            }
            
            RaiseContainerUpdated(freeThrow.Container);

            // The move check only runs when the free throw had a period time before the edit.
            if (previousPeriodTimeInMilliseconds.HasValue)
            {
                RaiseContainerMoveIfNeeded(previousPeriodTimeInMilliseconds.Value, freeThrow.Container);
            }
            
            // Rebound options are recomputed for the edited free throw's period. A missing time or
            // period passes null for both the number and the overtime flag.
            AllowNoReboundForLastShot(freeThrow.InGameTime?.Period?.Number, freeThrow.InGameTime?.Period?.IsOvertime);
            AllowReboundByNextAction(freeThrow.InGameTime?.Period?.Number, freeThrow.InGameTime?.Period?.IsOvertime);
        }

        /// <summary>
        /// Maps a sequence length of 0 to 3 onto the enum. Any other value, such as 4 or -1, gives
        /// None.
        /// </summary>
        private AwardedFreeThrows SequenceLengthToAwardedShotsCount(int sequenceLength)
        {
            return sequenceLength switch
            {
                0 => AwardedFreeThrows.None,
                1 => AwardedFreeThrows.One,
                2 => AwardedFreeThrows.Two,
                3 => AwardedFreeThrows.Three,
                _ => AwardedFreeThrows.None
            };
        }

        /// <summary>
        /// Builds a free throw view model with the resolved player, registers it with AddGameAction
        /// and returns it. A null actionTime throws ArgumentNullException before anything is added.
        /// </summary>
        private FreeThrowViewModel AddFreeThrowAction(int freeThrowId, GameActionTimeInfoDto actionTime, int? foulId, int sequenceNumber, int sequenceLength, TeamIdDto teamId, long playerId, bool succeeded, bool fastBreak, Guid setId)
        {
            ArgumentNullException.ThrowIfNull(actionTime, nameof(actionTime));

            var player = GetPlayer(teamId, playerId);
            var phase = new FreeThrowViewModel(freeThrowId, foulId, actionTime.ToHubInGameTime(), sequenceNumber, sequenceLength, player, succeeded, fastBreak, setId);
            AddGameAction(phase);
            return phase;
        }

        /// <summary>
        /// Changes only the made or missed result of a free throw.
        /// </summary>
        public void UpdateFreeThrowResult(int freeThrowId, bool succeeded)
        {
            var freeThrow = _actions.GetAction<FreeThrowViewModel>(freeThrowId);
            var scoreChanged = succeeded != freeThrow.Succeeded;

            var overtimeScoreAdjusted = _actionsLog.TrackScores((ScoringActionContainerViewModel)freeThrow.Container, shotContainer =>
            {
                freeThrow.Succeeded = succeeded;
            });
            
            // Unlike EditFreeThrow, the scoreboard refresh below still runs even when TrackScores
            // returns true.
            if (!overtimeScoreAdjusted)
            {
                RaiseContainerUpdated(freeThrow.Container);
            }

            if (scoreChanged)
            {
                UpdateScoresOnScoreboard();
            }
        }

        #endregion

        #region Fouls

        /// <summary>
        /// Creates a foul with no player yet, wraps it in its own container, and optionally pairs
        /// it with an earlier compensation foul. A null actionTime throws before anything is added.
        /// </summary>
        public void AddFoul(int foulId, GameActionTimeInfoDto actionTime, TeamIdDto teamId, ActionSubtypeDto subtype, CourtLocationInfoDto location, int? compensationFoulId, int? sourceFoulId)
        {
            ArgumentNullException.ThrowIfNull(actionTime, nameof(actionTime));

            // A missing court location leaves the foul without a field position.
            var fieldLocation = location == null ? null : location.ToHubActionPosition();
            
            var foul = new FoulViewModel(foulId, actionTime.ToHubInGameTime(), teamId, fieldLocation, null)
            {
                Subtype = subtype.ToHubFoulSubtype(),
                SourceFoulId = sourceFoulId
            };
            
            var foulContainer = (FoulContainerViewModel)foul.WrapInContainer();
            // Visibility depends on the subtype and the source foul link, so AssignFoulType
            // recomputes it whenever the subtype changes.
            foulContainer.IsVisible = ShouldFoulBeVisible(subtype, foul.SourceFoulId);
            // The container is added before the action is registered.
            AddContainer(foulContainer);
            AddGameAction(foul);
            _gameMessagesManager.SetMatchInProgress(Events);

            // The pairing is made in both directions. The earlier foul's container points at the
            // new foul, and the new container points at the earlier foul. Only the new container
            // raises an update.
            if (compensationFoulId != null)
            {
                var compensationFoulContainer = GetGameActionContainer<FoulContainerViewModel>(compensationFoulId.Value);
                compensationFoulContainer.CompensationFoul = foul;

                foulContainer.CompensationFoul = compensationFoulContainer.Foul;
                RaiseContainerUpdated(foulContainer);
            }
        }

        /// <summary>
        /// Records the second foul of a double foul inside the first foul's container instead of
        /// giving it a container of its own.
        /// </summary>
        public void AddFoulDouble(int gameActionId, int firstFoulId, long personId)
        {
            var firstFoul = _actions.GetAction<FoulViewModel>(firstFoulId);
            var firstContainer = (FoulContainerViewModel)firstFoul.Container;
            
            // FoulOn is dereferenced below, so the first container must already hold it.
            var firstFoulOn = firstContainer.FoulOn;
            
            // Time and team come from the FoulOn of the first container, while the subtype and a
            // copy of the location come from the first foul. The player is looked up in that same
            // team.
            var linkedFoul = new FoulViewModel(gameActionId, firstFoulOn.InGameTime.Copy(), firstFoulOn.TeamId, firstFoul.FieldLocation?.Copy(), null)
            {
                Subtype = firstFoul.Subtype,
                Player = GetPlayer(firstFoulOn.TeamId, personId),
                Container = firstContainer
            };
            
            // No container update is raised here, only the link and the action registration.
            firstContainer.LinkedFoul = linkedFoul;
            
            AddGameAction(linkedFoul);
            _gameMessagesManager.SetMatchInProgress(Events);
        }

        /// <summary>
        /// Sets the fouling player from the foul's own team. A null player id is passed on to
        /// GetPlayer unchanged.
        /// </summary>
        public void AllocateFoul(int foulId, long? playerId)
        {
            var foul = _actions.GetAction<FoulViewModel>(foulId);
            var player = GetPlayer(foul.TeamId, playerId);
            foul.Player = player;
            RaiseContainerUpdated(foul.Container);
        }

        public void AssignFoulType(int foulId, ActionSubtypeDto foulType)
        {
            var foul = _actions.GetAction<FoulViewModel>(foulId);
            foul.Subtype = foulType.ToHubFoulSubtype();
            
            // The container's visibility is refreshed because the new subtype may change it.
            var container = (FoulContainerViewModel)foul.Container;
            container.IsVisible = ShouldFoulBeVisible(foulType, foul.SourceFoulId);
            RaiseContainerUpdated(foul.Container);
        }

        /// <summary>
        /// Turns an offensive foul into a turnover that shares the foul's container.
        /// </summary>
        public void RegisterOffensiveFoulTurnover(int turnoverId, int foulId)
        {
            var container = GetGameActionContainer<FoulContainerViewModel>(foulId);
            var foul = container.Foul;
            // The turnover's player is looked up again from the foul's team and player id. A foul
            // with no player passes a null id.
            var player = GetPlayer(foul.TeamId, foul.Player?.Id);
            var turnover = new TurnoverViewModel(turnoverId, foul)
            {
                Player = player
            };
            // The container and turnover reference each other before the turnover is registered.
            container.Turnover = turnover;
            turnover.Container = container;
            AddGameAction(turnover);
            
            RaiseContainerUpdated(container);
        }
        
        /// <summary>
        /// Only records the link to the source foul. No update is raised and visibility is not
        /// recalculated here.
        /// </summary>
        public void LinkFoulToFightingFoul(int foulId, int sourceFoulId)
        {
            var container = GetGameActionContainer<FoulContainerViewModel>(foulId);
            var foul = container.Foul;
            foul.SourceFoulId = sourceFoulId;
        }
        
        /// <summary>
        /// Assigns a person, resolved by team, role and id, as the one charged with the foul.
        /// </summary>
        public void AllocateFoulToPerson(int foulId, long? personId, PersonRoleDto? role)
        {
            var foul = _actions.GetAction<FoulViewModel>(foulId);
            var person = GetPerson(foul.TeamId, role, personId);
            foul.Person = person;
            RaiseContainerUpdated(foul.Container);
        }
        
        #endregion

        #region Fighting Fouls
        
        /// <summary>
        /// Appends a new fighting foul to the log and then publishes its container.
        /// </summary>
        public void RegisterFightingFoul(int gameActionId, GameActionTimeInfoDto gameTime)
        {
            var fightingFoul = new FightingFoulViewModel(gameActionId, gameTime.ToHubInGameTime());
            AddGameAction(fightingFoul);
            RaiseContainerUpdated(fightingFoul.Container);
        }

        /// <summary>
        /// Places a fighting foul at a position relative to other actions instead of appending it.
        /// No container update is raised here.
        /// </summary>
        public void InsertFightingFoul(int gameActionId, GameActionRelativePositionDto position, GameActionTimeInfoDto gameTime)
        {
            var fightingFoul = new FightingFoulViewModel(gameActionId, gameTime.ToHubInGameTime());
            this.InsertGameAction(fightingFoul, position);
        }

        /// <summary>
        /// Adds a fighter whose foul type starts as the ruleset's default fighting foul type.
        /// </summary>
        public void AddFightParticipant(int gameActionId, TeamIdDto teamId, long personId, PersonRoleDto role, int foulId)
        {
            var ruleset = _gameRulesetProvider.GetGameRuleset(FixtureId);

            var container = GetGameActionContainer<FightingFoulContainerViewModel>(gameActionId);

            var fightingFoul = container.FightingFoul;

            // Any team id other than Team1 selects the Team2 list. The same pattern is used in the
            // methods below.
            var teamFighters = teamId == TeamIdDto.Team1
                ? fightingFoul.Team1Fighters
                : fightingFoul.Team2Fighters;

            teamFighters.Add(new FightingPerson
            {
                Person = GetPerson(teamId, role, personId),
                Role = role.ToHubPersonRole(),
                FoulId = foulId,
                FoulType = ruleset.FightingFoul.DefaultFightingFoulType.Value.ToActionSubtype().ToHubFoulSubtype(),
                IsFightingFoulType = true,
            });

            // This is the only caller here that passes the ruleset to the suggestion update. The
            // other callers pass null.
            container.SortFighterList(teamId);
            UpdateTotalFreeThrowsSuggestion(container, ruleset);
            RaiseContainerUpdated(container);
        }

        public void RemoveFightParticipant(int gameActionId, TeamIdDto teamId, long personId)
        {
            var container = GetGameActionContainer<FightingFoulContainerViewModel>(gameActionId);
            var fightingFoul = container.FightingFoul;

            var teamFighters = teamId == TeamIdDto.Team1
                ? fightingFoul.Team1Fighters
                : fightingFoul.Team2Fighters;

            // The fighter is matched on person id alone. The first match is removed.
            var fighterToRemove = teamFighters.FirstOrDefault(x => x.PersonId == personId);
            teamFighters.Remove(fighterToRemove);

            container.SortFighterList(teamId);
            UpdateTotalFreeThrowsSuggestion(container, ruleset: null);
            RaiseContainerUpdated(container);
        }

        public void SetFightingType(int gameActionId, TeamIdDto teamId, long personId, ActionSubtypeDto fightingType)
        {
            var container = GetGameActionContainer<FightingFoulContainerViewModel>(gameActionId);
            var fightingFoul = container.FightingFoul;

            var teamFighters = teamId == TeamIdDto.Team1
                ? fightingFoul.Team1Fighters
                : fightingFoul.Team2Fighters;

            // First throws when the person is not in that team's fighter list.
            var fighter = teamFighters.First(x => x.PersonId == personId);

            fighter.FoulType = fightingType.ToHubFoulSubtype();
            // The list is sorted again because the foul type can affect the order.
            container.SortFighterList(teamId);
            UpdateTotalFreeThrowsSuggestion(container, ruleset: null);
            RaiseContainerUpdated(container);
        }

        /// <summary>
        /// Stores the totals entered for both teams, then runs the suggestion update so it can take
        /// them into account.
        /// </summary>
        public void SetTotalFightingFreeThrowsCount(int gameActionId, int team1Count, int team2Count)
        {
            var container = GetGameActionContainer<FightingFoulContainerViewModel>(gameActionId);
            var fightingFoul = container.FightingFoul;
            fightingFoul.Team1TotalFreeThrowsToBeShot = team1Count;
            fightingFoul.Team2TotalFreeThrowsToBeShot = team2Count;

            UpdateTotalFreeThrowsSuggestion(container, ruleset: null);
            RaiseContainerUpdated(container);
        }

        /// <summary>
        /// Adds a team member to the fighter list using an existing ordinary foul. The fighter's
        /// type is copied from that foul, and IsFightingFoulType false marks it as not a fighting
        /// foul type. The list is not sorted here.
        /// </summary>
        public void AwardFoulToTeamMember(int fightingFoulId, TeamIdDto teamId, int teamMemberFoul, long teamMemberId)
        {
            var fightingFoulContainer = GetGameActionContainer<FightingFoulContainerViewModel>(fightingFoulId);
            var fightingFoul = fightingFoulContainer.FightingFoul;

            var teamFighters = teamId == TeamIdDto.Team1
                ? fightingFoul.Team1Fighters
                : fightingFoul.Team2Fighters;

            var fouledTeamMember = GetGameActionContainer<FoulContainerViewModel>(teamMemberFoul);

            teamFighters.Add(new FightingPerson()
            {
                FoulId = teamMemberFoul,
                FoulType = fouledTeamMember.Foul.Subtype,
                Role = PersonRole.TeamMember,
                Person = GetPerson(teamId, role: PersonRoleDto.TeamMember, teamMemberId),
                IsFightingFoulType = false
            });

            UpdateTotalFreeThrowsSuggestion(fightingFoulContainer, ruleset: null);
            RaiseContainerUpdated(fightingFoulContainer);
        }

        public void RemoveFoulFromTeamMember(int fightingFoulId, TeamIdDto teamId, int teamMemberFoul, long teamMemberId)
        {
            var fightingFoulContainer = GetGameActionContainer<FightingFoulContainerViewModel>(fightingFoulId);
            var fightingFoul = fightingFoulContainer.FightingFoul;

            var teamFighters = teamId == TeamIdDto.Team1
                ? fightingFoul.Team1Fighters
                : fightingFoul.Team2Fighters;

            // Both the foul id and the person must match, so the same person with a different foul
            // stays in the list.
            var teamMemberToRemove = teamFighters.FirstOrDefault(x => x.FoulId == teamMemberFoul && x.PersonId == teamMemberId);
            teamFighters.Remove(teamMemberToRemove);

            UpdateTotalFreeThrowsSuggestion(fightingFoulContainer, ruleset: null);
            RaiseContainerUpdated(fightingFoulContainer);
        }

        #endregion

        #region Free Throws and Fouls

        /// <summary>
        /// Stores how many free throws a foul awards and creates, removes or updates the matching
        /// free throw container.
        /// </summary>
        public void AwardFoulWithFreeThrows(int foulId, AwardedFreeThrows? awardedFreeThrows, bool raisedByFreeThrowEdit)
        {
            var foul = _actions.GetAction<FoulViewModel>(foulId);
            foul.AwardedFreeThrowsCount = awardedFreeThrows;

            RaiseContainerUpdated(foul.Container);

            if (raisedByFreeThrowEdit)
            {
                // The call came from the player picker in free throws
                // so no need to update the free throw chain.
                return;
            }

            // The free throw container is found through its FoulId. The three branches below
            // depend on whether it exists.
            var freeThrowContainer = _actionsLog.FindContainer<FreeThrowContainerViewModel>(c => c.FoulId == foulId);
            
            // A lifted comparison with null is false, so a null award never creates a container. A
            // new container takes its shooter from the FoulOn player and its rebound flags from
            // the game ruleset.
            if (awardedFreeThrows > AwardedFreeThrows.None && freeThrowContainer == null)
            {
                var foulContainer = GetGameActionContainer<FoulContainerViewModel>(foulId);
                var ruleset = _gameRulesetProvider.GetGameRuleset(FixtureId).Game;
                freeThrowContainer = new FreeThrowContainerViewModel(foul, foulContainer.FoulOn?.Player?.Id, ruleset.IsNoReboundEnabled, ruleset.AreReboundsEnabled);
                AddFreeThrowContainer(freeThrowContainer);
            }
            else if (awardedFreeThrows is null or AwardedFreeThrows.None &&
                     freeThrowContainer != null &&
                     freeThrowContainer.Shot1 == null)
            {
                _actionsLog.RemoveContainer(freeThrowContainer, true);
            }
            else if (freeThrowContainer != null)
            {
                freeThrowContainer.AwardedShotsCount = awardedFreeThrows;
                RaiseContainerUpdated(freeThrowContainer);
            }
        }

        #endregion
    }
}

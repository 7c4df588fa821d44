/*
 * Records and edits the injury, recovery and set-piece actions (throw-ins, free kicks, goal kicks)
 * of a game, plus a bare VAR action, in the game's action log. Injury and recovery changes are
 * kept consistent through two links: each recovery points at its injury, and the injury's
 * EffectAction points back at the recovery. After any change, a player's IsInjured flag is
 * recomputed from the log, and NotifyPlayersUpdated is called only when some flag actually
 * flipped. Edit methods rebuild GameTime values, keeping the stored actual UTC time and phase and
 * replacing only the game-clock milliseconds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Aggregation;
using QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging;
using QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Actions;
using QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Containers;
using QuadeTra.LiveStats.Football.Hubs.Games.Models;
using QuadeTra.LiveStats.Football.Hubs.Games.Models.Clocks;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Hubs.Extensions;
using Actions = QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Actions;

namespace QuadeTra.LiveStats.Football.Hubs.Games {
    public sealed partial class GameValue: AggregatedValueBase {
        internal void RecordInjury(int gameActionId, GameTime gameTime, TeamId teamId, bool isOffPitch) {
            var action = new Actions.Injury {
                Id = gameActionId,
                GameTime = gameTime,
                TeamId = teamId,
                IsOffPitch = isOffPitch,
            };

            AddGameAction(action);
        }
        
        internal void AllocateInjuryToPlayer(int gameActionId, int playerId) {
            UpdateGameAction<Actions.Injury>(gameActionId, injury => {
                // The old player id is kept so that player's flag can be recomputed once the
                // injury no longer names them.
                var previousPlayerId = injury.PlayerId;
                injury.PlayerId = playerId;

                // The non-short-circuit `|` makes sure both the previous and the new player are
                // re-evaluated; with `||`, a change to the first would skip updating the second.
                if (UpdateInjuredPlayerState(injury.TeamId, previousPlayerId) | UpdateInjuredPlayerState(injury)) {
                    NotifyPlayersUpdated();
                }
            });
        }

        internal void RecoverPlayerFromInjury(int recoveryId, GameTime gameTime, int injuryId) {
            // The recovery holds this same injury instance, which is what FindInjuryRecovery
            // matches against by reference.
            var injury = _actionLog.GetAction<Actions.Injury>(injuryId);

            var action = new Actions.Recovery {
                Id = recoveryId,
                Injury = injury,
                GameTime = gameTime,
                CausedByAction = injury,
            };

            // The recovery is added before the state is recomputed, so FindInjuryRecovery can
            // already find it when the player's flag is re-evaluated.
            AddGameAction(action);

            UpdateGameAction<Actions.Injury>(injury, x => {
                x.EffectAction = action;
            });

            if (UpdateInjuredPlayerState(injury)) {
                NotifyPlayersUpdated();
            }
        }
        
        /// <summary>
        /// Same as RecoverPlayerFromInjury, except the recovery is placed at a relative position in
        /// the log instead of being appended.
        /// </summary>
        internal void InsertRecovery(int recoveryId, GameTime gameTime, int injuryId, GameActionRelativePosition position) {
            var injury = _actionLog.GetAction<Actions.Injury>(injuryId);

            var action = new Actions.Recovery {
                Id = recoveryId,
                Injury = injury,
                GameTime = gameTime,
                CausedByAction = injury,
            };

            InsertGameAction(action, position);

            UpdateGameAction<Actions.Injury>(injury, x => {
                x.EffectAction = action;
            });

            if (UpdateInjuredPlayerState(injury)) {
                NotifyPlayersUpdated();
            }
        }
        
        public void UpdatePlayerRecovery(int gameActionId, int injuryId, TimeSpan phaseTime) {
            UpdateGameAction<Actions.Recovery>(gameActionId, recovery => {
                // The milliseconds are set on the existing GameTime instance, and this happens
                // before the early return, so the time is updated even when the injury stays the
                // same.
                recovery.GameTime.GameTimeMilliSeconds = (int)phaseTime.TotalMilliseconds;

                if (recovery.Injury.Id == injuryId) {
                    return;
                }
                
                var previousInjury = recovery.Injury;
                var injury = _actionLog.GetAction<Actions.Injury>(injuryId);
                
                recovery.Injury = injury;
                
                // The injury this recovery leaves loses its EffectAction, so it no longer points
                // at the recovery.
                SetEffectActionAndNotify(previousInjury, null);
                
                // `|` recomputes both the injury that was left and the newly linked one, because a
                // change to one does not imply a change to the other.
                if (UpdateInjuredPlayerState(previousInjury) | UpdateInjuredPlayerState(recovery.Injury)) {
                    NotifyPlayersUpdated();
                }
            });

            // This runs outside the lambda, so the cause/effect link is reset even on the
            // early-return path where the injury id did not change.
            SetCauseEffectLinkAndNotifyActions(gameActionId, injuryId);
        }

        public void DeletePlayerRecovery(int recoveryId) {
            // The recovery is fetched before removal so its team, player and cause link are still
            // available afterwards.
            var recovery = GetGameAction<Actions.Recovery>(recoveryId);

            RemoveActionFromContainer(recoveryId);

            RemoveCausedLinkAndNotifyCausedByAction(recovery);

            // With the recovery gone, the player's last injury may now count as unrecovered, which
            // can flip IsInjured back to true.
            if (UpdateInjuredPlayerState(recovery.TeamId, recovery.PlayerId)) {
                NotifyPlayersUpdated();
            }
        }
        
        /// <summary>
        /// Returns true only when the player's IsInjured flag really changed, and false when
        /// TryGetPlayer finds no player. If isInjured is given, it is used as is; otherwise the
        /// state is derived from the log.
        /// </summary>
        private bool UpdateInjuredPlayerState(TeamId teamId, int? playerId, bool? isInjured = null) {
            if (!TryGetPlayer(teamId, playerId, out var player)) {
                return false;
            }
            
            var isPlayerInjured = isInjured ?? IsPlayerInjured(teamId, player.Id);

            if (player.IsInjured == isPlayerInjured) {
                return false;
            }
            
            player.IsInjured = isPlayerInjured;
            return true;
        }

        private bool UpdateInjuredPlayerState(Actions.Injury injury, bool? isInjured = null) {
            return UpdateInjuredPlayerState(injury.TeamId, injury.PlayerId, isInjured);
        }

        private bool IsPlayerInjured(TeamId teamId, int playerId) {
            // Only the player's last injury container counts. An earlier injury that was never
            // recovered is ignored once a later one exists.
            var injury = _actionLog.FindLastContainer<InjuryContainer>(i => i.Injury.TeamId == teamId && i.Injury.PlayerId == playerId);

            return injury != null && !IsInjuryRecovered(injury);
        }
        
        private bool IsInjuryRecovered(InjuryContainer injuryContainer) {
            return FindInjuryRecovery(injuryContainer.Injury) != null;
        }

        private RecoveryContainer FindInjuryRecovery(Actions.Injury injury) {
            // The search starts at the injury's own container, so only recoveries at or after the
            // injury are considered. The first recovery whose Injury is this exact instance wins.
            return _actionLog
                .EnumerateFrom<RecoveryContainer>(injury.Container)
                .FirstOrDefault(r => r.Recovery.Injury == injury);
        }

        internal void DeleteInjury(int injuryId) {
            var injury = GetGameAction<Actions.Injury>(injuryId);
            
            // The injury is removed before recomputing, so IsPlayerInjured then sees the player's
            // previous injury container (if there is one) as the last.
            RemoveActionFromContainer(injuryId);

            if (UpdateInjuredPlayerState(injury)) {
                NotifyPlayersUpdated();
            }
        }

        internal void EditInjury(int gameActionId, TeamId teamId, bool isOffPitch, int? playerId, TimeSpan gameTime) {
            var injury = _actionLog.GetAction<Actions.Injury>(gameActionId);

            // The old team and player are captured before overwriting so the player who was named
            // before can have their flag cleared.
            var previousTeamId = injury.TeamId;
            var previousPlayerId = injury.PlayerId;

            injury.TeamId = teamId;
            injury.IsOffPitch = isOffPitch;
            injury.PlayerId = playerId;
            // For example, a gameTime of 12 min 30 s becomes 750000 milliseconds. The fractional
            // part of TotalMilliseconds is dropped by the cast.
            injury.GameTime = new GameTime {
                ActualTimeUtc = injury.GameTime.ActualTimeUtc,
                Phase = injury.GameTime.Phase,
                GameTimeMilliSeconds = (int)gameTime.TotalMilliseconds,
            };
            
            // Here the recovery is matched by injury id, not by reference, and the search again
            // starts from the injury's container.
            var recovery = _actionLog
                .EnumerateFrom<RecoveryContainer>(injury.Container)
                .FirstOrDefault(r => r.Recovery.Injury.Id == gameActionId);

            if (recovery != null) {
                recovery.Recovery.TeamId = injury.TeamId;
                // The recovery mirrors the injury's team and player. A null player id is stored as
                // 0 by GetValueOrDefault.
                recovery.Recovery.PlayerId = injury.PlayerId.GetValueOrDefault();
                _gameChangesNotifier.NotifyContainerUpdated(recovery);
            }
            
            // Both results are stored in variables before the `||`, so both players are updated
            // whatever the first result is.
            var injuredPlayerOnInjuryUpdated = UpdateInjuredPlayerState(previousTeamId, previousPlayerId);
            var injuredPlayerOnRecoveryUpdated = UpdateInjuredPlayerState(injury);

            if (injuredPlayerOnInjuryUpdated || injuredPlayerOnRecoveryUpdated) {
                NotifyPlayersUpdated();
            }

            _gameChangesNotifier.NotifyContainerUpdated(injury.Container);
        }
        
        internal void InsertInjury(int gameActionId, GameTime gameTime, TeamId teamId, bool isOffPitch, int? playerId, GameActionRelativePosition position) {
            var action = new Actions.Injury {
                Id = gameActionId,
                GameTime = gameTime,
                TeamId = teamId,
                IsOffPitch = isOffPitch,
                PlayerId = playerId,
            };

            InsertGameAction(action, position);

            // The inserted injury is placed by position in the log, so it only marks the player
            // injured if it is that player's last injury and no later recovery refers to it.
            if (UpdateInjuredPlayerState(action)) {
                NotifyPlayersUpdated();
            }
        }


        internal void AddThrowIn(int gameActionId, GameTime gameTime, TeamId teamId) {
            var action = new ThrowIn(gameActionId, gameTime, teamId);
            AddGameAction(action);
            // Logging a throw-in marks the game as in progress at the throw-in's actual UTC time.
            // The insert path does not do this.
            SetGameInProgress(gameTime.ActualTimeUtc);
        }

        internal void AssignThrowInPitchLocation(int gameActionId, Location pitchLocation) {
            UpdateGameAction<ThrowIn>(gameActionId, throwIn => throwIn.PitchLocation = pitchLocation);
        }

        internal void EditThrowIn(int throwInId, TimeSpan concededTime, TimeSpan takenTime, TeamId teamId, Location throwInLocation, Location takenLocation) {
            UpdateGameAction<ThrowIn>(throwInId, throwIn => {
                throwIn.PitchLocation = throwInLocation;
                throwIn.TeamId = teamId;

                throwIn.GameTime = new GameTime {
                    ActualTimeUtc = throwIn.GameTime.ActualTimeUtc,
                    Phase = throwIn.GameTime.Phase,
                    GameTimeMilliSeconds = (int)concededTime.TotalMilliseconds
                };

                // Actions recorded through AddThrowIn have no TakenDetails yet, so they are
                // created here before the taken time is set.
                if (throwIn.TakenDetails == null) {
                    throwIn.TakenDetails = new TakenDetails();
                }

                // The taken time keeps its earlier actual UTC time. If no taken time existed, it
                // falls back to the throw-in's own actual time. The phase always follows the
                // throw-in's phase.
                throwIn.TakenDetails.TakenGameTime = new GameTime {
                    ActualTimeUtc = throwIn.TakenDetails.TakenGameTime?.ActualTimeUtc ?? throwIn.GameTime.ActualTimeUtc,
                    Phase = throwIn.GameTime.Phase,
                    GameTimeMilliSeconds = (int)takenTime.TotalMilliseconds
                };

                throwIn.TakenDetails.BallLandingLocation = takenLocation;
            });
        }

        internal void InsertThrowIn(int gameActionId, DateTime insertTimeUtc, GameTime gameTime, TeamId teamId, Location throwInFromLocation, Location takenLocation, TimeSpan takenTime, GameActionRelativePosition position) {
            // For inserted throw-ins, insertTimeUtc is used as the taken time's actual UTC time,
            // while the throw-in itself keeps gameTime.
            var throwIn = new ThrowIn(gameActionId, gameTime, teamId) {
                PitchLocation = throwInFromLocation,
                TakenDetails = new TakenDetails {
                    BallLandingLocation = takenLocation,
                    TakenGameTime = new GameTime {
                        ActualTimeUtc = insertTimeUtc,
                        GameTimeMilliSeconds = (int)takenTime.TotalMilliseconds,
                        Phase = gameTime.Phase,
                    },
                },
            };
            InsertGameAction(throwIn, position);
        }

        internal void AddFreeKick(int gameActionId, GameTime gameTime, TeamId teamId)  {
            AddFreeKick(gameActionId, gameTime, teamId, null);
        }

        internal void AddFreeKickFromAction(int penaltyId, GameTime gameTime, TeamId teamId, int causedByActionId) {
            // The cause link is set through the setData callback, so it is in place before
            // AddGameAction adds the free kick.
            AddFreeKick(penaltyId, gameTime, teamId, freeKick => {
                SetCausedLinkAndNotifyCausedByAction(freeKick, causedByActionId);
            });
        }

        private void AddFreeKick(int freeKickId, GameTime gameTime, TeamId teamId, Action<FreeKick> setData)  {
            var freeKick = new FreeKick(freeKickId, gameTime, teamId);
            
            // setData is optional; AddFreeKick without a cause passes null, so nothing is invoked.
            setData?.Invoke(freeKick);
            
            AddGameAction(freeKick);
            
            SetGameInProgress(gameTime.ActualTimeUtc);
        }

        internal void AssignFreeKickPitchLocation(int gameActionId, Location pitchLocation) {
            UpdateGameAction<FreeKick>(gameActionId, action => action.PitchLocation = pitchLocation);
        }

        internal void AssignFreeKickReason(int gameActionId, FreeKickReason? reason) {
            UpdateGameAction<FreeKick>(gameActionId, action => action.Reason = reason);
        }
        
        internal void AssignFreeKickCommittedPlayer(int freeKickId, int? fouledPlayerId) {
            UpdateGameAction<FreeKick>(freeKickId, freeKick => {
                // The player is looked up in the team returned by Opponent() for the free kick's
                // own team, and the result is stored in FouledPlayer.
                freeKick.FouledPlayer = GetTeam(freeKick.TeamId.Opponent()).GetPlayer(fouledPlayerId);
            });
        }

        internal void AssignFreeKickSufferedPlayer(int gameActionId, int? playerId) {
            UpdateGameAction<FreeKick>(gameActionId, action => action.SufferedPlayerId = playerId);
        }

        internal void EditFreeKick(int freeKickId, TimeSpan concededTime, TimeSpan takenTime, TeamId teamId, Location pitchLocation, Location takenLocation, FreeKickReason? reason, int? sufferedPlayerId, int? committedPlayerId, int? causedByActionId) {
            UpdateGameAction<FreeKick>(freeKickId, freeKick => {
                freeKick.PitchLocation = pitchLocation;
                freeKick.TeamId = teamId;

                freeKick.GameTime = new GameTime {
                    ActualTimeUtc = freeKick.GameTime.ActualTimeUtc,
                    Phase = freeKick.GameTime.Phase,
                    GameTimeMilliSeconds = (int) concededTime.TotalMilliseconds,
                };

                if (freeKick.TakenDetails == null) {
                    freeKick.TakenDetails = new TakenDetails();
                }

                // Same rule as for throw-ins: the earlier taken UTC time is kept if there was one,
                // otherwise the free kick's own actual time is used, and the phase follows the
                // free kick.
                freeKick.TakenDetails.TakenGameTime = new GameTime {
                    ActualTimeUtc = freeKick.TakenDetails.TakenGameTime?.ActualTimeUtc ?? freeKick.GameTime.ActualTimeUtc,
                    Phase = freeKick.GameTime.Phase,
                    GameTimeMilliSeconds = (int) takenTime.TotalMilliseconds,
                };

                freeKick.TakenDetails.BallLandingLocation = takenLocation;

                freeKick.SufferedPlayerId = sufferedPlayerId;
                freeKick.CommittedPlayerId = committedPlayerId;
                freeKick.Reason = reason;

                // The cause link is updated inside the same update callback, after all other
                // fields are set.
                UpdateCausedLinkAndNotifyCausedByAction(freeKick, causedByActionId);
            });
        }

        internal void InsertFreeKick(int gameActionId, GameTime gameTime, TimeSpan takenTime, TeamId teamId, Location pitchLocation, Location takenLocation, FreeKickReason? reason, int? sufferedPlayerId, int? committedPlayerId, GameActionRelativePosition position, int? causedByActionId) {
            var action = new FreeKick(gameActionId, gameTime, teamId) {
                CommittedPlayerId = committedPlayerId,
                SufferedPlayerId = sufferedPlayerId,
                Reason = reason,
                PitchLocation = pitchLocation,
                TakenDetails = new TakenDetails {
                    BallLandingLocation = takenLocation,
                    TakenGameTime = new GameTime {
                        ActualTimeUtc = gameTime.ActualTimeUtc,
                        GameTimeMilliSeconds = (int) takenTime.TotalMilliseconds,
                        Phase = gameTime.Phase,
                    },
                },
            };

            // The cause link is attached before the free kick is inserted into the log.
            UpdateCausedLinkAndNotifyCausedByAction(action, causedByActionId);
            
            InsertGameAction(action, position);
        }

        internal void DeleteFreeKick(int gameActionId) {
            var freeKick = GetGameAction<FreeKick>(gameActionId);

            // If a booking caused this free kick, the booking's EffectAction is cleared first so
            // it does not keep pointing at a removed action.
            if (freeKick.IsCausedByAction && freeKick.CausedByAction is Booking booking) {
                UpdateGameAction<Booking>(booking.Id.Value, b => b.EffectAction = null);
            }
            
            RemoveActionFromContainer(gameActionId);
            
            // Removing the free kick changes that team's section stats, so they are recalculated
            // for the free kick's team.
            RecalculateTeamSectionStats(freeKick.TeamId);
        }

        internal void AddGoalKick(int gameActionId, GameTime gameTime, TeamId teamId) {
            var action = new GoalKick(gameActionId, gameTime, teamId);
            AddGameAction(action);
            // As with throw-ins and free kicks, adding a goal kick marks the game as in progress.
            SetGameInProgress(gameTime.ActualTimeUtc);
        }

        internal void AssignGoalKickPitchLocation(int gameActionId, Location pitchLocation) {
            UpdateGameAction<GoalKick>(gameActionId, action => action.PitchLocation = pitchLocation);
        }


        internal void EditGoalKick(int goalKickId, TimeSpan concededTime, TimeSpan takenTime, TeamId teamId, Location takenLocation, Location pitchLocation) {
            UpdateGameAction<GoalKick>(goalKickId, goalKick => {
                goalKick.TeamId = teamId;
                goalKick.PitchLocation = pitchLocation;

                goalKick.GameTime = new GameTime {
                    ActualTimeUtc = goalKick.GameTime.ActualTimeUtc,
                    Phase = goalKick.GameTime.Phase,
                    GameTimeMilliSeconds = (int) concededTime.TotalMilliseconds,
                };

                if (goalKick.TakenDetails == null) {
                    goalKick.TakenDetails = new TakenDetails();
                }

                // The taken time follows the same rule as for throw-ins and free kicks: the
                // earlier UTC time is kept, otherwise the goal kick's own time is used.
                goalKick.TakenDetails.TakenGameTime = new GameTime {
                    ActualTimeUtc = goalKick.TakenDetails.TakenGameTime?.ActualTimeUtc ?? goalKick.GameTime.ActualTimeUtc,
                    Phase = goalKick.GameTime.Phase,
                    GameTimeMilliSeconds = (int) takenTime.TotalMilliseconds,
                };

                goalKick.TakenDetails.BallLandingLocation = takenLocation;
            });
        }

        internal void InsertGoalKick(int gameActionId, DateTime insertTimeUtc, GameTime gameTime, TeamId teamId, Location takenLocation, TimeSpan takenTime, Location pitchLocation, GameActionRelativePosition position) {
            // The taken time uses insertTimeUtc for its actual UTC time, while the goal kick
            // itself uses gameTime.
            var action = new GoalKick(gameActionId, gameTime, teamId) {
                PitchLocation = pitchLocation,
                TakenDetails = new TakenDetails {
                    BallLandingLocation = takenLocation,
                    TakenGameTime = new GameTime {
                        ActualTimeUtc = insertTimeUtc,
                        GameTimeMilliSeconds = (int) takenTime.TotalMilliseconds,
                        Phase = gameTime.Phase,
                    },
                },
            };
            InsertGameAction(action, position);
        }

        internal void AddVar(int varId, GameTime gameTime) {
            // A VAR action carries only an id and a time. Unlike the set pieces, adding it does
            // not mark the game in progress.
            var action = new Actions.Var(varId, gameTime);
            AddGameAction(action);
        } 
    }
}

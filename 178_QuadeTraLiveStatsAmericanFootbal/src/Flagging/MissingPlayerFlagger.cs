/*
 * Sets or clears "missing player" flags on game actions by working out, for each action class,
 * which player slots must be filled and whether they are empty. UpdateGameActionFlags asks
 * ProcessAction for (flag name, should-be-set) pairs and applies each pair through TryUpdateFlag.
 * Each flag name is the Flag_MissingPlayer format filled with a role label. ProcessAction
 * dispatches on the action's runtime class to one GetGameActionFlags overload or to a shared case,
 * and IsPlayerMissing is the common test for player-or-team slots. The action is yielded once if
 * any flag changed.
 */
using System;
using System.Collections.Generic;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs.Actions;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Services;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Flagging
{
    public class MissingPlayerFlagger : IGameActionFlagger
    {
        /// <summary>
        /// Used only for the quarterback-hurry and broken-up-by labels in the pass flags; every
        /// other label is read straight from Properties.Resources.
        /// </summary>
        private readonly IResourceManager<Properties.Resources> _resourceManager;
        public MissingPlayerFlagger(IResourceManager<Properties.Resources> resourceManager)
        {
            _resourceManager = resourceManager;
        }

        /// <summary>
        /// ProcessAction switches on the action's class rather than on Type, so a type added here
        /// needs a matching case there, or it reaches the default branch and throws.
        /// </summary>
        public bool IsApplicable(GameAction action)
        {
            return
                action.Type.In(
                    ActionType.FieldGoal,
                    ActionType.Fumble,
                    ActionType.Kickoff,
                    ActionType.Pass,
                    ActionType.Snap,
                    ActionType.Tackle,
                    ActionType.Punt,
                    ActionType.Recover,
                    ActionType.Return,
                    ActionType.Rush,
                    ActionType.Touchdown);
        }

        /// <summary>
        /// The metadata argument is not read. Because the method is an iterator, nothing here, flag
        /// updates included, runs until the caller enumerates the result.
        /// </summary>
        public IEnumerable<GameAction> UpdateGameActionFlags(GameAction modifiedGameAction, FlaggerMetadata metadata)
        {
            var flagsValues = ProcessAction(modifiedGameAction);
            bool updated = false;
            // Every pair is applied even after an earlier one changed, so all flags stay current.
            // For example, if only the third of a pass action's five pairs changes, updated turns
            // true there, stays true, and the action is yielded once.
            foreach ((var flag, var value) in flagsValues)
            {
                bool flagUpdated = modifiedGameAction.TryUpdateFlag(flag, value);
                if (!updated)
                {
                    updated = flagUpdated;
                }
            }

            if (updated)
            {
                yield return modifiedGameAction;
            }
        }

        private IEnumerable<(string, bool)> ProcessAction(GameAction gameAction)
        {
            switch (gameAction)
            {
                case FieldGoalAction fieldGoal:
                    return GetGameActionFlags(fieldGoal);
                case FumbleAction fumble:
                    return GetGameActionFlags(fumble);
                case KickoffAction kickoff:
                    return GetGameActionFlags(kickoff);
                case PassAction pass:
                    return GetGameActionFlags(pass);
                case SnapAction snap:
                    return GetGameActionFlags(snap);
                case TackleAction tackle:
                    return GetGameActionFlags(tackle);
                case PuntAction punt:
                    return GetGameActionFlags(punt);
                // These four classes share a single check on PlayerOrTeam. The label is the
                // scoring-player one when the action implements IScoringAction, and the generic
                // player one otherwise.
                case RecoverAction _:
                case ReturnAction _:
                case RushAction _:
                case TouchdownAction _:
                {
                    // If the action does not implement IActionWithPlayer, the cast gives null and
                    // IsPlayerMissing(null) returns true, so the flag is set.
                    var actionWithPlayer = gameAction as IActionWithPlayer;
                    string actionType = gameAction is IScoringAction
                        ? Properties.Resources.MissingPlayer_ScoringPlayer
                        : Properties.Resources.MissingPlayer_Player;

                    return new (string, bool)[]
                    {
                        (
                            string.Format(
                                Properties.Resources.Flag_MissingPlayer,
                                actionType
                            ),
                            IsPlayerMissing(actionWithPlayer?.PlayerOrTeam)
                        )
                    };
                }
                // Any class not listed above throws, with "Type" as the parameter name and the
                // action's Type as the value.
                default:
                    throw new ArgumentOutOfRangeException(nameof(gameAction.Type), gameAction.Type, "Unexpected ActionType");
            }
        }

        private static IEnumerable<(string, bool)> GetGameActionFlags(FieldGoalAction fieldGoal)
        {
            // Only a made field goal has a scorer, so the scorer is checked only when the result
            // is made.
            bool scoringPlayerMissing = fieldGoal.Result == FieldGoalResult.Made && IsPlayerMissing(fieldGoal.PlayerOrTeam);

            // For any result other than Made, the pair carries false whether or not a player is
            // recorded.
            yield return (
                string.Format(
                    Properties.Resources.Flag_MissingPlayer,
                    Properties.Resources.MissingPlayer_ScoringPlayer
                ),
                scoringPlayerMissing
            );
        }

        /// <summary>
        /// The flag is true only when the fumble is not marked NoForce and no ForcedByPlayerId is
        /// recorded. With NoForce true it is false whatever the id.
        /// </summary>
        private static IEnumerable<(string, bool)> GetGameActionFlags(FumbleAction fumble)
        {
            bool forcedByMissing = !fumble.NoForce && !fumble.ForcedByPlayerId.HasValue;

            yield return (
                string.Format(
                    Properties.Resources.Flag_MissingPlayer,
                    Properties.Resources.MissingPlayer_ForcedBy
                ),
                forcedByMissing
            );
        }

        /// <summary>
        /// The flag depends only on KickerId; the kickoff's outcome is not considered.
        /// </summary>
        private static IEnumerable<(string, bool)> GetGameActionFlags(KickoffAction kickoff)
        {
            bool kickerMissing = !kickoff.KickerId.HasValue;

            yield return (
                string.Format(
                    Properties.Resources.Flag_MissingPlayer,
                    Properties.Resources.MissingPlayer_Kicker
                ),
                kickerMissing
            );
        }

        /// <summary>
        /// This overload is not static because two of its labels come through _resourceManager. It
        /// yields five pairs: the first four take their value from the PassAction's own
        /// Is...Missing properties, and the last applies IsPlayerMissing to PlayerOrTeam.
        /// </summary>
        private IEnumerable<(string, bool)> GetGameActionFlags(PassAction pass)
        {
            yield return (
                string.Format(
                    Properties.Resources.Flag_MissingPlayer,
                    Properties.Resources.MissingPlayer_Receiver
                ),
                pass.IsReceiverMissing
            );
            yield return (
                string.Format(
                    Properties.Resources.Flag_MissingPlayer,
                    Properties.Resources.MissingPlayer_Interceptor
                ),
                pass.IsInterceptorMissing
            );
            yield return (
                string.Format(
                    Properties.Resources.Flag_MissingPlayer,
                    _resourceManager.Get(nameof(Properties.Resources.MissingPlayer_QbHurry))
                ),
                pass.IsQbHurryPlayerMissing
            );
            yield return (
                string.Format(
                    Properties.Resources.Flag_MissingPlayer,
                    _resourceManager.Get(nameof(Properties.Resources.MissingPlayer_BrokenUpBy))
                ),
                pass.IsBrokenUpPlayerMissing
            );
            yield return (
                string.Format(
                    Properties.Resources.Flag_MissingPlayer,
                    Properties.Resources.MissingPlayer_Player
                ),
                IsPlayerMissing(pass.PlayerOrTeam)
            );
        }

        /// <summary>
        /// An assisted tackle is never flagged, even with no tackler recorded.
        /// </summary>
        private static IEnumerable<(string, bool)> GetGameActionFlags(TackleAction tackle)
        {
            bool tacklerMissing = IsPlayerMissing(tackle.Tackler) && !tackle.IsAssisted();

            yield return (
                string.Format(
                    Properties.Resources.Flag_MissingPlayer,
                    Properties.Resources.MissingPlayer_Tackler
                ),
                tacklerMissing
            );
        }

        /// <summary>
        /// The kicker is checked only in field goal formation and the punter only in punt
        /// formation, while a quarterback is always required. For example, a punt formation with a
        /// punter but no QbId gives kicker false, punter false and quarterback true.
        /// </summary>
        private static IEnumerable<(string, bool)> GetGameActionFlags(SnapAction snap)
        {
            bool kickerMissing = snap.Formation == SnapFormation.FieldGoal &&
                                 IsPlayerMissing(snap.Kicker);

            bool punterMissing = snap.Formation == SnapFormation.Punt &&
                                 IsPlayerMissing(snap.Punter);

            bool qbMissing = !snap.QbId.HasValue;

            yield return (
                string.Format(
                    Properties.Resources.Flag_MissingPlayer,
                    Properties.Resources.MissingPlayer_Kicker
                ),
                kickerMissing
            );
            yield return (
                string.Format(
                    Properties.Resources.Flag_MissingPlayer,
                    Properties.Resources.MissingPlayer_Punter
                ),
                punterMissing
            );
            yield return (
                string.Format(
                    Properties.Resources.Flag_MissingPlayer,
                    Properties.Resources.MissingPlayer_Quarterback
                ),
                qbMissing
            );
        }

        /// <summary>
        /// A punt that is not blocked is never flagged; a blocked punt is flagged when
        /// BlockedByPlayerId has no value.
        /// </summary>
        private static IEnumerable<(string, bool)> GetGameActionFlags(PuntAction punt)
        {
            bool blockedByMissing = punt.Blocked &&
                                    !punt.BlockedByPlayerId.HasValue;

            yield return (
                string.Format(
                    Properties.Resources.Flag_MissingPlayer,
                    Properties.Resources.MissingPlayer_BlockedBy
                ),
                blockedByMissing
            );
        }

        /// <summary>
        /// A null slot counts as missing, and any PlayerId counts as present. With no PlayerId, the
        /// slot counts as present only when Team is true, so { PlayerId = null, Team = false }
        /// gives true.
        /// </summary>
        protected static bool IsPlayerMissing(PlayerOrTeam playerOrTeam)
        {
            if (playerOrTeam == null)
            {
                return true;
            }

            if (playerOrTeam.PlayerId != null)
            {
                return false;
            }

            return !playerOrTeam.Team;
        }
    }
}

/*
 * Flags a field goal action when its play is a snap play but its snap lacks a field-goal formation
 * with a holder position. The check applies only when the league ruleset computes the next line of
 * scrimmage from the holder position. A change to either the snap or the field goal of a play
 * leads to the same check. Each side looks up the other action of the same play in
 * metadata.Actions and takes the last match. The flag always lands on the field goal.
 */
namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Flagging
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;
    using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs;
    using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs.Actions;
    using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Properties;
    using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Services;
    using QuadeTra.LiveStats.Core;

    public class HolderPositionFlagger : IGameActionFlagger
    {
        private readonly ILeagueRulesetService _leagueRulesetService;

        public HolderPositionFlagger(ILeagueRulesetService leagueRulesetService)
        {
            _leagueRulesetService = leagueRulesetService;
        }

        public bool IsApplicable(GameAction action)
        {
            return
                action.Type.In(
                    ActionType.Snap,
                    ActionType.FieldGoal);
        }

        public IEnumerable<GameAction> UpdateGameActionFlags(
            GameAction gameAction,
            FlaggerMetadata metadata)
        {
            var leagueRuleset = this._leagueRulesetService.GetLeagueRuleset(metadata.FixtureId);
            // When this ruleset option is off, nothing is evaluated and any existing flag stays as
            // it is.
            if (leagueRuleset.GameAction.MissedFieldGoal.IsNextLineOfScrimmageCalculatedFromHolderPosition)
            {
                switch (gameAction)
                {
                    case FieldGoalAction fieldGoal:
                        return UpdateHolderPositionFlagAfterFieldGoal(fieldGoal, metadata);
                    case SnapAction snap:
                        return UpdateHolderPositionFlagAfterSnap(snap, metadata);
                    default:
                        // Reached when an action typed Snap or FieldGoal is not a SnapAction or
                        // FieldGoalAction, or when IsApplicable was not checked first.
                        throw new ArgumentOutOfRangeException(nameof(gameAction), gameAction, null);
                }
            }

            return Array.Empty<GameAction>();
        }

        private static IEnumerable<GameAction> UpdateHolderPositionFlagAfterSnap(
            SnapAction snap,
            FlaggerMetadata metadata)
        {
            var fieldGoal = metadata.Actions
                .OfType<FieldGoalAction>()
                .LastOrDefault(x => x.PlayId == snap.PlayId);
            // A snap with no field goal in its play has nothing to flag.
            if (fieldGoal == null)
            {
                return Array.Empty<GameAction>();
            }

            return UpdateHolderPositionFlag(fieldGoal, snap, metadata);
        }

        private static IEnumerable<GameAction> UpdateHolderPositionFlagAfterFieldGoal(
            FieldGoalAction fieldGoal,
            FlaggerMetadata metadata)
        {
            var snap = metadata.Actions
                .OfType<SnapAction>()
                .LastOrDefault(x => x.PlayId == fieldGoal.PlayId);
            // snap may be null here; IsSnapWithHolderPosition then returns false, so a snap play
            // with no snap action is flagged.
            return UpdateHolderPositionFlag(fieldGoal, snap, metadata);
        }

        private static IEnumerable<GameAction> UpdateHolderPositionFlag(
            FieldGoalAction fieldGoal,
            SnapAction snap,
            FlaggerMetadata metadata)
        {
            // Plays that are not of type Snap, or that are missing from Plays, never carry the
            // flag, and any existing flag on them is cleared.
            var hasInvalidHolderPosition = IsPlayTypeSnap(metadata.Plays, fieldGoal.PlayId) && !IsSnapWithHolderPosition(snap);
            if (fieldGoal.TryUpdateFlag(Resources.Flag_MissingHolderPosition, hasInvalidHolderPosition))
            {
                yield return fieldGoal;
            }
        }

        private static bool IsSnapWithHolderPosition(SnapAction snap)
        {
            // Both a FieldGoal formation and a non-null HolderPosition are required. The
            // null-conditional makes a missing snap return false before HolderPosition is read.
            return snap?.Formation == SnapFormation.FieldGoal && snap.HolderPosition != null;
        }
        private static bool IsPlayTypeSnap(IEnumerable<Play> plays, Guid playId)
        {
            var play = plays.LastOrDefault(x => x.Id == playId);
            if (play == null)
            {
                return false;
            }

            return play.PlayType == PlayType.Snap;
        }
    }
}

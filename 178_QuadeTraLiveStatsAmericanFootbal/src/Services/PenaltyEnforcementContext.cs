using System;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs.Actions;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.LeagueRulesets.Rules;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Services
{
    /// <summary>
    /// Holds what penalty enforcement needs for one play: the play, its penalties, league rules and
    /// where the ball became dead.
    /// </summary>
    public class PenaltyEnforcementContext
    {
        public Play Play { get; }
        public PenaltiesAction PenaltiesAction { get; }
        
        /// <summary>
        /// These are the actions for play that occurred before the penalty.
        /// They are needed because some penalties affect the enforcement of the
        /// penalty based on the actions.  For example, the free kick after
        /// a successful field goal of a foul by a member of the kicking team.
        /// </summary>
        public GameAction[] PlayActions { get; set; }
        public YardLine DeadBallSpot { get; set; }
        public FieldRules FieldRules { get; }
        public PenaltyRules PenaltyRules { get; }

        public PenaltyEnforcementContext(Play play, PenaltiesAction penaltiesAction,
            PenaltyRules penaltyRules, FieldRules fieldRules
        )
        {
            Play = play;
            PenaltiesAction = penaltiesAction;
            PenaltyRules = penaltyRules;
            FieldRules = fieldRules;
            // Starts empty rather than null so enforcement can enumerate the actions without a
            // null check.
            PlayActions = Array.Empty<GameAction>();
        }
    }
}

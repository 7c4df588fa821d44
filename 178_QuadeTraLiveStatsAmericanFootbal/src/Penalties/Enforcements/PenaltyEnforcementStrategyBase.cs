/*
 * Turns a penalty into applied yardage and first-down or loss-of-down decisions, leaving
 * league-specific rules to subclasses through virtual hooks. SetPenaltyAppliedYards takes raw
 * yards from the overridable GetPenaltyYards and adds the penalty's yard correction. It clamps the
 * sum to the penalized team's side of the field and writes it to AppliedYards.
 * GetPenaltyYardDifference runs the same write, then pairs the stored yards with the penalized
 * team. First downs and loss of a down are granted when the rules make them unconditional, or when
 * they are conditional and the matching hook allows them.
 */
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.Extension;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs.Actions;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Extensions;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Services;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Penalties.Enforcements
{
    public class PenaltyEnforcementStrategyBase : IPenaltyEnforcementStrategy
    {
        protected PenaltyEnforcementStrategyBase() { }

        public void SetPenaltyAppliedYards(Penalty penalty, YardLine enforcementYardLine, PenaltyEnforcementContext enforcementContext)
        {
            var penaltyYards = GetPenaltyYards(penalty, enforcementYardLine, enforcementContext);
            penalty.AppliedYards = AddPenaltyYardCorrection(penalty, enforcementYardLine, penaltyYards, enforcementContext);
        }

        public YardDifference GetPenaltyYardDifference(Penalty penalty, YardLine enforcementYardLine, PenaltyEnforcementContext enforcementContext)
        {
            // Calling this mutates the penalty, because AppliedYards is overwritten before the
            // difference is built.
            SetPenaltyAppliedYards(penalty, enforcementYardLine, enforcementContext);

            // A penalty without a team is paired with default(TeamId).
            return new YardDifference(penalty.AppliedYards, penalty.TeamId ?? default(TeamId));
        }

        public bool IsAutoFirstDown(Penalty penalty, PenaltyEnforcementContext enforcementContext)
        {
            var penaltyRules = enforcementContext.PenaltyRules;

            if (penalty.IsAutoFirstDown(penaltyRules))
            {
                return true;
            }

            return penalty.IsConditionalFirstDown(penaltyRules) && CanApplyConditionalFirstDown(penalty, enforcementContext);
        }

        public bool IsLossOfADown(Penalty penalty, PenaltyEnforcementContext enforcementContext)
        {
            var penaltyRules = enforcementContext.PenaltyRules;

            if (penalty.IsLossOfADown(enforcementContext.PenaltyRules))
            {
                return true;
            }

            return penalty.IsConditionalLossOfADown(penaltyRules) && CanApplyConditionalLossOfADown(penalty, enforcementContext);
        }

        protected virtual int GetPenaltyYards(Penalty penalty, YardLine enforcementYardLine, PenaltyEnforcementContext enforcementContext) 
        {
            var penaltyRules = enforcementContext.PenaltyRules;
            var penaltyYards = penalty.GetPenaltyYards(penaltyRules);
            var penaltyTeamId = penalty.TeamId ?? default(TeamId);
            // The offense here is the play's last possession, whereas the pass interference path
            // in DefaultPenaltyEnforcementStrategy uses the penalty's offense team.
            var offenseTeamId = enforcementContext.Play.GetLastPossession();
            var spottedAt = enforcementContext.PenaltiesAction.SpottedAt;
            var fieldRules = enforcementContext.FieldRules;

            return enforcementYardLine.CalculatePenaltyYardsCapped(penaltyYards, penaltyTeamId, offenseTeamId, spottedAt, fieldRules);
        }

        private static int AddPenaltyYardCorrection(Penalty penalty, YardLine enforcementYardLine, int penaltyYards, PenaltyEnforcementContext enforcementContext)
        {
            var fieldRules = enforcementContext.FieldRules;
            TeamId teamId = penalty.TeamId ?? default(TeamId);
            var correction = penalty.YardCorrection;
            var yardsToTeamGoalLine = enforcementYardLine.YardsToEndZone(teamId, fieldRules);
            // A correction that drives the total below zero yields zero yards.
            if(penaltyYards + correction < 0)
            {
                return 0;
            }
            else if(penaltyYards + correction < yardsToTeamGoalLine)
            {
                // Totals short of the penalized team's goal line are kept as they are. For
                // example, 15 yards with a -5 correction and 30 yards to the goal line gives 10.
                return penaltyYards + correction;
            }
            else if (enforcementContext.PenaltiesAction.SpottedAt == new YardLine(teamId, 0))
            {
                // Reaching the goal line itself is allowed only when the foul was spotted on the
                // penalized team's 0 yard line.
                return yardsToTeamGoalLine;
            }
            // Otherwise the ball stops one yard short, so 15 yards with 8 yards to the goal line
            // gives 7.
            return yardsToTeamGoalLine - 1;
        }

        /// <summary>
        /// Returning false means a conditional first down never applies unless a subclass overrides
        /// this hook.
        /// </summary>
        protected virtual bool CanApplyConditionalFirstDown(Penalty penalty, PenaltyEnforcementContext enforcementContext)
        {
            return false;
        }

        protected virtual bool CanApplyConditionalLossOfADown(Penalty penalty, PenaltyEnforcementContext enforcementContext)
        {
            return false;
        }
    }
}

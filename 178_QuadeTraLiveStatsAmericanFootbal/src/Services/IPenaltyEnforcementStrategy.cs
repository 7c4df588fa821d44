/*
 * Declares per-penalty enforcement rules driven by a PenaltyEnforcementContext: yards applied,
 * yard difference from the enforcement line, automatic first down and loss of a down.
 */
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.LeagueRulesets;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs.Actions;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Services
{
    public interface IPenaltyEnforcementStrategy
    {
        /// <summary>
        /// Returns void, so it records the applied yards on the passed penalty rather than
        /// returning them.
        /// </summary>
        void SetPenaltyAppliedYards(Penalty penalty, YardLine enforcementYardLine, PenaltyEnforcementContext enforcementContext);
        YardDifference GetPenaltyYardDifference(Penalty penalty, YardLine enforcementYardLine, PenaltyEnforcementContext enforcementContext);
        bool IsAutoFirstDown(Penalty penalty, PenaltyEnforcementContext enforcementContext); 
        bool IsLossOfADown(Penalty penalty, PenaltyEnforcementContext enforcementContext); 
    }
}

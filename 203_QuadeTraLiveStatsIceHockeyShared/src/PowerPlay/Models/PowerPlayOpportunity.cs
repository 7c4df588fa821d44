/*
 * Represents one power play for a team, split into durations that are opened and closed as the
 * advantage starts, is suspended or resumes. PowerPlayValue sets its status and adds the
 * durations. The totals here are summed from the durations, split by whether each duration's
 * advantaged team matches the opportunity's own. The status checks decide which opportunity the
 * aggregator treats as active, pending or suspended.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Extensions;

namespace QuadeTra.LiveStats.IceHockey.SharedAggregators.PowerPlay.Models
{
    public class PowerPlayOpportunity : Equatable
    {
        public PowerPlayOpportunity(Guid powerPlayId)
        {
            PowerPlayId = powerPlayId;
            Durations = new List<PowerPlayDuration> ();
        }

        /// <summary>
        /// Set to the FoulServeStart id, or to the goal action id when a goal ends a major;
        /// StartAndEndPowerPlay compares it with the current action's id.
        /// </summary>
        public Guid PowerPlayId { get; set; }
        public PenaltyType PenaltyType { get; set; }
        public TeamId TeamWithAdvantage { get; set; }
        public PowerPlayStatus Status { get; set; }
        public Guid? FoulEndId { get; set; }

        public List<PowerPlayDuration> Durations { get; set; }

        /// <summary>
        /// First duration with neither an end period id nor an end clock; null when all durations
        /// are closed or there are none.
        /// </summary>
        public PowerPlayDuration ActivePowerPlayDuration
        {
            get
            {
                return Durations.FirstOrDefault(x => x.EndPeriodId == null && x.EndGameClock == null);
            }
        }

        /// <summary>
        /// Counts durations, not opportunities. For example, two TeamOne durations with 2 and 1
        /// shots give ShotsOnGoal 3 when TeamWithAdvantage is TeamOne.
        /// </summary>
        public int PowerPlays => Durations.Count(x => x.TeamWithAdvantage == TeamWithAdvantage);
        public int OppositionPowerPlays => Durations.Count(x => x.TeamWithAdvantage == TeamWithAdvantage.GetOppositeTeam());
        public int ShotsOnGoal => 
            Durations.Where(x => x.TeamWithAdvantage == TeamWithAdvantage).Sum(x => x.ShotsOnGoal); 
        public int OppositionShotsOnGoal => 
            Durations.Where(x => x.TeamWithAdvantage == TeamWithAdvantage.GetOppositeTeam()).Sum(x => x.ShotsOnGoal);
        public int Goals => Durations.Where(x => x.TeamWithAdvantage == TeamWithAdvantage).Sum(x => x.Goals);
        public int OppositionGoals => Durations.Where(x => x.TeamWithAdvantage == TeamWithAdvantage.GetOppositeTeam()).Sum(x => x.Goals);

        /// <summary>
        /// Every status check excludes majors. IsSuspended needs the advantaged team to equal the
        /// argument, while IsActive and IsPending need it to differ. A null argument therefore
        /// never matches IsSuspended, but matches any team for the other two.
        /// </summary>
        public Boolean IsSuspended(TeamId? sinTeamId)
        {
            return PenaltyType != PenaltyType.Major
                   && TeamWithAdvantage == sinTeamId
                   && Status == PowerPlayStatus.Suspended;
        }

        public Boolean IsActive(TeamId? sinTeamId)
        {
            return PenaltyType != PenaltyType.Major
                   && TeamWithAdvantage != sinTeamId
                   && Status == PowerPlayStatus.Started;
        }

        public Boolean IsPending(TeamId? sinTeamId)
        {
            return PenaltyType != PenaltyType.Major
                   && TeamWithAdvantage != sinTeamId
                   && Status == PowerPlayStatus.Pending;
        }

        public override string ToString()
        {
            return $"{nameof(PowerPlayId)}: {PowerPlayId}";
        }
    }
}

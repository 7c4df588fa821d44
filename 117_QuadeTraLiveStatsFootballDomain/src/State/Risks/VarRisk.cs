/*
 * Value object for a VAR risk: a type, a team and an on or off flag, all three taking part in
 * equality.
 */
using System.Collections.Generic;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Domain.Events.Risks;

namespace QuadeTra.LiveStats.Football.Domain.State.Risks
{
    public class VarRisk : ValueObjectBase
    {
        public TeamId TeamId { get; }

        public VarRiskType RiskType { get; }

        public bool IsTurnedOn { get; }

        /// <summary>
        /// The shared instances leave RiskType and TeamId at their default values.
        /// </summary>
        public static VarRisk NoRisk { get; } = new(false);

        public static VarRisk TurnedOnRisk { get; } = new(true);

        private VarRisk(bool isTurnedOn)
        {
            IsTurnedOn = isTurnedOn;
        }

        public VarRisk(VarRiskType riskType, TeamId teamId, bool isTurnedOn)
        {
            RiskType = riskType;
            TeamId = teamId;
            IsTurnedOn = isTurnedOn;
        }

        public VarRisk Toggle()
        {
            // Flips only the flag; the result is always one of the shared instances, so any
            // RiskType and TeamId are reset to defaults.
            return IsTurnedOn ? NoRisk : TurnedOnRisk;
        }

        protected override IEnumerable<object> GetEqualityComponents()
        {
            yield return IsTurnedOn;
            yield return TeamId;
            yield return RiskType;
        }

        /// <summary>
        /// Shorthand for the three-argument constructor with the flag set.
        /// </summary>
        public static VarRisk TurnedOnWithStatus(VarRiskType riskType, TeamId teamId)
        {
            return new VarRisk(riskType, teamId, true);
        }
    }
}

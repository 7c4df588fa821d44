/*
 * Value object pairing an action risk type with the team it concerns, compared by team and type.
 */
using System.Collections.Generic;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Domain.Events.Risks;
using QuadeTra.LiveStats.Football.Shared;

namespace QuadeTra.LiveStats.Football.Domain.State.Risks
{
    public class ActionRisk : ValueObjectBase
    {
        public TeamId TeamId { get; }

        public ActionRiskType RiskType { get; }

        public bool IsMutuallyExclusive()
        {
            // A risk with no team is never exclusive; otherwise only Red, Unregulated and
            // RedSecondYellow are.
            return TeamId != TeamId.None && IsMutuallyExclusive(RiskType);
        }

        private static bool IsMutuallyExclusive(ActionRiskType riskType)
        {
            return riskType switch
            {
                ActionRiskType.Red => true,
                ActionRiskType.Unregulated => true,
                _ => riskType == ActionRiskType.RedSecondYellow,
            };
        }

        public ActionRisk WithOpponentTeam()
        {
            // Keeps the risk type and swaps the team for TeamId.Opponent() of the current one,
            // returning a new instance.
            return new ActionRisk(RiskType, TeamId.Opponent());
        }

        /// <summary>
        /// The team defaults to TeamId.None, which makes IsMutuallyExclusive false.
        /// </summary>
        public ActionRisk(ActionRiskType riskType, TeamId teamId = TeamId.None)
        {
            RiskType = riskType;
            TeamId = teamId;
        }

        protected override IEnumerable<object> GetEqualityComponents()
        {
            yield return TeamId;
            yield return RiskType;
        }
    }
}

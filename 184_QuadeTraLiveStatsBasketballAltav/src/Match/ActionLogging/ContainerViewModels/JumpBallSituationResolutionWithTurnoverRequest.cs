/*
 * Describes a jump-ball resolution that ends in a turnover with a steal; only the team that lost
 * the ball is stored.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.ActionLogging.ContainerViewModels
{
    [DataContract]
    public class JumpBallSituationResolutionWithTurnoverRequest : JumpBallSituationResolutionRequest
    {
        public override JumpBallSituationResolutionType ResolutionType => JumpBallSituationResolutionType.TurnoverWithSteal;

        [DataMember(IsRequired = true, Name = "turnoverTeam")]
        public TeamIdDto TurnoverTeam { get; }

        /// <summary>
        /// StealTeam is computed from TurnoverTeam.Opponent() on every read, so it cannot disagree
        /// with TurnoverTeam and has no setter of its own.
        /// </summary>
        [DataMember(IsRequired = true, Name = "stealTeam")]
        public TeamIdDto StealTeam => TurnoverTeam.Opponent();

        public JumpBallSituationResolutionWithTurnoverRequest(TeamIdDto turnoverTeam)
        {
            TurnoverTeam = turnoverTeam;
        }
    }
}

using System.Collections.Generic;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Shared
{
    /// <summary>
    /// A player hurt on a play. Equal by team and player, so a removal event's copy finds the
    /// entry that an added event put in.
    /// </summary>
    [DataContract(Namespace = EventConstants.EventNamespace)]
    public class InjuredPlayer : Equatable
    {
        [DataMember(Name = "teamId")]
        public TeamId TeamId { get; set; }

        [DataMember(Name = "playerId")]
        public long PlayerId { get; set; }

        public InjuredPlayer()
        {
        }

        public InjuredPlayer(TeamId teamId, long playerId)
        {
            TeamId = teamId;
            PlayerId = playerId;
        }

        protected override IEnumerable<object> GetEqualityComponents()
        {
            yield return TeamId;
            yield return PlayerId;
        }
    }
}

using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Shared
{
    /// <summary>
    /// Who did an action: a player (PlayerId set) or the whole team (Team set, no player).
    /// </summary>
    [DataContract(Namespace = EventConstants.EventNamespace)]
    public class PlayerOrTeam
    {
        [DataMember(Name = "playerId")]
        public long? PlayerId { get; set; }

        [DataMember(Name = "team")]
        public bool Team { get; set; }

        public PlayerOrTeam()
        {
        }

        public PlayerOrTeam(long? playerId, bool team = false)
        {
            PlayerId = playerId;
            Team = team;
        }

        public bool IsPlayer()
        {
            return PlayerId != null;
        }

        /// <summary>
        /// Throws InvalidOperationException when no player is set; callers check IsPlayer first.
        /// </summary>
        public long GetPlayerValue()
        {
            return PlayerId.Value;
        }
    }
}

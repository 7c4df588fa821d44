/*
 * Sets suggested players for one team, pairing the team under "teamId" with a PlayerSuggestions
 * object under "playerSuggestions".
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Events.GameSetup
{
    [DataContract(Namespace = "AmericanFootball.Events")]
    public class SuggestedPlayersSetEvent : AmericanFootballEvent
    {
        [DataMember(Name = "teamId")]
        public TeamId TeamId { get; set; }

        [DataMember(Name = "playerSuggestions")]
        public PlayerSuggestions PlayerSuggestions { get; set; }

        public SuggestedPlayersSetEvent()
        {
            // Only PlayerSuggestions is given a fresh instance; TeamId keeps its type's default
            // value.
            PlayerSuggestions = new PlayerSuggestions();
        }

        /// <summary>
        /// Both arguments are stored as given, with no copy or check.
        /// </summary>
        public SuggestedPlayersSetEvent(TeamId teamId, PlayerSuggestions playerSuggestions)
        {
            TeamId = teamId;
            PlayerSuggestions = playerSuggestions;
        }
    }
}

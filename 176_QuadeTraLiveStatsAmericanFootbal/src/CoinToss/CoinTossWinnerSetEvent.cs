/*
 * Serializable event naming the team that won the coin toss. The parameterless constructor leaves
 * WinnerTeamId at its default, while the other constructor sets it from its argument.
 */
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Events.CoinToss
{
    [DataContract(Namespace = "AmericanFootball.Events")]
    public class CoinTossWinnerSetEvent : AmericanFootballEvent
    {
        public CoinTossWinnerSetEvent()
        {
        }

        public CoinTossWinnerSetEvent(TeamId winnerTeamId)
        {
            WinnerTeamId = winnerTeamId;
        }

        [DataMember(Name = "winnerTeamId")]
        public TeamId WinnerTeamId { get; set; }
    }
}

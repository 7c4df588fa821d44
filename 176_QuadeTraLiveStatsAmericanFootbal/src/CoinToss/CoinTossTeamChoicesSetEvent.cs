/*
 * Serializable event recording the teams' coin toss decisions: whether the choice was deferred,
 * each team's option and an end zone direction, all set together by one constructor.
 */
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Events.CoinToss
{
    [DataContract(Namespace = "AmericanFootball.Events")]
    public class CoinTossTeamChoicesSetEvent : AmericanFootballEvent
    {
        public CoinTossTeamChoicesSetEvent()
        {
        }

        /// <summary>
        /// Each nullable argument is stored as passed, so a null leaves that choice unset in the
        /// event.
        /// </summary>
        public CoinTossTeamChoicesSetEvent(
            bool wasDeferred,
            CoinTossOption? teamOneChoice,
            CoinTossOption? teamTwoChoice,
            CardinalDirection? endZoneDirection)
        {
            WasDeferred = wasDeferred;
            TeamOneChoice = teamOneChoice;
            TeamTwoChoice = teamTwoChoice;
            EndZoneDirection = endZoneDirection;
        }

        /// <summary>
        /// Defaults to false when the parameterless constructor is used.
        /// </summary>
        [DataMember(Name = "wasDeferred")]
        public bool WasDeferred { get; set; }

        [DataMember(Name = "teamOneChoice")]
        public CoinTossOption? TeamOneChoice { get; set; }

        [DataMember(Name = "teamTwoChoice")]
        public CoinTossOption? TeamTwoChoice { get; set; }

        [DataMember(Name = "endZoneDirection")]
        public CardinalDirection? EndZoneDirection { get; set; }
    }
}

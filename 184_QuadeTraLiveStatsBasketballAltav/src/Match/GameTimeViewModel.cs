/*
 * Pairs a period with a game clock reading. Both are optional in the contract, but FoulTracker
 * compares Period values and needs them set.
 */
namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match
{
    using System.Runtime.Serialization;

    [DataContract]
    public class GameTimeViewModel
    {
        [DataMember(Name = "period", IsRequired = false)]
        public PeriodViewModel Period { get; set; }

        [DataMember(Name = "gameClock", IsRequired = false)]
        public GameClockViewModel GameClock { get; set; }
    }
}

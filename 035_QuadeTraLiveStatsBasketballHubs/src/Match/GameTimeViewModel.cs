/*
 * Pairs an optional period with an optional game clock; either may be missing from the serialized
 * data and left null.
 */
namespace QuadeTra.LiveStats.Basketball.Hubs.Match;

    using System.Runtime.Serialization;

    [DataContract]
    public class GameTimeViewModel
    {
        [DataMember(IsRequired = false, Name = "period")]
        public PeriodViewModel Period { get; set; }

        [DataMember(Name = "gameClock", IsRequired = false)]
        public GameClockViewModel GameClock { get; set; }
    }

using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Domain.Commands;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands
{
    /// <summary>
    /// Flags in the future those events with ActualTimeUTC == <ref name="TimeActualUtc"/>
    /// OR GameClock == <ref name="GameClock"/>. Sets IsFlaggedForReview as true and sets
    /// FlagtypeId = AheadGameClock for events satisfiying the given condition.
    /// </summary>
    [DataContract]
    public class FlagFutureGameEventsCommand : Command
    {
        /// <summary>
        /// Both members are required on the wire. Per the summary, matching either one flags the
        /// event.
        /// </summary>
        [DataMember(IsRequired = true, Name = "timeActualUtc")]
        public DateTime TimeActualUtc { get; set; }

        [DataMember(IsRequired = true, Name = "gameClock")]
        public TimeSpan GameClock { get; set; }

        /// <summary>
        /// Needed for deserialization.
        /// </summary>
        public FlagFutureGameEventsCommand()
        {
        }

        public FlagFutureGameEventsCommand(string fixtureId, Guid id, Guid correlationId, string userId,
            DateTime timeActualUtc, TimeSpan gameClock) : base(fixtureId, id, correlationId, userId)
        {
            TimeActualUtc = timeActualUtc;
            GameClock = gameClock;
        }
    }
}

/*
 * Defines a data-contract command carrying a UTC wall-clock instant and a game-clock reading,
 * alongside the fixture, command, correlation and user ids that the Command base receives.
 */
using System;
using System.Runtime.Serialization;

using QuadeTra.LiveStats.Domain.Commands;

namespace QuadeTra.LiveStats.Basketball.Domain.Commands
{
    [DataContract]
    public class FlagFutureGameEventsCommand : Command
    {
        /// <summary>
        /// IsRequired makes the data contract serializer reject input missing timeActualUtc or
        /// gameClock.
        /// </summary>
        [DataMember(Name = "timeActualUtc", IsRequired = true)]
        public DateTime TimeActualUtc
        {
            get;
            set;
        }

        [DataMember(Name = "gameClock", IsRequired = true)]
        public TimeSpan GameClock
        {
            get;
            set;
        }

        /// <summary>
        /// Leaves both times at their defaults.
        /// </summary>
        public FlagFutureGameEventsCommand()
        {
        }

        public FlagFutureGameEventsCommand(
            string fixtureId,
            Guid id,
            Guid correlationId,
            string userId,
            DateTime timeActualUtc,
            TimeSpan gameClock) : base(fixtureId, id, correlationId, userId)
        {
            TimeActualUtc = timeActualUtc;
            GameClock = gameClock;
        }
    }
}

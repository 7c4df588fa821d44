/*
 * Match-delay cancellation event with no fields of its own.
 */
using QuadeTra.LiveStats.DataContracts.Events;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.DataContracts.Events.MatchStateControl
{
    [DataContract]
    public sealed class MatchDelayCanceledEventDto : EventDto
    {
        public MatchDelayCanceledEventDto()
        {
        }

        /// <summary>
        /// Only fills the inherited FixtureId, while the empty constructor leaves it unset.
        /// </summary>
        public MatchDelayCanceledEventDto(string fixtureId)
        {
            FixtureId = fixtureId;
        }
    }
}

/*
 * Announces that a fixture was cleared; the event carries nothing but the inherited FixtureId,
 * which the second constructor sets.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.DataContracts.Events;

namespace QuadeTra.LiveStats.Basketball.DataContracts.Events
{
    [DataContract]
    public class FixtureClearedEventDto : EventDto
    {
        public FixtureClearedEventDto()
        { }

        public FixtureClearedEventDto(string fixtureId)
        {
            FixtureId = fixtureId;
        }
    }
}

/*
 * An event DTO that adds only a constructor setting FixtureId on top of EventDto.
 */
using QuadeTra.LiveStats.DataContracts.Events;

namespace QuadeTra.LiveStats.Basketball.DataContracts.Events;

public class NopEventDto : EventDto
{
    public NopEventDto()
    {
    }

    public NopEventDto(string fixtureId) : base()
    {
        FixtureId = fixtureId;
    }
}

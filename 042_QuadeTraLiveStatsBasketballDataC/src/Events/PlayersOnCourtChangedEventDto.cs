/*
 * Records which players one team has on court in a fixture, keeping their ids in a long array.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.DataContracts.Events;

namespace QuadeTra.LiveStats.Basketball.DataContracts.Events;

[DataContract]
public sealed class PlayersOnCourtChangedEventDto : EventDto
{
    [DataMember(Name = "teamId")]
    public TeamIdDto TeamId { get; set; }
    [DataMember(Name = "playerOnCourtIds")]
    public long[] PlayerOnCourtIds { get; set; }

    public PlayersOnCourtChangedEventDto() { }

    public PlayersOnCourtChangedEventDto(string fixtureId, TeamIdDto teamId, IEnumerable<long> playerOnCourtIds)
    {
        FixtureId = fixtureId;
        TeamId = teamId;
        // ToArray copies the sequence, so later changes to the caller's collection do not reach
        // the event. A null sequence becomes an empty array, but the parameterless constructor
        // leaves the property null.
        PlayerOnCourtIds = playerOnCourtIds?.ToArray() ?? [];
    }
}

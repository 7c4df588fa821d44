/*
 * Event listing the statisticians of a fixture; both constructors leave Statisticians non-null.
 */
namespace QuadeTra.LiveStats.Basketball.DataContracts.Events;

using QuadeTra.LiveStats.DataContracts.Events;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

[DataContract]
public class StatisticiansUpdatedEventDto : EventDto
{
    [DataMember(Name = "statisticians")]
    public StatisticianInfoDto[] Statisticians { get; set; }

    public StatisticiansUpdatedEventDto()
    {
        Statisticians = [];
    }

    /// <summary>
    /// ToArray copies statisticians into a new array, so later changes to the source collection do
    /// not show here; a null argument gives an empty array with zero entries.
    /// </summary>
    public StatisticiansUpdatedEventDto(string fixtureId, IEnumerable<StatisticianInfoDto> statisticians)
    {
        FixtureId = fixtureId;
        Statisticians = statisticians?.ToArray() ?? [];
    }
}

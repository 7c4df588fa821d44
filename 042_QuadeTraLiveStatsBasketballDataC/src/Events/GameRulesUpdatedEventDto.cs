/*
 * Event carrying a replacement rule set for a fixture; GameRules may be null, and the only
 * constructor leaves it unset.
 */
namespace QuadeTra.LiveStats.Basketball.DataContracts.Events;

using QuadeTra.LiveStats.DataContracts.Events;
using System.Runtime.Serialization;

[DataContract]
public class GameRulesUpdatedEventDto : EventDto
{
    [DataMember(Name = "gameRules")]
    public GameRulesInfoDto? GameRules { get; set; }

    public GameRulesUpdatedEventDto()
    {
    }
}

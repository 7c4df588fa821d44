/*
 * Sets whether a foul is compensated, as a single boolean change on a game action.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.DataContracts.Events.Fouls;

[DataContract]
public sealed class FoulIsCompensatedSetEventDto : GameActionEventDto
{
    public FoulIsCompensatedSetEventDto()
    {
    }

    public FoulIsCompensatedSetEventDto(string fixtureId, int gameActionId, bool isCompensated) : base(fixtureId, gameActionId)
    {
        IsCompensated = isCompensated;
    }

    [DataMember(Name = "isCompensated")]
    public bool IsCompensated { get; set; }
}

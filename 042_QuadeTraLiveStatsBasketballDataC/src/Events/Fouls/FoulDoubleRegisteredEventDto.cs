/*
 * Registers a second foul for a person and points back to the first foul by its id.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.DataContracts.Events.Fouls;

[DataContract]
public class FoulDoubleRegisteredEventDto : GameActionEventDto
{
    public FoulDoubleRegisteredEventDto()
    {
    }

    /// <summary>
    /// The event's own game action id and firstFoulId are separate values: the base receives
    /// gameActionId, and the first foul is kept only in FirstFoulId.
    /// </summary>
    public FoulDoubleRegisteredEventDto(
        string fixtureId, int gameActionId, int firstFoulId, long personId) : base(fixtureId, gameActionId)
    {
        FirstFoulId = firstFoulId;
        PersonId = personId;
    }

    [DataMember(Name = "firstFoulId")]
    public int FirstFoulId { get; set; }

    [DataMember(Name = "personId")]
    public long PersonId { get; set; }
}

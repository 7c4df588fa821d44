/*
 * Registers a turnover tied to an offensive foul, linking it to that foul through FoulId. The
 * fixture and game action ids go to the base constructor.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.DataContracts.Events;

namespace QuadeTra.LiveStats.Basketball.DataContracts.Events.Turnovers;

[DataContract]
public sealed class OffensiveFoulTurnoverRegisteredEventDto : GameActionEventDto
{
    [DataMember(Name = "foulId")]
    public int FoulId { get; set; }

    public OffensiveFoulTurnoverRegisteredEventDto() { }

    public OffensiveFoulTurnoverRegisteredEventDto(string fixtureId, int gameActionId, int foulId)
        : base(fixtureId, gameActionId)
    {
        FoulId = foulId;
    }
}

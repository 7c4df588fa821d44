/*
 * Value type that places a game action relative to another action by id and RelativeOrder. Its
 * default value has GameActionId 0.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Domain.Commands;

[DataContract]
public struct GameActionRelativePosition
{
    [DataMember(Name = "gameActionId", IsRequired = true)]
    public int GameActionId { get; set; }

    [DataMember(Name = "order", IsRequired = true)]
    public RelativeOrder Order { get; set; }

    public GameActionRelativePosition(int gameActionId, RelativeOrder order)
    {
        GameActionId = gameActionId;
        Order = order;
    }
}

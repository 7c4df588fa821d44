/*
 * Pairs one game action id with the full set of flags it now carries. It is used as an entry of
 * the flags-modified event.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.DataContracts.Events.Flagging;

[DataContract]
public sealed class GameActionFlagsDto
{
    public GameActionFlagsDto() {}
    
    public GameActionFlagsDto(int gameActionId, IEnumerable<GameActionFlagDto> flags)
    {
        GameActionId = gameActionId;
        // ToArray copies the sequence into a new array, and a null sequence becomes an empty
        // array. Later changes to the caller's collection do not affect Flags.
        Flags = flags?.ToArray() ?? [];
    }
	
    [DataMember(Name = "gameActionId")]
    public int GameActionId { get; set; }
	
    [DataMember(Name = "flags")]
    public GameActionFlagDto[] Flags { get; set; } = [];
}

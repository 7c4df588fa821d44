/*
 * Reports changed flags: GameActionsFlagsModifiedEventDto lists one GameActionFlagsDto per updated
 * action, each pairing the action's GameActionId with its Flags array.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.DataContracts.Events;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Flagging
{
    [DataContract]
    public class GameActionFlagsDto
    {
        [DataMember(Name = "gameActionId")]
        public int GameActionId { get; set; }

        /// <summary>
        /// Neither array is checked for null, duplicates or emptiness.
        /// </summary>
        [DataMember(Name = "flags")]
        public GameActionFlagDto[] Flags { get; set; }
    }

    [DataContract]
    public class GameActionsFlagsModifiedEventDto : EventDto
    {
        [DataMember(Name = "gameActionsWithFlagsUpdated")]
        public GameActionFlagsDto[] GameActionsWithFlagsUpdated { get; set; }
    }
}

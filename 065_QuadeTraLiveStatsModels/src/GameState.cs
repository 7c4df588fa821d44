/*
 * Holds every game lifecycle state in one serializable enum, with values 0 through 13 in declared
 * order.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Models
{
    [DataContract]
    public enum GameState
    {
        [EnumMember]
        NotStarted,
        [EnumMember]
        SetupCompleted,
        [EnumMember]
        InProgress,
        [EnumMember]
        Finished,
        [EnumMember]
        Completed,
        [EnumMember]
        Abandoned,
        [EnumMember]
        EndedEarly,
        // States of the local game store (048, 136) and its callers.
        [EnumMember]
        Setup,
        /// <summary>
        /// Numbering runs on across both groups, so Setup is 7 and PreGame is 8.
        /// </summary>
        [EnumMember]
        PreGame,
        [EnumMember]
        InGame,
        [EnumMember]
        Finalized,
        [EnumMember]
        FinalLocked,
        [EnumMember]
        FinalDeparted,
        /// <summary>
        /// Cancelled comes last at 13; inserting a member above it would shift the values after it.
        /// </summary>
        [EnumMember]
        Cancelled
    }
}

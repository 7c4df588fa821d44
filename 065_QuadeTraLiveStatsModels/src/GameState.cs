using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Models
{
    /// <summary>
    /// Serialized by name; NotStarted is the default value for an unset state.
    /// </summary>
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
        EndedEarly
    }
}

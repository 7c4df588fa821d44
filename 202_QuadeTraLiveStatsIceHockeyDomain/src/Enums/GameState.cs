/*
 * Lists the stages a game passes through for data-contract serialization; each EnumMember without
 * a Value is written as its member name, so renaming a member changes the serialized form.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums
{
    /// <summary>
    /// The game's stage, set by the game control events.
    /// </summary>
    [DataContract(Namespace = SharedConstants.SharedNamespace)]
    public enum GameState
    {
        [EnumMember]
        NotCreated,

        [EnumMember]
        PreGame,

        [EnumMember]
        Active,

        [EnumMember]
        Finishing,

        [EnumMember]
        Ended,

        [EnumMember]
        GameAbandoned,

        [EnumMember]
        EndedEarly,

        [EnumMember]
        Finalized,
    }
}

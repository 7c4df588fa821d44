using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums
{
    /// <summary>
    /// What an official does in the game.
    /// </summary>
    [DataContract(Namespace = SharedConstants.SharedNamespace)]
    public enum OfficialRole
    {
        [EnumMember]
        Referee,

        [EnumMember]
        Judge,
    }
}

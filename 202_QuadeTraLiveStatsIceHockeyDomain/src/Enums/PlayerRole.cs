using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums
{
    /// <summary>
    /// A player's role in the team beside the position; the box score only hands it on.
    /// </summary>
    [DataContract(Namespace = SharedConstants.SharedNamespace)]
    public enum PlayerRole
    {
        [EnumMember]
        Captain,

        [EnumMember]
        AssistantCaptain,
    }
}

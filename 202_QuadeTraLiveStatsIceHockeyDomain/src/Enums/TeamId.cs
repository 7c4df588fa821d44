using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums
{
    /// <summary>
    /// The two teams of a game; TeamIdExtensions gives the opposite team and the team number.
    /// </summary>
    [DataContract(Namespace = SharedConstants.SharedNamespace)]
    public enum TeamId
    {
        [EnumMember]
        TeamOne,

        [EnumMember]
        TeamTwo,
    }
}

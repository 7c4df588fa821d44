using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums
{
    /// <summary>
    /// Which team plays at home. The values are the team indicator the compatibility feed writes (home 1, away 0).
    /// </summary>
    [DataContract(Namespace = SharedConstants.SharedNamespace)]
    public enum TeamAdvantage
    {
        [EnumMember]
        Home = 1,

        [EnumMember]
        Away = 0,
    }
}

using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums
{
    /// <summary>
    /// Which team plays at home.
    /// </summary>
    [DataContract(Namespace = SharedConstants.SharedNamespace)]
    public enum TeamAdvantage
    {
        [EnumMember]
        Home,

        [EnumMember]
        Away,
    }
}

using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums
{
    /// <summary>
    /// A player's line; EnumExtensions.ToInt gives its number 1 to 4.
    /// </summary>
    [DataContract(Namespace = SharedConstants.SharedNamespace)]
    public enum Lineup
    {
        [EnumMember]
        One,

        [EnumMember]
        Two,

        [EnumMember]
        Three,

        [EnumMember]
        Four,
    }
}

using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums
{
    /// <summary>
    /// Bare [EnumMember] attributes, so AsEnumMember returns null for both members.
    /// </summary>
    [DataContract(Namespace = SharedConstants.SharedNamespace)]
    public enum FlagType
    {
        [EnumMember]
        UserSkipped,
        [EnumMember]
        System
    }
}

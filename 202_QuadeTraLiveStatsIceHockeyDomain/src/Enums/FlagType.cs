using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums
{
    /// <summary>
    /// Bare [EnumMember] attributes, so AsEnumMember returns null for every member. UserFlag marks
    /// the user's own flag on an action, Error a validation error the aggregators raise.
    /// </summary>
    [DataContract(Namespace = SharedConstants.SharedNamespace)]
    public enum FlagType
    {
        [EnumMember]
        UserSkipped,
        [EnumMember]
        System,
        [EnumMember]
        UserFlag,
        [EnumMember]
        Error
    }
}

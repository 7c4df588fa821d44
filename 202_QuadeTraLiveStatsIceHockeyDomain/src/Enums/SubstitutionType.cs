using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums
{
    /// <summary>
    /// The kind of goalie change a substitution records.
    /// </summary>
    [DataContract(Namespace = SharedConstants.SharedNamespace)]
    public enum SubstitutionType
    {
        [EnumMember]
        ChangingGoalies,

        [EnumMember]
        PullingGoalieForPlayer,

        [EnumMember]
        ReturningGoalieToNet,
    }
}

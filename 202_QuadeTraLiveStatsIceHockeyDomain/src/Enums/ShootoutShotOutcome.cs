using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums
{
    /// <summary>
    /// What became of one shootout attempt.
    /// </summary>
    [DataContract(Namespace = SharedConstants.SharedNamespace)]
    public enum ShootoutShotOutcome
    {
        [EnumMember]
        Goal,

        [EnumMember]
        Missed,
    }
}

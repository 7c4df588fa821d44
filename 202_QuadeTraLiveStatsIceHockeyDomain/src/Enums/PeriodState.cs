using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums
{
    /// <summary>
    /// The period's stage, set by the period events.
    /// </summary>
    [DataContract(Namespace = SharedConstants.SharedNamespace)]
    public enum PeriodState
    {
        [EnumMember]
        NotCreated,

        [EnumMember]
        Active,

        [EnumMember]
        Ended,

        [EnumMember]
        Confirmed,
    }
}

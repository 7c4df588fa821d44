using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums
{
    /// <summary>
    /// What became of a penalty shot.
    /// </summary>
    [DataContract(Namespace = SharedConstants.SharedNamespace)]
    public enum PenaltyShotOutcome
    {
        [EnumMember]
        Goal,

        [EnumMember]
        Saved,

        [EnumMember]
        Missed,

        [EnumMember]
        Wide,
    }
}

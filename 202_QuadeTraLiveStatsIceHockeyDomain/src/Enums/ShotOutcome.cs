using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums
{
    /// <summary>
    /// What became of a shot attempt.
    /// </summary>
    [DataContract(Namespace = SharedConstants.SharedNamespace)]
    public enum ShotOutcome
    {
        [EnumMember]
        Saved,

        [EnumMember]
        Blocked,

        [EnumMember]
        Wide,

        [EnumMember]
        HitPipe,
    }
}

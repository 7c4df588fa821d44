using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums
{
    /// <summary>
    /// The kind of penalty, which the ruleset's PenaltyDurations give a length in minutes.
    /// </summary>
    [DataContract(Namespace = SharedConstants.SharedNamespace)]
    public enum PenaltyType
    {
        [EnumMember]
        Minor,

        [EnumMember]
        Major,

        [EnumMember]
        Misconduct,

        [EnumMember]
        GameMisconduct,

        [EnumMember]
        Disqualification,

        [EnumMember]
        MatchPenalty,
    }
}

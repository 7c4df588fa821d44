/*
 * Kinds of game action. Each member has a bare EnumMember attribute, so it serializes under its
 * own name and AsEnumMember yields null for it. No member has an explicit value, so the underlying
 * integers follow declaration order from 0, and inserting a member shifts the number of every
 * member after it.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums
{
    [DataContract(Namespace = SharedConstants.SharedNamespace)]
	public enum ActionType
    {
        [EnumMember]
        FaceOff,

        [EnumMember]
        Shot,

        [EnumMember]
        Goal,

        [EnumMember]
        Penalty,

        [EnumMember]
        VideoReview,

        [EnumMember]
        Timeout,

        [EnumMember]
        Injury,

        [EnumMember]
        Substitution,

        [EnumMember]
        PeriodEnd,

        [EnumMember]
        DelayedPenalty,

        [EnumMember]
        GameEnd,

        [EnumMember]
        PenaltyShot,

        [EnumMember]
        FoulServeEnd,

        [EnumMember]
        StartingLineups,

        [EnumMember]
        Shootout,

        [EnumMember]
        FoulServeStart,
    }
}

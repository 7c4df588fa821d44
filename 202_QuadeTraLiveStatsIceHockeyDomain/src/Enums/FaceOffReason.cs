/*
 * Reasons a face-off is taken. Each member serializes under its own name because its EnumMember
 * attribute sets no Value. The underlying integers follow declaration order, from Icing at 0 to
 * Appoint at 12.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums
{
    [DataContract(Namespace = SharedConstants.SharedNamespace)]
	public enum FaceOffReason
    {
        [EnumMember]
        Icing,

        [EnumMember]
        OffSide,

        [EnumMember]
        StoppageOfPlay,

        [EnumMember]
        Other,

        [EnumMember]
        Penalty,

        [EnumMember]
        Goal,

        [EnumMember]
        PeriodStart,

        [EnumMember]
        PenaltyShotGoal,

        [EnumMember]
        VideoReview,

        [EnumMember]
        NonRegSt,

        [EnumMember]
        PropPlay,

        [EnumMember]
        StGr,

        [EnumMember]
        Appoint,
    }
}

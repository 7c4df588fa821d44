/*
 * Nine face-off locations named Zero to Eight. With no explicit values, each member's underlying
 * integer matches its name, from Zero as 0 to Eight as 8.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums
{
    [DataContract(Namespace = SharedConstants.SharedNamespace)]
	public enum FaceOffLocation
    {
        [EnumMember]
        Zero,
        [EnumMember]
        One,
        [EnumMember]
        Two,
        [EnumMember]
        Three,
        [EnumMember]
        Four,
        [EnumMember]
        Five,
        [EnumMember]
        Six,
        [EnumMember]
        Seven,
        [EnumMember]
        Eight
    }
}

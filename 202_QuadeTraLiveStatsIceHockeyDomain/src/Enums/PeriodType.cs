/*
 * Names the kind of a period; data-contract serialization writes each member's name, so renaming
 * one changes the serialized value.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums
{
    /// <summary>
    /// The kind of a period.
    /// </summary>
    [DataContract(Namespace = SharedConstants.SharedNamespace)]
    public enum PeriodType
    {
        [EnumMember]
        Regulation,

        [EnumMember]
        Overtime,

        [EnumMember]
        Shootout,
    }
}

/*
 * Data contract enum telling team timeouts from media timeouts, serialized by member name under
 * the shared namespace.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums
{
    /// <summary>
    /// Who called a timeout.
    /// </summary>
    [DataContract(Namespace = SharedConstants.SharedNamespace)]
    public enum TimeoutType
    {
        [EnumMember]
        Team,

        [EnumMember]
        Media,
    }
}

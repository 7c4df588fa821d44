using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums
{
    /// <summary>
    /// No caller names a member: the events and containers only carry the value.
    /// </summary>
    [DataContract(Namespace = SharedConstants.SharedNamespace)]
    public enum ScoreReliabilityStatus
    {
    }
}

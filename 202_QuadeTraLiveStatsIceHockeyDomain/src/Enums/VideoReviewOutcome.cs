using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums
{
    /// <summary>
    /// Only the members the aggregators name (203); the events and containers carry the value.
    /// </summary>
    [DataContract(Namespace = SharedConstants.SharedNamespace)]
    public enum VideoReviewOutcome
    {
        [EnumMember]
        NoChange
    }
}

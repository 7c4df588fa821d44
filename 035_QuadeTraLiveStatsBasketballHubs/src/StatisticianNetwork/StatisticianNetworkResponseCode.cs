using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Hubs.StatisticianNetwork
{
    /// <summary>
    /// Success is 0, so a default value reads as Success. The camelCase strings are what goes over
    /// the wire.
    /// </summary>
    [DataContract]
    public enum StatisticianNetworkResponseCode
    {
        /// <summary>
        /// Success.
        /// </summary>
        [EnumMember(Value = "success")]
        Success,

        /// <summary>
        /// Unspecified error.
        /// </summary>
        [EnumMember(Value = "unspecifiedError")]
        UnspecifiedError,

        /// <summary>
        /// Service is not reachable.
        /// </summary>
        [EnumMember(Value = "serviceIsNotReachable")]
        ServiceIsNotReachable,

        /// <summary>
        /// Statistician is not found on network.
        /// </summary>
        [EnumMember(Value = "statisticianIsNotFoundOnNetwork")]
        StatisticianIsNotFoundOnNetwork,

        /// <summary>
        /// Unable to register.
        /// </summary>
        [EnumMember(Value = "unableToRegister")]
        UnableToRegister
    }
}

/*
 * Data contract for the period part of a status message: the current period index and its period
 * type. Clone is a shallow member copy, and StatusMessage relies on it when it clones itself.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.InVenueFeed.DataContracts
{
    [DataContract]
    [KnownType(typeof(PeriodType))]
    public class StatusMessagePeriod
    {
        /// <summary>
        /// The current period index
        /// </summary>
        [DataMember(Name = "current")]
        public int Current { get; set; }

        [DataMember(Name = "periodType")]
        public PeriodType PeriodType { get; set; }

        public StatusMessagePeriod Clone()
        {
            return (StatusMessagePeriod)MemberwiseClone();
        }
    }
}

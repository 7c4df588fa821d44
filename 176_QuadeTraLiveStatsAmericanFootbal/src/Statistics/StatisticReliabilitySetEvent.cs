/*
 * Event marking one Statistic as reliable or not. It pairs the Statistic value with IsReliable,
 * serialized as "statistic" and "isReliable", so each flag travels with the statistic it applies
 * to.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Events.Statistics
{
    [DataContract(Namespace = "AmericanFootball.Events")]
    public class StatisticReliabilitySetEvent : AmericanFootballEvent
    {
        [DataMember(Name = "statistic")] public Statistic Statistic { get; set; }

        [DataMember(Name = "isReliable")] public bool IsReliable { get; set; }

        public StatisticReliabilitySetEvent()
        {
        }

        public StatisticReliabilitySetEvent(Statistic statistic, bool isReliable)
        {
            Statistic = statistic;
            IsReliable = isReliable;
        }
    }
}

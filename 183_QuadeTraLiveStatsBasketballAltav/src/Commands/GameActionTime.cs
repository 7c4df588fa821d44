/*
 * Locates an action by period and clock reading. Unlike most types here, its constructor rejects
 * null for both through Guard, so an instance always holds both.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands
{
    [DataContract]
    public class GameActionTime
    {
        [DataMember(IsRequired = true, Name = "period")]
        public Period Period { get; }
        
        [DataMember(IsRequired = true, Name = "clockTime")]
        public ClockTime ClockTime { get; }

        public GameActionTime(Period period, ClockTime clockTime)
        {
            // Both checks run before any assignment, so a failed guard throws before either
            // property is set.
            Guard.ArgumentNotNull(period, nameof(period));
            Guard.ArgumentNotNull(clockTime, nameof(clockTime));
            Period = period;
            ClockTime = clockTime;
        }
    }
}

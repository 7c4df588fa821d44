/*
 * Records added injury time as a whole number of milliseconds, converted once from a TimeSpan at
 * construction.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Containers;
using QuadeTra.LiveStats.Football.Hubs.Games.Models.Clocks;

namespace QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Actions
{
    [DataContract]
    public class InjuryTime : GameAction, IContainerMasterAction
    {
        [DataMember(IsRequired = true, Name = "injuryTimeMilliseconds")]
        public int InjuryTimeMilliseconds { get; set; }

        public InjuryTime(int id, GameTime gameTime, TimeSpan injuryTime) : base(id, gameTime)
        {
            // The cast drops any fractional millisecond: 2 minutes 30.0004 seconds gives 150000.
            InjuryTimeMilliseconds = (int)injuryTime.TotalMilliseconds;
        }

        ActionContainer IContainerMasterAction.WrapInContainer() => new InjuryTimeContainer(this);
    }
}

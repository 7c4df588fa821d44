using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Domain.Commands
{
    [DataContract]
    public class SetGameActionTimeCommand : AltavelCommand
    {

        /// <summary>
        /// ActionNo and Time have private setters, so only the constructor and serializers assign them.
        /// </summary>
        [DataMember(Name = "actionNo", IsRequired = true)] public int ActionNo { get; private set; }

        [DataMember(Name = "time", IsRequired = true)] public TimeSpan Time { get; private set; }

        /// <summary>
        /// The base takes commandId and correlationId first and fixtureId last, which is the
        /// reverse of the Command base order.
        /// </summary>
        public SetGameActionTimeCommand(
            Guid commandId,
            Guid correlationId,
            string fixtureId,
            int actionNo,
            TimeSpan time)
            : base(commandId, correlationId, fixtureId)
        {
            ActionNo = actionNo;
            Time = time;
        }
    }
}

/*
 * Represents a request to start a match, adding a required timestamp to the base ids.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Domain.Commands.MatchStateControl
{
    [DataContract]
    public sealed class StartMatchCommand : FibaCommand
    {
        [DataMember(IsRequired = true, Name = "timeStampUtc")]
        public DateTime TimeStampUtc { get; set; }
        
        public StartMatchCommand() : base() { }

        /// <summary>
        /// The timestamp is stored as given; its DateTime.Kind is not checked or converted.
        /// </summary>
        public StartMatchCommand(Guid commandId, Guid correlationId, string fixtureId, DateTime timeStampUtc)
            : base(commandId, correlationId, fixtureId)
        {
            this.TimeStampUtc = timeStampUtc;
        }
    }
}

/*
 * Wraps one Command together with a fixture id that is marked RouteOn.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Messaging.ServiceBus.DataContracts;

namespace QuadeTra.LiveStats.DataContracts.Commands
{
    [DataContract]
    public class CommandEnvelopeDto : IDto
    {
        [DataMember(Name = "fixtureId")]
        [RouteOn]
        public string FixtureId { get; set; }

        [DataMember(Name = "command")]
        public Command Command { get; set; }

        /// <summary>
        /// Both values are stored as given, and FixtureId isn't compared with Command.FixtureId, so
        /// callers must keep the two in step.
        /// </summary>
        public CommandEnvelopeDto(string fixtureId, Command command)
        {
            FixtureId = fixtureId;
            Command = command;
        }
    }
}

/*
 * Represents a reschedule request with no data of its own and only a parameterless constructor.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Domain.Commands.MatchStateControl
{
    [DataContract]
    public class RescheduleMatchCommand : FibaCommand
    {
        public RescheduleMatchCommand() { }
    }
}

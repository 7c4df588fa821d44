/*
 * Event carrying the updated list of game officials.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.IceHockey.Domain.Shared;

namespace QuadeTra.LiveStats.IceHockey.Domain.Events.GameSetups
{
    [DataContract(
        Namespace = "IceHockey.Events"
    )]
    public class OfficialsUpdatedEvent : IceHockeyEvent
    {
        public OfficialsUpdatedEvent()
        {
        }

        public OfficialsUpdatedEvent(IEnumerable<Official> officials)
        {
            // ToArray copies the sequence into a new array, so later changes to the source do not
            // reach the event. A null sequence throws ArgumentNullException.
            Officials = officials.ToArray();
        }

        [DataMember(Name = "officials")] public Official[] Officials { get; set; }
    }
}

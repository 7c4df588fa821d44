/*
 * Publishes the whole list of officials as one serializable event, held as an array under the wire
 * name "officials".
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Events.GameSetup
{
    [DataContract(Namespace = "AmericanFootball.Events")]
    public class OfficialsUpdatedEvent : AmericanFootballEvent
    {
        [DataMember(Name = "officials")]
        public Official[] Officials { get; set; }

        public OfficialsUpdatedEvent()
        {
            // Starts with an empty array, so Officials is not null unless a caller sets it so.
            Officials = new Official[] { };
        }

        public OfficialsUpdatedEvent(IEnumerable<Official> officials)
        {
            // ToArray copies the sequence, so later changes to the caller's collection do not
            // reach the event; a null argument throws.
            Officials = officials.ToArray();
        }
    }
}

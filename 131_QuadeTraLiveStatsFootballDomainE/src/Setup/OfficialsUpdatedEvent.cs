using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

using QuadeTra.LiveStats.Football.Domain.Events.Setup.Models;

namespace QuadeTra.LiveStats.Football.Domain.Events.Setup
{
    /// <summary>Event triggered when officials are updated.</summary>
    [DataContract]
    public class OfficialsUpdatedEvent : GameSetupUpdatedEvent
    {
        /// <summary>
        /// Gets or sets the officiating team.
        /// </summary>
        /// <value>The officiating team.</value>
        [DataMember(Name = "officials")]
        public Official[] Officials { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="OfficialsUpdatedEvent"/> class.
        /// </summary>
        public OfficialsUpdatedEvent()
        {
            //WCF needs this.
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="OfficialsUpdatedEvent"/> class.
        /// </summary>
        /// <param name="fixtureId">The fixture identifier.</param>
        /// <param name="utcEventTime">The UTC event time.</param>
        /// <param name="officials">The officials.</param>
        /// <param name="isValidated">Whether the update is a result of validation or not</param>
        public OfficialsUpdatedEvent(string fixtureId, System.DateTime utcEventTime, IEnumerable<Official> officials, bool isValidated) : base(fixtureId, utcEventTime, isValidated)
        {
            // A null officials sequence leaves Officials null rather than empty, so readers must
            // check for null; any other sequence is copied into a new array here.
            this.Officials = officials?.ToArray();
        }
    }
}

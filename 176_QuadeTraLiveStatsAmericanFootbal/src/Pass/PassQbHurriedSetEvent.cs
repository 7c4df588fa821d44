/*
 * Records whether the quarterback is marked as hurried on a pass, as one flag serialized under
 * qbHurried.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Events.Pass
{
    [DataContract(Namespace = "AmericanFootball.Events")]
    public class PassQbHurriedSetEvent : AmericanFootballEvent
    {
        /// <summary>
        /// Stays false after the parameterless constructor.
        /// </summary>
        [DataMember(Name = "qbHurried")]
        public bool QbHurried { get; set; }

        public PassQbHurriedSetEvent()
        {
        }

        public PassQbHurriedSetEvent(bool qbHurried)
        {
            this.QbHurried = qbHurried;
        }
    }
}

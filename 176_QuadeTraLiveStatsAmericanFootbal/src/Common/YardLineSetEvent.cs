/*
 * Serializable event setting the yard line of an action.
 */
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Events.Common
{
    [DataContract(Namespace = "AmericanFootball.Events")]
    public class YardLineSetEvent : AmericanFootballEvent
    {
        /// <summary>
        /// Starts with a fresh YardLine, so the property is not null after this constructor; the
        /// other constructor keeps whatever value it is given.
        /// </summary>
        public YardLineSetEvent()
        {
            YardLine = new YardLine();
        }

        public YardLineSetEvent(YardLine yardLine)
        {
            YardLine = yardLine;
        }

        [DataMember(Name = "yardLine")]
        public YardLine YardLine { get; set; }
    }
}

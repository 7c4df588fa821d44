/*
 * Holds an interception return: the inherited gain plus the yard line, as a string, where the ball
 * was intercepted.
 */
using System.Xml.Serialization;

namespace QuadeTra.LiveStats.AmericanFootball.Compatibility.Publishing.Models.Plays.Statistics
{
    public class InterceptionReturnStatistics : ReturnStatistics
    {
        [XmlAttribute(AttributeName = "at")]
        public string YardLineIntercepted { get; set; }
    }
}

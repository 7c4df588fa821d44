/*
 * Integer coordinate pair used by ball and formation commands; X and Y are required.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Commands
{
    [DataContract]
    public sealed class Location
    {
        [DataMember(Name = "x", IsRequired = true)]
        public int X { get; set; }

        [DataMember(Name = "y", IsRequired = true)]
        public int Y { get; set; }

        /// <summary>
        /// Builds a fresh instance on each call, so one caller's edits don't reach another.
        /// </summary>
        public static Location Center()
        {
            return new Location { X = 50, Y = 50 };
        }
    }
}

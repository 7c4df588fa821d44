/*
 * Wraps a booking action in a serialized container under the required "booking" member.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Actions;

namespace QuadeTra.LiveStats.Football.Hubs.Games.Models.Containers;

[DataContract]
public class BookingContainer : ActionContainer
{
    [DataMember(Name = "booking", IsRequired = true)]
    public Booking Booking { get; set; }
}

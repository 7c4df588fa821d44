/*
 * Marks a safety confirmed; it adds no members to GameActionConfirmedEvent and only supplies a
 * distinct serialized type.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.Common;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Events.Safety
{
    [DataContract(Namespace = "AmericanFootball.Events")]
    public class SafetyConfirmedEvent : GameActionConfirmedEvent
    {
    }
}

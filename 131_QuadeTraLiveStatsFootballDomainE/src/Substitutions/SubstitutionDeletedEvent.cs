using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Events.Substitutions
{
    /// <summary>
    /// The substitution deleted event.
    /// </summary>
    [DataContract]
    public class SubstitutionDeletedEvent : GameActionDeletedEvent
    { }
}

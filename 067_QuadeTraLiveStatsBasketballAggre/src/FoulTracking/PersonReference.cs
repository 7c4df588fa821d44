/*
 * Identifies who a foul is charged to: an optional person id plus a required role, serialized as
 * personId and role. FromPlayer builds a reference with the Player role, or returns null when no
 * id is given.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Aggregators.Common.FoulTracking;

/// <summary>
/// Reference to a person associated with a foul
/// </summary>
[DataContract]
public sealed class PersonReference
{
    [DataMember(Name = "personId", IsRequired = false)]
    public required long? PersonId { get; set; }
    
    [DataMember(Name = "role", IsRequired = true)]
    public required PersonRole Role { get; set; }
    
    public static PersonReference? FromPlayer(long? playerId)
    {
        if (playerId == null)
        {
            return null;
        }
        
        return new PersonReference { PersonId = playerId, Role = PersonRole.Player };
    }
}

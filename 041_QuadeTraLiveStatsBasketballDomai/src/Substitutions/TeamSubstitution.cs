/*
 * Holds the ids of one team's players going in and coming out. Both arrays are optional in the
 * contract, and the constructor accepts them without checks.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Domain.Commands.Substitutions;

[DataContract]
public class TeamSubstitution
{
    public TeamSubstitution()
    {
    }
        
    public TeamSubstitution(long[] inPlayersIds, long[] outPlayersIds)
    {
        InPlayersIds = inPlayersIds;
        OutPlayersIds = outPlayersIds;
    }

    [DataMember(IsRequired = false, Name = "inPlayersIds")]
    public long[] InPlayersIds { get; set; }

    [DataMember(IsRequired = false, Name = "outPlayersIds")]
    public long[] OutPlayersIds { get; set; }
}

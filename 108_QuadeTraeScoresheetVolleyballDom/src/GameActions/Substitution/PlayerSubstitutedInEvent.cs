/*
 * Event naming the player who comes in for one substitution item. It holds the item's Guid, the
 * TeamId and the player's long id. The parameterless constructor leaves all three at their default
 * values.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.Substitution;

[DataContract]
public class PlayerSubstitutedInEvent : VolleyballEvent
{
    [DataMember(Name = "substitutionItemId")]
    public Guid SubstitutionItemId { get; set; }
    [DataMember(Name = "teamId")]
    public TeamId TeamId { get; set; }
    [DataMember(Name = "playerInId")]
    public long PlayerInId { get; set; }

    public PlayerSubstitutedInEvent()
    {
    }

    public PlayerSubstitutedInEvent(Guid substitutionItemId, TeamId teamId, long playerInId)
    {
        SubstitutionItemId = substitutionItemId;
        TeamId = teamId;
        PlayerInId = playerInId;
    }
}

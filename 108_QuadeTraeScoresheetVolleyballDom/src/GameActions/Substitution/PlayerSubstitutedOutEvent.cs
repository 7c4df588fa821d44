/*
 * Event naming the player who goes out for one substitution item. It holds the item's Guid, the
 * TeamId and the player's long id. The parameterless constructor leaves all three at their default
 * values.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.Substitution;

[DataContract]
public class PlayerSubstitutedOutEvent : VolleyballEvent
{
    [DataMember(Name = "substitutionItemId")]
    public Guid SubstitutionItemId { get; set; }
    [DataMember(Name = "teamId")]
    public TeamId TeamId { get; set; }
    [DataMember(Name = "playerOutId")]
    public long PlayerOutId { get; set; }

    public PlayerSubstitutedOutEvent()
    {
    }

    public PlayerSubstitutedOutEvent(Guid substitutionItemId, TeamId teamId, long playerOutId)
    {
        SubstitutionItemId = substitutionItemId;
        TeamId = teamId;
        PlayerOutId = playerOutId;
    }
}

/*
 * Registers a substitution group for one team at a given game time, carrying the group's Guid and
 * its player substitutions.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.DataContracts.Events;

namespace QuadeTra.LiveStats.Basketball.DataContracts.Events.Substitutions;

[DataContract]
public sealed class SubstitutionGroupRegisteredEventDto : EventDto
{
    [DataMember(Name = "gameTime")]
    public GameActionTimeInfoDto GameTime { get; set; }
    [DataMember(Name = "teamId")]
    public TeamIdDto TeamId { get; set; }
    [DataMember(Name = "substitutionGroupId")]
    public Guid SubstitutionGroupId { get; set; }
    [DataMember(Name = "playerSubstitutions")]
    public PlayerSubstitutionDto[] PlayerSubstitutions { get; set; }

    public SubstitutionGroupRegisteredEventDto() { }

    /// <summary>
    /// Values are stored as given: the array is not copied and may be null. The parameterless
    /// constructor leaves every property at its default.
    /// </summary>
    public SubstitutionGroupRegisteredEventDto(string fixtureId, GameActionTimeInfoDto gameTime,
        TeamIdDto teamId, Guid substitutionGroupId, PlayerSubstitutionDto[] playerSubstitutions)
    {
        FixtureId = fixtureId;
        GameTime = gameTime;
        TeamId = teamId;
        SubstitutionGroupId = substitutionGroupId;
        PlayerSubstitutions = playerSubstitutions;
    }
}

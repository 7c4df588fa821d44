/*
 * Announces a substitution group inserted at a GameActionRelativePositionDto position, with the
 * group's game time, team, id and player substitutions. NextSubstitutionGroupId optionally names
 * another group and defaults to null in the constructor.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.DataContracts.Events;

namespace QuadeTra.LiveStats.Basketball.DataContracts.Events.Substitutions;

[DataContract]
public sealed class SubstitutionGroupInsertedEventDto : EventDto
{
    [DataMember(Name = "position")]
    public GameActionRelativePositionDto Position { get; set; }
    [DataMember(Name = "gameTime")]
    public GameActionTimeInfoDto GameTime { get; set; }
    [DataMember(Name = "teamId")]
    public TeamIdDto TeamId { get; set; }
    [DataMember(Name = "substitutionGroupId")]
    public Guid SubstitutionGroupId { get; set; }
    [DataMember(Name = "nextSubstitutionGroupId")]
    public Guid? NextSubstitutionGroupId { get; set; }
    [DataMember(Name = "playerSubstitutions")]
    public PlayerSubstitutionDto[] PlayerSubstitutions { get; set; }

    /// <summary>
    /// Leaves PlayerSubstitutions null, unlike SubstitutionGroupEditedEventDto, which starts its
    /// arrays empty.
    /// </summary>
    public SubstitutionGroupInsertedEventDto()
    {
    }

    public SubstitutionGroupInsertedEventDto(
        string fixtureId,
        GameActionRelativePositionDto position,
        GameActionTimeInfoDto gameTime,
        TeamIdDto teamId,
        Guid substitutionGroupId,
        PlayerSubstitutionDto[] playerSubstitutions,
        Guid? nextSubstitutionGroupId = null)
    {
        FixtureId = fixtureId;
        Position = position;
        GameTime = gameTime;
        TeamId = teamId;
        SubstitutionGroupId = substitutionGroupId;
        // The array is kept by reference and null is not replaced, so any change the caller later
        // makes to that array shows up in the event.
        PlayerSubstitutions = playerSubstitutions;
        NextSubstitutionGroupId = nextSubstitutionGroupId;
    }
}

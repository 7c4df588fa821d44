/*
 * Describes edits to one team's substitution group as three lists: modified substitutions, added
 * ones, and the ids of deleted ones, along with the group id, team and game time. Both
 * constructors make sure the three arrays are non-null when the object is built, so callers can
 * iterate them without null checks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.DataContracts.Events;

namespace QuadeTra.LiveStats.Basketball.DataContracts.Events.Substitutions;

[DataContract]
public sealed class SubstitutionGroupEditedEventDto : EventDto
{
    [DataMember(Name = "substitutionGroupId")]
    public Guid SubstitutionGroupId { get; set; }
    [DataMember(Name = "teamId")]
    public TeamIdDto TeamId { get; set; }
    [DataMember(Name = "gameTime")]
    public GameActionTimeInfoDto GameTime { get; set; }
    [DataMember(Name = "modifiedSubstitutions")]
    public PlayerSubstitutionDto[] ModifiedSubstitutions { get; set; }
    [DataMember(Name = "addedSubstitutions")]
    public PlayerSubstitutionDto[] AddedSubstitutions { get; set; }
    [DataMember(Name = "deletedSubstitutionIds")]
    public int[] DeletedSubstitutionIds { get; set; }

    /// <summary>
    /// Starts every list empty, so an event filled in property by property still has empty lists
    /// rather than null ones.
    /// </summary>
    public SubstitutionGroupEditedEventDto()
    {
        ModifiedSubstitutions = [];
        AddedSubstitutions = [];
        DeletedSubstitutionIds = [];
    }

    public SubstitutionGroupEditedEventDto(
        string fixtureId,
        Guid substitutionGroupId,
        TeamIdDto teamId,
        GameActionTimeInfoDto gameTime,
        IEnumerable<PlayerSubstitutionDto> modifiedSubstitutions,
        IEnumerable<PlayerSubstitutionDto> addedSubstitutions,
        IEnumerable<int> deletedSubstitutionIds)
    {
        FixtureId = fixtureId;
        SubstitutionGroupId = substitutionGroupId;
        TeamId = teamId;
        GameTime = gameTime;
        // ToArray copies each sequence, and a null argument becomes an empty array. For example,
        // passing null for deletedSubstitutionIds yields an int[0].
        ModifiedSubstitutions = modifiedSubstitutions?.ToArray() ?? [];
        AddedSubstitutions = addedSubstitutions?.ToArray() ?? [];
        DeletedSubstitutionIds = deletedSubstitutionIds?.ToArray() ?? [];
    }
}

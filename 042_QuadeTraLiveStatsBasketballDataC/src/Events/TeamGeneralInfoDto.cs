namespace QuadeTra.LiveStats.Basketball.DataContracts.Events;

using QuadeTra.LiveStats.DataContracts.Events;
using System;
using System.Runtime.Serialization;

#pragma warning disable S1133 // Obsolete code

[Obsolete("Obsoleted on 2025-02-28")]
[DataContract]
public sealed class TeamGeneralInfoDto
{
    [DataMember(Name = "dwhTeamId")]
    public int DwhTeamId { get; set; }

    [DataMember(Name = "name")]
    public string? Name { get; set; }

    [DataMember(Name = "shortName")]
    public string? ShortName { get; set; }

    [DataMember(Name = "longCode")]
    public string? LongCode { get; set; }

    [DataMember(Name = "shortCode")]
    public string? ShortCode { get; set; }

    /// <summary>
    /// PrimaryColor and SecondaryColor are free strings; this type checks no colour format.
    /// </summary>
    [DataMember(Name = "primaryColor")]
    public string? PrimaryColor { get; set; }

    [DataMember(Name = "secondaryColor")]
    public string? SecondaryColor { get; set; }

    [DataMember(Name = "nameInternational")]
    public string? NameInternational { get; set; }

    [DataMember(Name = "shortNameInternational")]
    public string? ShortNameInternational { get; set; }

    [DataMember(Name = "codeInternational")]
    public string? CodeInternational { get; set; }

    [DataMember(Name = "website")]
    public string? Website { get; set; }

    /// <summary>
    /// Win and loss counts are plain ints, with no check that they are non-negative or consistent
    /// with each other.
    /// </summary>
    [DataMember(Name = "competitionWins")]
    public int CompetitionWins { get; set; }

    [DataMember(Name = "competitionLosses")]
    public int CompetitionLosses { get; set; }

    [DataMember(Name = "conferenceWins")]
    public int ConferenceWins { get; set; }

    [DataMember(Name = "conferenceLosses")]
    public int ConferenceLosses { get; set; }

    [DataMember(Name = "teamAdvantage")]
    public TeamAdvantageDto TeamAdvantage { get; set; }

    [DataMember(Name = "isExhibitionGame")]
    public bool IsExhibitionGame { get; set; }

    public TeamGeneralInfoDto()
    {
    }

    /// <summary>
    /// dwhTeamId comes fifth among the parameters, between the codes and the colours, while its
    /// property comes first; with so many adjacent string and int parameters, a swapped positional
    /// argument still compiles.
    /// </summary>
    public TeamGeneralInfoDto(
        string? name,
        string? shortName,
        string? longCode,
        string? shortCode,
        int dwhTeamId,
        string? primaryColor,
        string? secondaryColor,
        string? nameInternational,
        string? shortNameInternational,
        string? codeInternational,
        string? website,
        int competitionWins,
        int competitionLosses,
        int conferenceWins,
        int conferenceLosses,
        TeamAdvantageDto teamAdvantage,
        bool isExhibitionGame)
    {
        Name = name;
        ShortName = shortName;
        // A null longCode becomes an empty string, while shortCode and the other strings keep
        // null; the parameterless constructor leaves LongCode null.
        LongCode = longCode ?? string.Empty;
        ShortCode = shortCode;
        DwhTeamId = dwhTeamId;
        PrimaryColor = primaryColor;
        SecondaryColor = secondaryColor;
        NameInternational = nameInternational;
        ShortNameInternational = shortNameInternational;
        CodeInternational = codeInternational;
        Website = website;
        CompetitionWins = competitionWins;
        CompetitionLosses = competitionLosses;
        ConferenceWins = conferenceWins;
        ConferenceLosses = conferenceLosses;
        TeamAdvantage = teamAdvantage;
        IsExhibitionGame = isExhibitionGame;
    }
}

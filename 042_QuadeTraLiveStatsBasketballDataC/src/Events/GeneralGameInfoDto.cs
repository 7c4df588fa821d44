namespace QuadeTra.LiveStats.Basketball.DataContracts.Events;

using QuadeTra.LiveStats.DataContracts.Events;
using System;
using System.Runtime.Serialization;

#pragma warning disable S1133 // Obsolete code

[Obsolete("Obsoleted on 2025-02-28")]
[DataContract]
public sealed class GeneralGameInfoDto
{
    [DataMember(Name = "number")]
    public int? Number { get; set; }

    [DataMember(Name = "competitionName")]
    public string? CompetitionName { get; set; }

    [DataMember(Name = "competitionNameInternational")]
    public string? CompetitionNameInternational { get; set; }

    [DataMember(Name = "scheduledOn")]
    public DateTime? ScheduledOn { get; set; }

    /// <summary>
    /// TimeZone stores a fixed UTC offset as a TimeSpan, for example 02:00 for two hours ahead of
    /// UTC, and not a named zone.
    /// </summary>
    [DataMember(Name = "timeZone")]
    public TimeSpan? TimeZone { get; set; }

    [DataMember(Name = "country")]
    public string? Country { get; set; }

    [DataMember(Name = "city")]
    public string? City { get; set; }

    [DataMember(Name = "venue")]
    public string? Venue { get; set; }

    [DataMember(Name = "venueNameInternational")]
    public string? VenueNameInternational { get; set; }

    [DataMember(Name = "court")]
    public string? Court { get; set; }

    [DataMember(Name = "spectatorsCount")]
    public int SpectatorsCount { get; set; }

    [DataMember(Name = "gender")]
    public GenderDto Gender { get; set; }

    [DataMember(Name = "externalId")]
    public string? ExternalId { get; set; }

    [DataMember(Name = "matchId")]
    public string? MatchId { get; set; }

    [DataMember(Name = "leagueAbbreviation")]
    public string? LeagueAbbreviation { get; set; }

    /// <summary>
    /// With EmitDefaultValue = false, a null IsConferenceGame is left out of the serialized output
    /// instead of being written as null.
    /// </summary>
    [DataMember(Name = "isConferenceGame", EmitDefaultValue = false)]
    public bool? IsConferenceGame { get; set; }

    [DataMember(Name = "isNeutralVenue")]
    public bool? IsNeutralVenue { get; set; }

    [DataMember(Name = "gameType")]
    public GameTypeDto GameType { get; set; }

    [DataMember(Name = "courtType")]
    public CourtTypeDto? CourtType { get; set; }

    /// <summary>
    /// Leaves TimeZone and CourtType null, while the other constructor fills both.
    /// </summary>
    public GeneralGameInfoDto()
    { }

    /// <summary>
    /// The parameters come in a different order from the properties, for example spectatorsCount
    /// before venueNameInternational and gender near the end, so positional calls must follow this
    /// list; only timeZone is optional.
    /// </summary>
    public GeneralGameInfoDto(
        int? number,
        string? competitionName,
        DateTime? scheduledOn,
        string? country,
        string? city,
        string? venue,
        string? court,
        int spectatorsCount,
        string? venueNameInternational,
        string? competitionNameInternational,
        string? externalId,
        string? leagueAbbreviation,
        string? matchId,
        bool? isConferenceGame,
        GenderDto gender,
        bool? isNeutralVenue,
        GameTypeDto gameType,
        TimeSpan? timeZone = null)
    {
        Number = number;
        CompetitionName = competitionName;
        ScheduledOn = scheduledOn;
        Country = country;
        City = city;
        Venue = venue;
        Court = court;
        SpectatorsCount = spectatorsCount;
        VenueNameInternational = venueNameInternational;
        CompetitionNameInternational = competitionNameInternational;
        ExternalId = externalId;
        LeagueAbbreviation = leagueAbbreviation;
        MatchId = matchId;
        IsConferenceGame = isConferenceGame;
        Gender = gender;
        IsNeutralVenue = isNeutralVenue;
        GameType = gameType;
        // A null timeZone falls back to the offset of the machine running this constructor at that
        // instant: on a host whose zone is one hour ahead of UTC and is in daylight saving, this
        // gives 02:00, whatever ScheduledOn or the venue is.
        TimeZone = timeZone ?? TimeZoneInfo.Local.GetUtcOffset(DateTime.Now);
        // Always set to AltavanDefault; no constructor parameter can override it.
        CourtType = CourtTypeDto.AltavanDefault;
    }
}

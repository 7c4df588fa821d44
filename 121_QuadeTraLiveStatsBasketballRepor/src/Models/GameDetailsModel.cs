/*
 * Mutable data holder with no behaviour of its own. Every property has a public setter, so any
 * code holding the model can change it after it has been filled.
 */
using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;

namespace QuadeTra.LiveStats.Basketball.ReportingService.Models;

/// <summary>
/// The game details the report headers are built from (filled by GameValueExtensions.ToGameDetailsModel).
/// </summary>
public sealed class GameDetailsModel
{
    public string ReportTypeName { get; set; }
    public DateTime ReportGenerationDate { get; set; }

    public string CompetitionName { get; set; }
    public string ArenaStadiumName { get; set; }
    public string City { get; set; }
    public int Attendance { get; set; }
    public DateTime GameDate { get; set; }
    /// <summary>
    /// Nullable, so a missing offset stays distinct from a zero offset.
    /// </summary>
    public TimeSpan? TimeZoneOffset { get; set; }
    public GenderDto Gender { get; set; }
    public GameTypeDto GameType { get; set; }
    public string GameNumber { get; set; }
    public string FlsGameNumber { get; set; }
    public TimeSpan GameDuration { get; set; }
    /// <summary>
    /// Starts as an empty array rather than null, so templates can loop over it when no comments
    /// were set.
    /// </summary>
    public string[] Comments { get; set; } = [];

    public string Team1Code { get; set; }
    public string Team1Name { get; set; }
    public TeamAdvantageDto Team1Advantage { get; set; }
    public string Team2Code { get; set; }
    public string Team2Name { get; set; }
    public TeamAdvantageDto Team2Advantage { get; set; }

    public PersonModel Referee { get; set; }
    /// <summary>
    /// Starts as an empty list, so code can add to it or loop over it without a null check.
    /// </summary>
    public List<PersonModel> Umpires { get; set; } = [];
    public PersonModel Commissioner { get; set; }
    public PersonModel TechnicalDelegate { get; set; }

    public MatchTimeRange TimeRange { get; set; }
    public int NumberOfPeriods { get; set; }
    public bool IsFinalized { get; set; }
    public Period LastConfirmedPeriod { get; set; }
    public TimeSpan PeriodLength { get; set; }
    public TimeSpan OvertimePeriodLength { get; set; }
}

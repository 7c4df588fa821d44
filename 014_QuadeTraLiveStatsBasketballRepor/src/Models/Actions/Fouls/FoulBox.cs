using System.Diagnostics.CodeAnalysis;
using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.Aggregators.Common.FoulTracking;

namespace QuadeTra.LiveStats.Basketball.ReportingService.Scoresheet.Models.Actions.Fouls;

/// <summary>
/// Personal foul box; completing it without a foul type crosses it out.
/// </summary>
public sealed class FoulBox : CrossableBase
{
    public FoulNotationType? FoulType { get; }

    public FoulNotationFreeThrowsCount NotationFreeThrowsCount { get; }

    /// <summary>
    /// Set only by the typed constructor; a box made with the default constructor keeps Period at
    /// its default value.
    /// </summary>
    [NotNullIfNotNull(nameof(FoulType))]
    public Period Period { get; private set; }

    /// <summary>
    ///  For front-end to decide (e.g. only last box)
    /// </summary>
    public BorderLocation HalfTimeBorder { get; set; }

    public bool IsCommitted => FoulType.HasValue;

    public override bool IsCrossedOut => IsCompleted && !FoulType.HasValue;

    public FoulBox()
    {
    }

    public FoulBox(Period period, FoulNotationType foulType, FoulNotationFreeThrowsCount notationFreeThrowsCount)
    {
        Period = period;
        FoulType = foulType;
        NotationFreeThrowsCount = notationFreeThrowsCount;
    }

    /// <summary>
    /// The Circled bit is masked off so a circled foul shares the letter of its base type, and
    /// null maps to an empty string. Any other combination of flags, or an unlisted value, is shown
    /// as "X".
    /// </summary>
    public string GetLetters() => (FoulType & ~FoulNotationType.Circled) switch
    {
        null => string.Empty,
        FoulNotationType.Personal => "P",
        FoulNotationType.Technical => "T",
        FoulNotationType.Unsportsmanlike => "U",
        FoulNotationType.Disqualifying => "D",
        FoulNotationType.Bench => "B",
        FoulNotationType.Coach => "C",
        FoulNotationType.GameDisqualification => "GD",
        FoulNotationType.Fighting => "F",
        FoulNotationType.Disruptive => "DI",
        FoulNotationType.Flagrant => "FL",
        FoulNotationType.BenchDisqualifying => "BD",
        _ => "X"
    };

    /// <summary>
    /// Subscript for free throws, with "c" marking compensation; unknown values show nothing.
    /// </summary>
    public string GetSubscript() => NotationFreeThrowsCount switch
    {
        FoulNotationFreeThrowsCount.None => string.Empty,
        FoulNotationFreeThrowsCount.One => "1",
        FoulNotationFreeThrowsCount.Two => "2",
        FoulNotationFreeThrowsCount.Three => "3",
        FoulNotationFreeThrowsCount.Cancelled => "c",
        _ => string.Empty
    };
}

/*
 * Static extension methods that turn game data into report text and numbers: clock and period
 * strings, person names, report titles, ordinal suffixes, playing time and shot coordinates.
 * Titles and period prefixes come from Resources strings, so their wording follows the resource
 * culture. The name methods share one rule: Local uses Name and Surname, while International uses
 * the international pair only when InternationalSurname has text and otherwise falls back to the
 * local pair. The methods keep no state, so they can be called in any order.
 */
using QuadeTra.LiveStats.Basketball.ScoreCalculation.Models;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common.Time;
using System.Text;
using QuadeTra.LiveStats.Basketball.BoxScore.Model;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.GameSetup;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.PeriodControl;
using QuadeTra.LiveStats.Basketball.DataContracts.Printing;
using QuadeTra.LiveStats.Basketball.PlayByPlay;
using QuadeTra.LiveStats.Basketball.PlayByPlay.Model.GameActions;
using QuadeTra.LiveStats.Basketball.ReportingService.Properties;
using QuadeTra.LiveStats.Basketball.ReportingService.ReportsBase.PlayByPlay;
using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using QuadeTra.LiveStats.Utils.Extensions;

namespace QuadeTra.LiveStats.Basketball.ReportingService.Extensions;

public static class ReportExtensions
{
    #region Constants

    public const string CaptainMarker = "(C)";

    #endregion Constants

    #region Methods

    /// <summary>
    /// Uses the Minutes and Seconds components, not totals, so time past 59:59 wraps: 7 min 4 s
    /// gives "07:04", 1 h 5 min 3 s gives "05:03".
    /// </summary>
    public static string ToGameTimeString(this TimeSpan gameTime)
    {
        return $"{gameTime.Minutes:D2}:{gameTime.Seconds:D2}";
    }

    public static string ToPeriodString(this PeriodInfoDto period)
    {
        // The overtime or regular-period resource abbreviation, chosen by IsOvertime, is followed
        // by the bare number, e.g. the overtime abbreviation then 1 for the first overtime.
        return $"{(period.IsOvertime ? Resources.OvertimePeriodAbbreviation : Resources.RegulaPeriodAbbreviation)}{period.Number}";
    }

    /// <summary>
    /// Same format as the PeriodInfoDto overload; keep the two in step so periods read alike in
    /// every report.
    /// </summary>
    public static string ToPeriodString(this Period period)
    {
        return $"{(period.IsOvertime ? Resources.OvertimePeriodAbbreviation : Resources.RegulaPeriodAbbreviation)}{period.Number}";
    }

    /// <summary>
    /// Null gives an empty string rather than throwing. The international check looks only at
    /// InternationalSurname, and a null part concatenates as empty. Any format other than Local or
    /// International throws ArgumentOutOfRangeException.
    /// </summary>
    public static string FullName(this PlayerInfoDtoV2 player, NamesFormat namesFormat)
    {
        if (player is null)
        {
            return string.Empty;
        }

        return namesFormat switch
        {
            NamesFormat.Local => player.Name + " " + player.Surname,
            NamesFormat.International => string.IsNullOrWhiteSpace(player.InternationalSurname)
                ? player.Name + " " + player.Surname
                : player.InternationalName + " " + player.InternationalSurname,
            _ => throw new ArgumentOutOfRangeException(nameof(namesFormat), namesFormat, null),
        };
    }

    /// <summary>
    /// Same selection rule as the player overload, applied to an official.
    /// </summary>
    public static string FullName(this OfficialInfoDtoV2 official, NamesFormat namesFormat)
    {
        if (official is null)
        {
            return string.Empty;
        }

        return namesFormat switch
        {
            NamesFormat.Local => official.Name + " " + official.Surname,
            NamesFormat.International => string.IsNullOrWhiteSpace(official.InternationalSurname)
                ? official.Name + " " + official.Surname
                : official.InternationalName + " " + official.InternationalSurname,
            _ => throw new ArgumentOutOfRangeException(nameof(namesFormat), namesFormat, null),
        };
    }
    
    /// <summary>
    /// Same selection rule as the player overload, applied to a team member.
    /// </summary>
    public static string FullName(this TeamMemberInfoDtoV2 teamMember, NamesFormat namesFormat)
    {
        if (teamMember is null)
        {
            return string.Empty;
        }

        return namesFormat switch
        {
            NamesFormat.Local => teamMember.Name + " " + teamMember.Surname,
            NamesFormat.International => string.IsNullOrWhiteSpace(teamMember.InternationalSurname)
                ? teamMember.Name + " " + teamMember.Surname
                : teamMember.InternationalName + " " + teamMember.InternationalSurname,
            _ => throw new ArgumentOutOfRangeException(nameof(namesFormat), namesFormat, null),
        };
    }

    /// <summary>
    /// Same selection rule as the other FullName overloads, for a player entry.
    /// </summary>
    public static string FullName(this PlayerEntry player, NamesFormat namesFormat)
    {
        if (player is null)
        {
            return string.Empty;
        }

        return namesFormat switch
        {
            NamesFormat.Local => player.Name + " " + player.Surname,
            NamesFormat.International => string.IsNullOrWhiteSpace(player.InternationalSurname)
                ? player.Name + " " + player.Surname
                : player.InternationalName + " " + player.InternationalSurname,
            _ => throw new ArgumentOutOfRangeException(nameof(namesFormat), namesFormat, null),
        };
    }

    /// <summary>
    /// Surname first, upper-cased with invariant casing, then the given name unchanged, e.g. Name
    /// "Ana", Surname "Lopez" gives "LOPEZ Ana"; the name-pair choice matches FullName.
    /// </summary>
    public static string FullNameWithSurnameFirstAndCapitalized(this PlayerEntry player, NamesFormat namesFormat)
    {
        if (player is null)
        {
            return string.Empty;
        }

        return namesFormat switch
        {
            NamesFormat.Local => player.Surname.ToUpperInvariant() + " " + player.Name,
            NamesFormat.International => string.IsNullOrWhiteSpace(player.InternationalSurname)
                ? player.Surname.ToUpperInvariant() + " " + player.Name
                : player.InternationalSurname.ToUpperInvariant() + " " + player.InternationalName,
            _ => throw new ArgumentOutOfRangeException(nameof(namesFormat), namesFormat, null),
        };
    }

    /// <summary>
    /// Surname then the given name's first character, e.g. "Lopez" and "Ana" give "Lopez A". A null
    /// or empty given name yields just the surname, as FirstLetter returns null and the joiner
    /// skips it.
    /// </summary>
    public static string ShortName(this PlayerInfoDtoV2 player, NamesFormat namesFormat)
    {
        if (player is null)
        {
            return string.Empty;
        }

        return namesFormat switch
        {
            NamesFormat.Local => AddStringsSeparatedBySpace(player.Surname, player.Name.FirstLetter()),
            NamesFormat.International => string.IsNullOrWhiteSpace(player.InternationalSurname)
                ? AddStringsSeparatedBySpace(player.Surname, player.Name.FirstLetter())
                : AddStringsSeparatedBySpace(player.InternationalSurname, player.InternationalName.FirstLetter()),
            _ => throw new ArgumentOutOfRangeException(nameof(namesFormat), namesFormat, null),
        };
    }

    /// <summary>
    /// Joins the non-null, non-empty strings with single spaces, so missing parts leave no leading
    /// or doubled spaces, e.g. (null, "A") gives "A". Whitespace-only strings are kept.
    /// </summary>
    private static string AddStringsSeparatedBySpace(params string[] strings)
    {
        var sb = new StringBuilder();

        foreach (var s in strings)
        {
            if (!string.IsNullOrEmpty(s))
            {
                if (sb.Length > 0)
                {
                    sb.Append(' ');
                }

                sb.Append(s);
            }
        }

        return sb.ToString();
    }

    /// <summary>
    /// As an extension method it can be called on a null string; null or empty gives null,
    /// otherwise the first char as a string.
    /// </summary>
    private static string? FirstLetter(this string value)
    {
        return string.IsNullOrEmpty(value) ? null : value.First().ToString();
    }

    /// <summary>
    /// Maps each box score kind to its resource title; an unlisted value throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    public static string Text(this BoxScoreType type)
    {
        return type switch
        {
            BoxScoreType.Fiba => Resources.ReportTypeFibaBoxScore,
            BoxScoreType.Standard => Resources.ReportTypeBoxScore,
            BoxScoreType.Advanced => Resources.ReportTypeAdvancedBoxScore,
            BoxScoreType.AdvancedSinglePageBoxScore => Resources.ReportTypeAdvancedSinglePageBoxScore,
            _ => throw new ArgumentOutOfRangeException(nameof(type), type, null),
        };
    }

    /// <summary>
    /// FIBA and ALTAVAN variants of one report share a title, e.g. ShotChart and AltavanShotChart.
    /// A ReportType with no case here throws ArgumentOutOfRangeException, so a new report type
    /// needs an entry before its title is asked for.
    /// </summary>
    public static string Text(this ReportType type)
    {
        return type switch
        {
            ReportType.FibaBoxScore => Resources.ReportTypeFibaBoxScore,
            ReportType.StandardBoxScore or ReportType.AltavanBoxScore => Resources.ReportTypeBoxScore,
            ReportType.AdvancedBoxScore => Resources.ReportTypeAdvancedBoxScore,
            ReportType.AdvancedSinglePageBoxScore => Resources.ReportTypeAdvancedSinglePageBoxScore,
            ReportType.PlayByPlay or ReportType.AltavanPlayByPlay => Resources.ReportTypePlayByPlay,
            ReportType.PlayByPlayScoring => Resources.ReportTypePlayByPlayScoring,
            ReportType.QuarterByQuarter => Resources.PlayByPlayQuater,
            ReportType.ScoreSheet => Resources.Scoresheet,
            ReportType.ShotChart or ReportType.AltavanShotChart => Resources.ShotChart,
            ReportType.ShotAreas or ReportType.AltavanShotAreas => Resources.ShotAreas,
            ReportType.PlayerEvaluation => Resources.ReportTypePlayerEvaluation,
            ReportType.StartList => Resources.ReportTypeStartList,
            ReportType.LineUpAnalysis or ReportType.AltavanLineUpAnalysis => Resources.LineUpAnalysis,
            ReportType.RotationsSummary or ReportType.AltavanRotationsSummary => Resources.RotationsSummary,
            ReportType.PlayerPlusMinus or ReportType.AltavanPlayerPlusMinus => Resources.ReportTypePlayerPlusMinus,
            ReportType.AltavanGameBook => Resources.ReportTypeGameBook,
            ReportType.AltavanSimpleBoxScore => Resources.ReportTypeAltavanSimpleBoxScore,
            _ => throw new ArgumentOutOfRangeException(nameof(type), type, null),
        };
    }

    /// <summary>
    /// Team1 is flipped when on the right half (X above 50), Team2 when on the left, and
    /// BackCourt reverses both, so each team's shots land on one side. No location means no
    /// flip.
    /// </summary>
    public static bool ShouldInvertCoordinates(this ShotInfo shot)
    {
        // && binds tighter than ||, and the whole || chain is the false branch of the null check.
        // Comparisons are strict, so a shot at exactly X = 50 never flips.
        return shot.Location == null
            ? false
            : shot.TeamId == TeamIdDto.Team1 && shot.Location?.X > 50f &&
              shot.Location.Area != CourtAreaDto.BackCourt
            || shot.TeamId == TeamIdDto.Team1 && shot.Location?.X < 50f &&
              shot.Location.Area == CourtAreaDto.BackCourt
            || shot.TeamId == TeamIdDto.Team2 && shot.Location?.X < 50f &&
              shot.Location.Area != CourtAreaDto.BackCourt
            || shot.TeamId == TeamIdDto.Team2 && shot.Location?.X > 50f &&
              shot.Location.Area == CourtAreaDto.BackCourt;
    }

    /// <summary>
    /// bool.ToString gives "True" or "False"; lowering yields the "true" or "false" literal a
    /// script expects.
    /// </summary>
    public static string ToJavascriptBoolean(this bool value)
    {
        return value.ToString().ToLower();
    }

    /// <summary>
    /// Maps to a half court drawn vertically: the court's Y becomes the horizontal axis, mirrored
    /// (100 - Y) for non-BackCourt shots on the right half. A missing Y maps to 0.
    /// </summary>
    public static float GetVerticalCourtX(this ActionPositionModel locationInfo)
    {
        if (locationInfo?.Y is null)
        {
            return 0f;
        }

        if (locationInfo.Area != CourtAreaDto.BackCourt
            && locationInfo.X <= 50f)
        {
            return locationInfo.Y.Value;
        }

        if (locationInfo.Area != CourtAreaDto.BackCourt
            && locationInfo.X > 50f)
        {
            return 100f - locationInfo.Y.Value;
        }

        // Reached for BackCourt shots and also when X is null, since lifted comparisons with a
        // null X are false; e.g. X = 80, Y = 30 gives 70 outside BackCourt but 30 in BackCourt.
        return locationInfo.Y.Value;
    }

    /// <summary>
    /// The court's X (0 to 50 per half) is doubled to fill 0 to 100 vertically; the right half is
    /// mirrored first, e.g. X = 80 gives 2 * 20 = 40. BackCourt keeps X doubled unmirrored. A
    /// missing X maps to 0.
    /// </summary>
    public static float GetVerticalCourtY(this ActionPositionModel locationInfo)
    {
        if (locationInfo?.X is null)
        {
            return 0f;
        }

        if (locationInfo.Area != CourtAreaDto.BackCourt
            && locationInfo.X <= 50f)
        {
            // X exactly 50 stays in this branch and gives 100.
            return locationInfo.X.Value * 2;
        }

        if (locationInfo.Area != CourtAreaDto.BackCourt
            && locationInfo.X > 50f)
        {
            return 2 * (100f - locationInfo.X.Value);
        }

        return locationInfo.X.Value * 2;
    }

    /// <summary>
    /// Plain millisecond ratio, e.g. 20 min of a 40 min match gives 0.5; a zero matchLength yields
    /// Infinity or NaN, not an exception.
    /// </summary>
    public static double MatchTimeRatio(this TimeSpan timeSpan, TimeSpan matchLength)
    {
        return timeSpan.TotalMilliseconds / matchLength.TotalMilliseconds;
    }

    public static double MatchTimeRatio(
        this InGameTimeModel inGameTime,
        GameRulesInfoDto gameRules,
        TimeSpan matchLength)
    {
        // Turns period number, overtime flag and time within the period into time from game start
        // using the game rules, then divides by matchLength; a null PeriodTimeInMilliseconds is
        // passed on as null.
        var timeSpan = DataContracts.Extensions.MatchLinearTime(inGameTime.Period.Number,
            inGameTime.Period.IsOvertime,
            inGameTime.PeriodTimeInMilliseconds?.Milliseconds(),
            gameRules);

        return timeSpan.MatchTimeRatio(matchLength);
    }

    public static string AsPlayingTime(this TimeSpan playingTime, bool dnpForZeroSeconds = true)
    {
        bool DidPlayerPlayLessThanHalfOfASecond(TimeSpan timePlayed)
        {
            return timePlayed > TimeSpan.Zero && timePlayed < TimeSpan.FromMilliseconds(500);
        }

        // With dnpForZeroSeconds false, zero falls through and formats as "00:00".
        if (playingTime == TimeSpan.Zero && dnpForZeroSeconds)
        {
            return Resources.BoxScorePlayerDidNoPlay;
        }
        else
        {
            // Rounds half up to whole seconds: 12:34.6 becomes 12:35, 12:34.3 stays 12:34. Any
            // time above zero but under half a second also gains a second, so a brief appearance
            // shows "00:01".
            if (playingTime.Milliseconds >= 500 || DidPlayerPlayLessThanHalfOfASecond(playingTime))
            {
                playingTime += TimeSpan.FromSeconds(1);
            }

            // TotalMinutes is truncated, so minutes do not wrap at an hour: 65 min 10 s prints
            // "65:10"; Seconds drops the leftover milliseconds.
            var minutes = (int)playingTime.TotalMinutes;
            var seconds = playingTime.Seconds;

            return $"{minutes:D2}:{seconds:D2}";
        }
    }

    /// <summary>
    /// Zero and negatives give no suffix. Last two digits 11, 12 or 13 take "th" (111 gives "th"),
    /// otherwise the last digit decides: 1 "st", 22 "nd", 103 "rd", the rest "th".
    /// </summary>
    public static string GetOrdinalIndicator(this int num)
    {
        if (num <= 0)
        {
            return "";
        }

        return (num % 100) switch
        {
            11 or 12 or 13 => "th",
            _ => (num % 10) switch
            {
                1 => "st",
                2 => "nd",
                3 => "rd",
                _ => "th",
            },
        };
    }

    /// <summary>
    /// Minutes are not zero-padded, unlike ToGameTimeString: 5 min 7 s gives "5:07".
    /// </summary>
    public static string ToPeriodTimeString(this TimeSpan timeSpan)
    {
        return $"{timeSpan.Minutes}:{timeSpan.Seconds:00}";
    }

    /// <summary>
    /// Absolute margin whichever team leads, e.g. 80 to 74 gives 6.
    /// </summary>
    public static int Difference(this Score score)
    {
        return Math.Abs(score.Team1Score - score.Team2Score);
    }

    /// <summary>
    /// Overtime uses a literal "OT" prefix, not the resource abbreviation, e.g. "OT2"; a regular
    /// period gets its ordinal, e.g. 3 gives "3rd".
    /// </summary>
    public static string PeriodNumberWithOrdinalOrOt(this Period period)
    {
        if (period.IsOvertime)
        {
            return $"OT{period.Number}";
        }

        return $"{period.Number}{period.Number.GetOrdinalIndicator()}";
    }

    /// <summary>
    /// The player name is upper-cased, in international form only for NamesFormat.International;
    /// with no player the result starts with a space. Action text is rendered for the default
    /// GameTypeDto value, then the summary text follows.
    /// </summary>
    public static string ToPlayByPlayActionData(this GameAction gameAction, NamesFormat namesFormat)
    {
        var actionPlayer = string.Empty;
        if (gameAction.Player != null)
        {
            actionPlayer = gameAction.Player.GetPlayByPlayName(namesFormat == NamesFormat.International).ToUpperInvariant();
        }

        return actionPlayer + " " + gameAction.GetDisplayString(default(GameTypeDto)) + " " + gameAction.GetGameSummaryDisplayString();
    }

    /// <summary>
    /// Nullable float has no ToString(IFormatProvider), so such calls bind here; null gives an
    /// empty string, otherwise the provider sets the format, such as the decimal separator.
    /// </summary>
    public static string ToString(this float? value, IFormatProvider provider)
    {
        return value == null ? string.Empty : value.Value.ToString(provider);
    }
    #endregion Methods
}

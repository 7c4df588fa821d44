/*
 * Turns game data into report text: clock and playing times, period labels, names and codes of
 * competitions, venues, teams and people, report titles, and court coordinates for shot charts.
 * The name and code methods share one pattern. A null object gives an empty string, Local returns
 * the local field as it is, and International prefers the international value when it is not
 * blank, falling back to the local one. NamesFormat values other than these two throw. ShortName
 * builds its text through the private FirstLetter and AddStringsSeparatedBySpace helpers, which
 * drop missing parts.
 */
using System;
using System.Linq;
using System.Text;
using QuadeTra.LiveStats.Basketball.Altavel.BoxScore.Model;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.PeriodControl;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Printing;
using QuadeTra.LiveStats.Basketball.Altavel.ReportingService.Properties;
using QuadeTra.LiveStats.Basketball.Altavel.ScoreAggregator.Models;
using NamesFormat = QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Printing.NamesFormat;

namespace QuadeTra.LiveStats.Basketball.Altavel.ReportingService
{
  public static class Extensions
  {
    public const string CaptainMarker = "(C)";

    /// <summary>
    /// Uses the Minutes and Seconds components, not the totals, so hours are dropped and fractions
    /// are cut off: 1h 05m 03.9s gives "05:03".
    /// </summary>
    public static string ToGameTimeString(this TimeSpan gameTime)
    {
      return string.Format("{0:D2}:{1:D2}", gameTime.Minutes, gameTime.Seconds);
    }

    /// <summary>
    /// Puts the regular or overtime abbreviation from resources before the period number, so
    /// overtime 1 gives the overtime abbreviation followed by "1".
    /// </summary>
    public static string ToPeriodString(this PeriodInfoDto period)
    {
      return string.Format("{0}{1}",
        period.IsOvertime ? Resources.OvertimePeriodAbbreviation : Resources.RegulaPeriodAbbreviation,
        period.Number);
    }

    /// <summary>
    /// Same format as the PeriodInfoDto overload, so labels from the aggregator and from event data
    /// match.
    /// </summary>
    public static string ToPeriodString(this Aggregators.Common.Period period)
    {
      return string.Format("{0}{1}",
        period.IsOvertime ? Resources.OvertimePeriodAbbreviation : Resources.RegulaPeriodAbbreviation, period.Number);
    }

    /// <summary>
    /// In Local mode the local name is returned even when it is null. Only International mode looks
    /// at the international name and falls back when it is blank.
    /// </summary>
    public static string CompetitionName(this GeneralGameInfoDto dto, NamesFormat namesFormat)
    {
      if (dto == null)
      {
        return string.Empty;
      }

      switch (namesFormat)
      {
        case NamesFormat.Local:
          return dto.CompetitionName;
        case NamesFormat.International:
          return !string.IsNullOrWhiteSpace(dto.CompetitionNameInternational)
            ? dto.CompetitionNameInternational
            : dto.CompetitionName;
      }

      // Reached only for a NamesFormat value that is neither Local nor International, such as an
      // integer cast to the enum.
      throw new ArgumentOutOfRangeException("namesFormat", namesFormat, null);
    }

    public static string Venue(this GeneralGameInfoDto dto, NamesFormat namesFormat)
    {
      if (dto == null)
      {
        return string.Empty;
      }

      switch (namesFormat)
      {
        case NamesFormat.Local:
          return dto.Venue;
        case NamesFormat.International:
          return !string.IsNullOrWhiteSpace(dto.VenueNameInternational) ? dto.VenueNameInternational : dto.Venue;
      }

      throw new ArgumentOutOfRangeException("namesFormat", namesFormat, null);
    }

    public static string Name(this TeamGeneralInfoDto dto, NamesFormat namesFormat)
    {
      if (dto == null)
      {
        return string.Empty;
      }

      switch (namesFormat)
      {
        case NamesFormat.Local:
          return dto.Name;
        case NamesFormat.International:
          return !string.IsNullOrWhiteSpace(dto.NameInternational) ? dto.NameInternational : dto.Name;
      }

      throw new ArgumentOutOfRangeException("namesFormat", namesFormat, null);
    }

    /// <summary>
    /// A non-blank LongCode wins in both formats and returns before the switch, so in that case
    /// even an unknown NamesFormat does not throw. Only without a LongCode does the format choose
    /// between the short code and the international code.
    /// </summary>
    public static string HeaderCode(this TeamGeneralInfoDto dto, NamesFormat namesFormat)
    {
      if (dto == null)
      {
        return string.Empty;
      }

      if (!string.IsNullOrWhiteSpace(dto.LongCode))
      {
        return dto.LongCode;
      }

      switch (namesFormat)
      {
        case NamesFormat.Local:
          return dto.ShortCode;
        case NamesFormat.International:
          return !string.IsNullOrWhiteSpace(dto.CodeInternational) ? dto.CodeInternational : dto.ShortCode;
      }

      throw new ArgumentOutOfRangeException("namesFormat", namesFormat, null);
    }

    /// <summary>
    /// Joins first name and surname with one space. Only InternationalSurname decides the
    /// international branch, and the international first name is then taken as it is.
    /// </summary>
    public static string FullName(this PlayerInfoDto player, NamesFormat namesFormat)
    {
      if (player == null)
      {
        return string.Empty;
      }

      switch (namesFormat)
      {
        case NamesFormat.Local:
          return string.Format("{0} {1}", player.Name, player.Surname);
        case NamesFormat.International:
          return !string.IsNullOrWhiteSpace(player.InternationalSurname)
            ? string.Format("{0} {1}", player.InternationalName, player.InternationalSurname)
            : string.Format("{0} {1}", player.Name, player.Surname);
      }

      throw new ArgumentOutOfRangeException("namesFormat", namesFormat, null);
    }

    /// <summary>
    /// Same rule as the player overload, applied to officials.
    /// </summary>
    public static string FullName(this OfficialInfoDto official, NamesFormat namesFormat)
    {
      if (official == null)
      {
        return string.Empty;
      }

      switch (namesFormat)
      {
        case NamesFormat.Local:
          return string.Format("{0} {1}", official.Name, official.Surname);
        case NamesFormat.International:
          return !string.IsNullOrWhiteSpace(official.InternationalSurname)
            ? string.Format("{0} {1}", official.InternationalName, official.InternationalSurname)
            : string.Format("{0} {1}", official.Name, official.Surname);
      }

      throw new ArgumentOutOfRangeException("namesFormat", namesFormat, null);
    }

    /// <summary>
    /// Same rule as the player overload, applied to team members.
    /// </summary>
    public static string FullName(this TeamMemberInfoDto teamMember, NamesFormat namesFormat)
    {
      if (teamMember == null)
      {
        return string.Empty;
      }

      switch (namesFormat)
      {
        case NamesFormat.Local:
          return string.Format("{0} {1}", teamMember.Name, teamMember.Surname);
        case NamesFormat.International:
          return !string.IsNullOrWhiteSpace(teamMember.InternationalSurname)
            ? string.Format("{0} {1}", teamMember.InternationalName, teamMember.InternationalSurname)
            : string.Format("{0} {1}", teamMember.Name, teamMember.Surname);
      }

      throw new ArgumentOutOfRangeException("namesFormat", namesFormat, null);
    }

    /// <summary>
    /// Same rule again, for PlayerEntry rows from the score aggregator.
    /// </summary>
    public static string FullName(this PlayerEntry player, NamesFormat namesFormat)
    {
      if (player == null)
      {
        return string.Empty;
      }

      switch (namesFormat)
      {
        case NamesFormat.Local:
          return string.Format("{0} {1}", player.Name, player.Surname);
        case NamesFormat.International:
          return !string.IsNullOrWhiteSpace(player.InternationalSurname)
            ? string.Format("{0} {1}", player.InternationalName, player.InternationalSurname)
            : string.Format("{0} {1}", player.Name, player.Surname);
      }

      throw new ArgumentOutOfRangeException("namesFormat", namesFormat, null);
    }

    /// <summary>
    /// Gives surname then first initial, e.g. Name "Ana", Surname "Lee" gives "Lee A". A null or
    /// empty first name yields no initial, and the helper drops it, leaving "Lee".
    /// </summary>
    public static string ShortName(this PlayerInfoDto player, NamesFormat namesFormat)
    {
      if (player == null)
      {
        return string.Empty;
      }

      switch (namesFormat)
      {
        case NamesFormat.Local:
          return AddStringsSeparatedBySpace(player.Surname, player.Name.FirstLetter());
        case NamesFormat.International:
          return !string.IsNullOrWhiteSpace(player.InternationalSurname)
            ? AddStringsSeparatedBySpace(player.InternationalSurname, player.InternationalName.FirstLetter())
            : AddStringsSeparatedBySpace(player.Surname, player.Name.FirstLetter());
      }

      throw new ArgumentOutOfRangeException("namesFormat", namesFormat, null);
    }

    /// <summary>
    /// Skips null and empty parts and puts a single space only between kept parts, so the result
    /// has no leading or trailing space. It is "" when every part is empty. Whitespace-only parts
    /// are not skipped.
    /// </summary>
    private static string AddStringsSeparatedBySpace(params string[] strings)
    {
      StringBuilder result = new StringBuilder();

      foreach (string str in strings)
      {
        if (!string.IsNullOrEmpty(str))
        {
          if (result.Length != 0)
          {
            result.Append(' ');
          }

          result.Append(str);
        }
      }

      return result.ToString();
    }

    /// <summary>
    /// Returns null rather than "" for missing input so the caller's joining helper drops it; the
    /// extension form also copes with a null receiver.
    /// </summary>
    private static string FirstLetter(this string value)
    {
      if (string.IsNullOrEmpty(value))
      {
        return null;
      }

      return value.First().ToString();
    }

    /// <summary>
    /// Shares its three resource titles with the matching ReportType cases below, so both overloads
    /// print the same title for a box score.
    /// </summary>
    public static string Text(this BoxScoreType type)
    {
      switch (type)
      {
        case BoxScoreType.Altavel:
          return Resources.ReportTypeAltavelBoxScore;
        case BoxScoreType.Standard:
          return Resources.ReportTypeBoxScore;
        case BoxScoreType.Advanced:
          return Resources.ReportTypeAdvancedBoxScore;
      }
      throw new ArgumentOutOfRangeException("type", type, null);
    }

    /// <summary>
    /// A ReportType member not listed here throws, so each new report type needs a case.
    /// </summary>
    public static string Text(this ReportType type)
    {
      switch (type)
      {
        case ReportType.AltavelBoxScore:
          return Resources.ReportTypeAltavelBoxScore;
        case ReportType.StandardBoxScore:
          return Resources.ReportTypeBoxScore;
        case ReportType.AdvancedBoxScore:
          return Resources.ReportTypeAdvancedBoxScore;
        case ReportType.PlayByPlay:
          return Resources.ReportTypePlayByPlay;
        case ReportType.PlayByPlayScoring:
          return Resources.ReportTypePlayByPlayScoring;
        case ReportType.QuarterByQuarter:
          return Resources.ReportTypeQuarterByQuarterScoring;
        case ReportType.ScoreSheet:
          return Resources.Scoresheet;
        case ReportType.ShotChart:
          return Resources.ShotChart;
        case ReportType.ShotAreas:
          return Resources.ShotAreas;
        case ReportType.PlayerEvaluation:
          return Resources.ReportTypePlayerEvaluation;
        case ReportType.StartList:
          return Resources.ReportTypeStartList;
        case ReportType.LineUpAnalysis:
          return Resources.LineUpAnalysis;
        case ReportType.RotationsSummary:
          return Resources.RotationsSummary;
        case ReportType.PlayerPlusMinus:
          return Resources.ReportTypePlayerPlusMinus;
      }

      throw new ArgumentOutOfRangeException("type", type, null);
    }

    /// <summary>
    /// A shot needs flipping when team 1 is past midcourt (X &gt; 50) outside the back court, or
    /// short of it in the back court. Team 2 is the mirror case. X exactly 50 never inverts, and
    /// neither does a shot without a location.
    /// </summary>
    public static bool ShouldInvertCoordinates(this ShotInfo shot)
    {
      if (shot.Location == null)
      {
        return false;
      }

      if (shot.TeamId == TeamIdDto.Team1 && shot.Location.X > 50 && shot.Location.Area != CourtAreaDto.BackCourt)
      {
        return true;
      }

      if (shot.TeamId == TeamIdDto.Team1 && shot.Location.X < 50 && shot.Location.Area == CourtAreaDto.BackCourt)
      {
        return true;
      }

      if (shot.TeamId == TeamIdDto.Team2 && shot.Location.X < 50 && shot.Location.Area != CourtAreaDto.BackCourt)
      {
        return true;
      }

      if (shot.TeamId == TeamIdDto.Team2 && shot.Location.X > 50 && shot.Location.Area == CourtAreaDto.BackCourt)
      {
        return true;
      }

      return false;
    }

    /// <summary>
    /// bool.ToString gives "True" or "False", and lowering it gives the "true" or "false" literals
    /// a script expects.
    /// </summary>
    public static string ToJavascriptBoolean(this bool value)
    {
      return value.ToString().ToLower();
    }

    /// <summary>
    /// Maps a court location to the horizontal axis of a vertical court drawing. Only a point
    /// outside the back court with X above 50 is mirrored: Y 30 at X 70 gives 70. Back-court points
    /// keep Y, and null gives 0.
    /// </summary>
    public static int GetVerticalCourtX(this CourtLocationInfoDto locationInfo)
    {
      if (locationInfo == null)
      {
        return 0;
      }

      if ((locationInfo.Area != CourtAreaDto.BackCourt) && (locationInfo.X <= 50))
      {
        return locationInfo.Y;
      }

      if ((locationInfo.Area != CourtAreaDto.BackCourt) && (locationInfo.X > 50))
      {
        return 100 - locationInfo.Y;
      }

      return locationInfo.Y;
    }

    /// <summary>
    /// Measures depth as twice the X distance from the nearer end, so a point outside the back
    /// court at X 30 and one at X 70 both give 60. Back-court points are not folded, so X 70 there
    /// gives 140.
    /// </summary>
    public static int GetVerticalCourtY(this CourtLocationInfoDto locationInfo)
    {
      if (locationInfo == null)
      {
        return 0;
      }

      if ((locationInfo.Area != CourtAreaDto.BackCourt) && (locationInfo.X <= 50))
      {
        return locationInfo.X * 2;
      }

      if ((locationInfo.Area != CourtAreaDto.BackCourt) && (locationInfo.X > 50))
      {
        return (100 - locationInfo.X) * 2;
      }

      return locationInfo.X * 2;
    }

    /// <summary>
    /// Divides milliseconds as doubles, e.g. 20 minutes of a 40-minute match gives 0.5. A zero
    /// match length raises no exception: it yields infinity, or NaN when the time is also zero.
    /// </summary>
    public static double MatchTimeRatio(this TimeSpan timeSpan, TimeSpan matchLength)
    {
      return timeSpan.TotalMilliseconds / matchLength.TotalMilliseconds;
    }

    public static string AsPlayingTime(this TimeSpan playingTime)
    {
      // Only an exact zero shows the did-not-play text; 0.3 seconds still formats as "00:00".
      if (playingTime == TimeSpan.Zero)
      {
        return Resources.BoxScorePlayerDidNoPlay;
      }

      // Truncating TotalMinutes keeps minutes past the hour, so 75 minutes shows "75:00".
      // ToGameTimeString would drop the hour instead.
      int minutes = (int) playingTime.TotalMinutes;
      int seconds = playingTime.Seconds;
      // Rounds half a second up. 59.6 seconds becomes "01:00", because the carry is moved into
      // minutes.
      if (playingTime.Milliseconds >= 500)
      {
        seconds += 1;
        if (seconds == 60)
        {
          minutes += 1;
          seconds = 0;
        }
      }

      return string.Format("{0:D2}:{1:D2}", minutes, seconds);
    }
  }
}

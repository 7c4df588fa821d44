/*
 * Measures a play's position against field markers. Remaining distance is the yard distance from
 * the line of scrimmage to the first-down line for the play's team, computed through FieldRules,
 * with matching overloads for PlayDefinition and Play. IsInRedZone compares the line of scrimmage
 * with the opponent's 20 yard line.
 */
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.Extension;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.LeagueRulesets.Rules;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.Penalties;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Plays;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Extensions
{
  public static class PlayExtensions
  {
    public static int GetRemainingDistanceOrDefault(this PlayDefinition playDefinition, FieldRules fieldRules)
    {
      // Both a null definition and a null distance become 0, so callers cannot tell a missing play
      // from zero yards to go.
      return playDefinition.GetRemainingDistance(fieldRules).GetValueOrDefault();
    }

    public static int GetRemainingDistanceOrDefault(this Play play, FieldRules fieldRules)
    {
      return play.GetRemainingDistance(fieldRules).GetValueOrDefault();
    }

    public static int? GetRemainingDistance(this PlayDefinition playDefinition, FieldRules fieldRules)
    {
      if (playDefinition == null)
      {
        return null;
      }

      return playDefinition
        .FirstDownLine
        .GetYardDistance(playDefinition.LineOfScrimmage, playDefinition.TeamId, fieldRules);
    }

    public static int? GetRemainingDistance(this Play play, FieldRules fieldRules)
    {
      if (play == null)
      {
        return null;
      }

      return play
        .FirstDownLine
        .GetYardDistance(play.LineOfScrimmage, play.TeamId, fieldRules);
    }

    public static bool IsInRedZone(this PlayStatistics playStatistics, FieldRules fieldRules)
    {
      var lineOfScrimmage = playStatistics.LineOfScrimmage;
      var playType = playStatistics.PlayType;
      // Kickoffs never count as red-zone plays, and a missing line of scrimmage cannot be
      // compared.
      if (playType == PlayType.Kickoff || lineOfScrimmage == null)
      {
        return false;
      }

      // The boundary is placed on the opposite team's side and compared from the play team's
      // direction. Equality counts, so a line of scrimmage exactly on that 20 is in the red zone.
      return lineOfScrimmage.IsGreaterOrEqual(
        new YardLine(playStatistics.TeamId.GetOppositeTeam(), redZoneYardLine),
        playStatistics.TeamId,
        fieldRules);
    }

    /// <summary>
    /// Yard line number on the opponent's side that marks the red-zone boundary.
    /// </summary>
    const int redZoneYardLine = 20;
  }
}

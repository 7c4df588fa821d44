/*
 * Declares text helpers for play-by-play messages: player or team names by fixture and name
 * format, yard lines, yard counts, formations and gain or loss wording.
 */
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs.Actions;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Services;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.PlayByPlay.PlayByPlayMessageUtilities;

public interface IPlayByPlayMessageUtilities
{
    /// <summary>
    /// playerId is nullable, so a call may carry no player.
    /// </summary>
    string GetPlayerText(string fixtureId, long? playerId, PlayerNameFormat format);
    string GetTeamOrPlayerText(string fixtureId, PlayerOrTeam playerOrTeam, TeamId teamId, PlayerNameFormat format);
    /// <summary>
    /// separator is optional and defaults to an empty string.
    /// </summary>
    string FormatYardLine(YardLine yardLine, PlayTranslationContext context, string separator = "");
    string GetYardsText(int yards);
    string GetFormationMessage(bool? isHuddle, SnapFormation? formation);
    string GetGainLossText(int yardsRushed);
}

/*
 * Picks the overtime rule set that matches a game type, falling back to the default rules when no
 * type is given, and fails loudly when the needed set is absent.
 */
using System;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.LeagueRulesets.Rules;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Shared.Extension
{
    public static class OvertimeRulesExtensions
    {
        public static GameTypeOvertimeRules GetGameTypeOvertimeRules(this OvertimeRules overtimeRules, GameType? gameType)
        {
            // Built before the switch so the three season branches share one message.
            var exceptionMessage = $"No overtime rules found for {gameType} game.";
            return gameType switch
            {
                GameType.Preseason => overtimeRules.PreseasonRules ?? throw new ArgumentException(exceptionMessage),
                GameType.RegularSeason => overtimeRules.RegularSeasonRules ?? throw new ArgumentException(exceptionMessage),
                GameType.Postseason => overtimeRules.PostseasonRules ?? throw new ArgumentException(exceptionMessage),
                null => overtimeRules.DefaultRules ?? throw new ArgumentException("No default overtime rules found."),
                _ => throw new ArgumentOutOfRangeException(nameof(gameType), gameType, null),
            };
        }
    }
}

/*
 * Supplies the text pieces the translators build their sentences from: player and team names
 * looked up through the game setup service, yard lines, yard counts, formation prefixes and gain
 * or loss words. Player lookups that find nothing return empty text. Callers can then leave a
 * clause out by testing for an empty string.
 */
using System;
using System.Linq;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Properties;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Services;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.PlayByPlay.PlayByPlayMessageUtilities
{
    using Resources = QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Properties.Resources;

    public class PlayByPlayMessageUtilities : IPlayByPlayMessageUtilities
    {
        private readonly IGameSetupService _gameSetupService;

        public PlayByPlayMessageUtilities(IGameSetupService gameSetupService)
        {
            _gameSetupService = gameSetupService;
        }

        public string GetPlayerText(string fixtureId, long? playerId, PlayerNameFormat format)
        {
            if (playerId == null)
            {
                return string.Empty;
            }

            if (!_gameSetupService.TryGetPlayer(fixtureId, playerId.Value, out var player))
            {
                return string.Empty;
            }

            if (format == PlayerNameFormat.JerseyNumberAndName)
            {
                // The jersey number format gives the number, first initial and last name, e.g. #12 T.Smith;
                // a null first name leaves just a dot before the last name.
                return $"#{player.UniformNumber} {player.FirstName?.FirstOrDefault()}.{player.LastName}";
            }
            else
            {
                // Any other format gives last name, comma, first name with no space.
                return $"{player.LastName},{player.FirstName}";
            }
        }

        public string GetTeamOrPlayerText(string fixtureId, PlayerOrTeam playerOrTeam, TeamId teamId, PlayerNameFormat format)
        {
            if (playerOrTeam == null)
            {
                return string.Empty;
            }

            // A team flag gives the team's name from the game setup. Otherwise the player named by
            // PlayerId is used, so teamId matters only in the team case.
            return playerOrTeam.Team ? _gameSetupService.GetTeamDetails(fixtureId, teamId).Name : GetPlayerText(fixtureId, playerOrTeam.PlayerId, format);
        }

        public string FormatYardLine(YardLine yardLine, PlayTranslationContext context, string separator = "")
        {
            // The context's team code comes first, then the optional separator, then the yards
            // padded to two digits; for example, 5 yards gives 05 after the code. A null yard line
            // gives empty text.
            return yardLine != null ? $"{context.GetTeamShortCodeForReport(yardLine.TeamId)}{separator}{yardLine.Yards:00}" : string.Empty;
        }

        public string GetYardsText(int yards)
        {
            // The sign is dropped: -1 gives 1 with the singular word, and -7 gives 7 with the
            // plural. Direction is left to the caller.
            return $"{Math.Abs(yards)} {(Math.Abs(yards) == 1 ? Resources.Yard : Resources.Yards)}";
        }

        public string GetFormationMessage(bool? isHuddle, SnapFormation? formation)
        {
            // Anything but an explicit true, including null, counts as no huddle.
            string noHuddle = isHuddle == true ? string.Empty : Resources.NoHuddle;
            string shotgun = formation == SnapFormation.Shotgun ? Resources.Shotgun : string.Empty;

            // When both markers are present they are joined by a hyphen. The trailing space lets
            // the result sit straight before the next word, and an empty result adds no stray
            // space.
            string comma = string.Join("-", new[] { noHuddle, shotgun }.Where(x => !string.IsNullOrEmpty(x)));

            return string.IsNullOrEmpty(comma) ? string.Empty : $"{comma} ";
        }

        public string GetGainLossText(int yardsRushed)
        {
            // The leading space lets this follow a number directly; zero yards adds nothing.
            return yardsRushed > 0 ? $" {Resources.Gain}" : yardsRushed < 0 ? $" {Resources.Loss}" : string.Empty;
        }
    }
}

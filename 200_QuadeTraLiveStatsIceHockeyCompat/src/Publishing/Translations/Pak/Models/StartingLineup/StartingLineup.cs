/*
 * Exposes the home and away starting lineups as jersey-number lists, along with the matching
 * position labels. Each list holds the skaters, shaped by GetSubListFilledIfShorter to 5, followed
 * by one goalie entry. That order lines up with the LW, C, RW, D, D, G labels. The properties are
 * recomputed from the stored value on every read.
 */
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.IceHockey.Compatibility.Aggregators.StartingLineup;
using QuadeTra.LiveStats.IceHockey.Compatibility.Extensions;
using QuadeTra.LiveStats.IceHockey.Domain.Shared;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;

namespace QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Pak.Models.StartingLineup
{
    public class StartingLineup
    {
        private readonly StartingLineupValue startingLineupValue;

        public StartingLineup(StartingLineupValue startingLineupValue)
        {
            this.startingLineupValue = startingLineupValue;
        }

        public string HomeTeamHeader => "HSTARTER";

        public string AwayTeamHeader => "VSTARTER";

        /// <summary>
        /// Recomputed on each access, so every read builds a new array from startingLineupValue.
        /// </summary>
        public IReadOnlyList<string> HomeTeamLineup => GetTeamLineup(startingLineupValue.HomeTeam.Lineup);

        public IReadOnlyList<string> AwayTeamLineup => GetTeamLineup(startingLineupValue.AwayTeam.Lineup);

        public IReadOnlyList<string> PositionStrings => GetPositionStrings();

        private string[] GetTeamLineup(IReadOnlyList<Player> lineup)
        {
            // Skaters come first, in lineup order. The first player marked Goalie goes last and
            // any other goalie is dropped. With no goalie at all, FirstOrDefault gives null and
            // the last entry becomes the missing-player value.
            return lineup.Where(x => x.Position != PlayerPosition.Goalie)
                .Select(GetPlayerJerseyNumber)
                .GetSubListFilledIfShorter(5,
                    () => GetPlayerJerseyNumber(null))
                .Append(GetPlayerJerseyNumber(
                    lineup.FirstOrDefault(x => x.Position == PlayerPosition.Goalie)))
                .ToArray();
        }

        /// <summary>
        /// Each label goes through width 5, and the order matches the slots built by GetTeamLineup.
        /// </summary>
        private static string[] GetPositionStrings()
        {
            return new[]
            {
                "LW".GetSubstringFilledIfShorterOrNull(5),
                "C".GetSubstringFilledIfShorterOrNull(5),
                "RW".GetSubstringFilledIfShorterOrNull(5),
                "D".GetSubstringFilledIfShorterOrNull(5),
                "D".GetSubstringFilledIfShorterOrNull(5),
                "G".GetSubstringFilledIfShorterOrNull(5)
            };
        }

        /// <summary>
        /// A null player and a null jersey number both give the width-3 empty string. A present
        /// number is padded to width 2 with an explicit space before the zero-byte character is
        /// appended.
        /// </summary>
        private static string GetPlayerJerseyNumber(Player? player)
        {
            var jerseyNumber = player?.JerseyNumber;

            return jerseyNumber is null
                ? string.Empty.GetSubstringFilledIfShorterOrNull(3)
                : jerseyNumber
                    .GetSubstringFilledIfShorterOrNull(2, ' ')
                    .AppendZeroByteCharacter();
        }
    }
}

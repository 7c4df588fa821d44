/*
 * Builds a named Formation from a configuration. The name joins the non-empty line counts with
 * hyphens. The locations place the goalkeeper first, then each non-empty line on a 0–100 grid,
 * with lines spread from y=30 to y=90 and players spread across x.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Football.Hubs.Games.Models;

namespace QuadeTra.LiveStats.Football.Hubs.Games.Formations
{
    public class FormationFactory
    {
        public Formation Create(FormationConfiguration configuration)
        {
            return new Formation(CreateFormationName(configuration.LinesWithPlayers),
                CreateFormationLocations(configuration.GetLinesWithPlayerPositions().Where(p => p.Length != 0).ToArray()));
        }

        private static FormationLocation[] CreateFormationLocations(
            IReadOnlyList<PlayingPosition[]> linesWithPositions)
        {
            const int yStart = 30;
            const int yEnd = 90;
            // With three lines the step is 30, giving y = 30, 60, 90; a single line sits at y=30
            // because the divisor is clamped to 1.
            var yStep = (yEnd - yStart) / Math.Max(linesWithPositions.Count - 1, 1d);

            var rest = linesWithPositions
                .Select((lineSize, i) => CreateFormationLocationsForLine(yStart + i * yStep,
                    linesWithPositions[i].Length, linesWithPositions[i]))
                .SelectMany(p => p);

            return GetGoalKeeperLocation().Concat(rest).ToArray();
        }

        private static IEnumerable<FormationLocation> CreateFormationLocationsForLine(double yLine,
            int lineSize, IReadOnlyList<PlayingPosition> positions)
        {
            // A line containing a winger or wing back spans x=20 to 80. Other lines use equal
            // integer margins: four players give xStart 100/5 = 20, step 20, so x = 20, 40, 60,
            // 80; one player gives x = 50.
            var xStart = positions.Any(IsWingerPosition) ? 20 : 100 / (lineSize + 1);
            var xEnd = 100 - xStart;
            var xStep = (xEnd - xStart) / Math.Max(lineSize - 1, 1d);

            for (var i = 0; i < lineSize; i++)
            {
                // Both casts truncate; two players get 33 and 67 from 33.33 and 66.67.
                var location = new Location {Y = (int) yLine, X = (int) (xStart + (i * xStep))};
                yield return new FormationLocation(location, positions[i]);
            }
        }

        private static IEnumerable<FormationLocation> GetGoalKeeperLocation()
        {
            yield return new FormationLocation(new Location
            {
                X = 50, Y = 10
            }, PlayingPosition.GoalKeeper);
        }

        private static string CreateFormationName(params int[] lines)
        {
            // For example, [4,2,3,1] becomes "4-2-3-1". Aggregate has no seed, but validation
            // guarantees at least one non-zero line.
            return lines.Select(l => l.ToString()).Aggregate((l1, l2) => l1 + "-" + l2);
        }

        private static bool IsWingerPosition(PlayingPosition playingPosition)
        {
            return playingPosition.In(PlayingPosition.LeftWinger, PlayingPosition.RightWinger,
                PlayingPosition.LeftWingBack, PlayingPosition.RightWingBack);
        }
    }
}

/*
 * Describes an outfield formation as player counts in five lines, from defence to attack. The
 * counts are validated on construction to total exactly 10 with none negative, and each count is
 * turned into the playing positions for its line. LinesWithPlayers drops empty lines, while
 * GetLinesWithPlayerPositions keeps all five and returns empty arrays for zero counts, so callers
 * must filter those themselves. Both follow the same defence-to-attack order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Football.Hubs.Games.Models;
using QuadeTra.LiveStats.Football.Hubs.Properties;

#pragma warning disable CA1819 // Properties should not return arrays

namespace QuadeTra.LiveStats.Football.Hubs.Games.Formations
{
    public class FormationConfiguration
    {
        public FormationConfiguration(int defenders, int defMidfielders, int midfielders, int attMidfielders,
            int attackers)
        {
            Defenders = defenders;
            DefMidfielders = defMidfielders;
            Midfielders = midfielders;
            AttMidfielders = attMidfielders;
            Attackers = attackers;

            // Validate runs after every property is assigned because it reads them through
            // AllLines.
            Validate();
        }

        public int Defenders { get; }
        public int DefMidfielders { get; }
        public int Midfielders { get; }
        public int AttMidfielders { get; }
        public int Attackers { get; }

        public PlayingPosition[][] GetLinesWithPlayerPositions() =>
            new[]
            {
                GetPlayingPositionsForDefenders(Defenders),
                GetPlayingPositionsForDefMidfielders(DefMidfielders),
                GetPlayingPositionsForMidfielders(Midfielders),
                GetPlayingPositionsForAttMidfielders(AttMidfielders),
                GetPlayingPositionsForAttackers(Attackers)
            };

        /// <summary>
        /// Only the non-zero counts, in order; for example (4,0,4,0,2) gives [4,4,2].
        /// </summary>
        public int[] LinesWithPlayers => GetAllLines().Where(x => x > 0).ToArray();

        /// <summary>
        /// Always five values in fixed order, zeros included.
        /// </summary>
        public int[] AllLines => GetAllLines().ToArray();

        private IEnumerable<int> GetAllLines()
        {
            yield return Defenders;
            yield return DefMidfielders;
            yield return Midfielders;
            yield return AttMidfielders;
            yield return Attackers;
        }

        private void Validate()
        {
            var formationLines = AllLines;
            var formationSum = formationLines.Sum();

            // The sum is checked first, so (6,-1,3,0,2), which sums to 10, passes here and is
            // rejected by the loop below, while (4,0,4,0,1) throws ArgumentException here.
            if (formationSum != 10)
            {
                throw new ArgumentException(string.Format(
                    Resources.Count_of_locations_must_be_equal_to_10_but_was__0_, formationSum));
            }

            foreach (var line in formationLines)
            {
                if (line < 0)
                {
                    // nameof(line) passes the literal parameter name "line", not the offending
                    // value.
                    throw new ArgumentOutOfRangeException(nameof(line),
                        Resources.FormationConfiguration_Validate_Players_count_in_formation_line_must_be_not_negative);
                }
            }
        }

        /// <summary>
        /// Zero to three defenders are all center backs, four add full backs, five put wing backs
        /// around three center backs, and six or more are generic defenders. Arrays run right to
        /// left; for example, 4 gives RightBack, CenterBack, CenterBack, LeftBack.
        /// </summary>
        private static PlayingPosition[] GetPlayingPositionsForDefenders(int defendersCount)
        {
            switch (defendersCount)
            {
                case <= 3:
                    // A count of zero gives an empty array; negative counts never reach here
                    // because validation has already thrown.
                    return Enumerable.Repeat(PlayingPosition.CenterBack, defendersCount).ToArray();
                case <= 4:
                    return new[]
                    {
                        PlayingPosition.RightBack, PlayingPosition.CenterBack, PlayingPosition.CenterBack,
                        PlayingPosition.LeftBack
                    };
                case <= 5:
                    return new[]
                    {
                        PlayingPosition.RightWingBack, PlayingPosition.CenterBack, PlayingPosition.CenterBack,
                        PlayingPosition.CenterBack, PlayingPosition.LeftWingBack
                    };
                default:
                    return Enumerable.Repeat(PlayingPosition.Defender, defendersCount).ToArray();
            }
        }

        private static PlayingPosition[] GetPlayingPositionsForDefMidfielders(int midfieldersCount)
        {
            return Enumerable.Repeat(PlayingPosition.CenterDefensiveMidfield, midfieldersCount).ToArray();
        }

        private static PlayingPosition[] GetPlayingPositionsForMidfielders(int defendersCount)
        {
            // Same banding as defenders, with wide midfielders at four and five; for example, 5
            // gives RightMidfield, three CenterMidfield, LeftMidfield.
            switch (defendersCount)
            {
                case <= 3:
                    return Enumerable.Repeat(PlayingPosition.CenterMidfield, defendersCount).ToArray();
                case <= 4:
                    return new[]
                    {
                        PlayingPosition.RightMidfield, PlayingPosition.CenterMidfield, PlayingPosition.CenterMidfield,
                        PlayingPosition.LeftMidfield
                    };
                case <= 5:
                    return new[]
                    {
                        PlayingPosition.RightMidfield, PlayingPosition.CenterMidfield, PlayingPosition.CenterMidfield,
                        PlayingPosition.CenterMidfield, PlayingPosition.LeftMidfield
                    };
                default:
                    return Enumerable.Repeat(PlayingPosition.Midfielder, defendersCount).ToArray();
            }
        }

        private static PlayingPosition[] GetPlayingPositionsForAttMidfielders(int midfieldersCount)
        {
            return Enumerable.Repeat(PlayingPosition.CenterAttackingMidfield, midfieldersCount).ToArray();
        }

        private static PlayingPosition[] GetPlayingPositionsForAttackers(int attackersCount)
        {
            // One or two players are strikers, three add wingers, four put forwards on the flanks,
            // five put wingers around three strikers, and six or more are generic forwards.
            switch (attackersCount)
            {
                case <= 2:
                    return Enumerable.Repeat(PlayingPosition.Striker, attackersCount).ToArray();
                case <= 3:
                    return new[] {PlayingPosition.RightWinger, PlayingPosition.Striker, PlayingPosition.LeftWinger};
                case <= 4:
                    return new[]
                    {
                        PlayingPosition.RightForward, PlayingPosition.Striker, PlayingPosition.Striker,
                        PlayingPosition.LeftForward
                    };
                case <= 5:
                    return new[]
                    {
                        PlayingPosition.RightWinger, PlayingPosition.Striker, PlayingPosition.Striker,
                        PlayingPosition.Striker, PlayingPosition.LeftWinger
                    };
                default:
                    return Enumerable.Repeat(PlayingPosition.Forward, attackersCount).ToArray();
            }
        }
    }
}

/*
 * Turns a team roster into a grid of jersey numbers with six rows, one per on-ice position, and
 * four columns, one per line. Players that have a lineup value are grouped by it. Each group goes
 * to a three-pass matcher that fills the six positions using the preference tables in
 * PositionMaps: exact position matches first, then close ones, then any remaining player. The grid
 * is built once, when the object is constructed, and is shown under a home or visitor header.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Extensions;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.BoxScore.Models;

namespace QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Pak.Models.PlayerLines;

public class TeamLines(TeamAdvantage advantage, List<Player> teamRoster)
{
    private readonly TeamAdvantage teamAdvantage = advantage;

    /// <summary>
    /// Both headers are eight characters wide, the name padded with two trailing spaces. Any
    /// advantage other than Home gets the visitor header.
    /// </summary>
    public string Header => teamAdvantage == TeamAdvantage.Home ? "HLINES  " : "VLINES  ";

    /// <summary>
    /// Computed once from the constructor's roster, so later changes to that list do not show here.
    /// </summary>
    public List<LineupPosition> LineupPositions { get; } = SplitRosterToLines(teamRoster);

    private static List<LineupPosition> SplitRosterToLines(List<Player> teamRoster)
    {
        // The row order (left wing, center, right wing, right defense, left defense, goalie) is
        // the order of the returned list. Each row has four slots, one per line, and a slot with
        // no player stays null.
        var lineRowsDictionary = new List<KeyValuePair<PlayerPosition, string[]>>
        {
            new(PlayerPosition.LeftWing, new string[4]),
            new(PlayerPosition.Center, new string[4]),
            new(PlayerPosition.RightWing, new string[4]),
            new(PlayerPosition.RightDefense, new string[4]),
            new(PlayerPosition.LeftDefense, new string[4]),
            new(PlayerPosition.Goalie, new string[4])
        };

        // Players without a lineup are skipped. Each lineup value must convert through ToInt to
        // 1–4, because it is used as an index into the four-slot rows.
        foreach (var teamLine in teamRoster
                                   .Where(x => x.Lineup != null)
                                   .GroupBy(x => x.Lineup!.Value))
        {
            foreach (var linePosition in FillPlayerLines(teamLine.ToList()))
            {
                // The lookup always finds a row, because FillPlayerLines only returns keys from
                // the same six positions. A position left without a player writes a null jersey
                // number.
                lineRowsDictionary
                   .FirstOrDefault(x => x.Key.Equals(linePosition.Key))
                   .Value[teamLine.Key.ToInt() - 1] = linePosition.Value?.JerseyNumber;
            }
        }

        return lineRowsDictionary.Select(x => new LineupPosition(x.Value)).ToList();
    }

    /// <summary>
    /// Assigns one player of a single line to each of the six positions. Example line: LeftWing
    /// #10, Forward #12, Center #20, Defenseman #4 and #5, Goalie #30. The direct pass fills left
    /// wing (#10), center (#20) and goalie (#30). The partial pass then gives right wing to #12,
    /// since Forward comes first in its partial tier, right defense to #4 and left defense to #5.
    /// </summary>
    private static Dictionary<PlayerPosition, Player> FillPlayerLines(List<Player> linePlayers)
    {
        var remainingPositions = new List<PlayerPosition>
        {
            PlayerPosition.LeftWing,
            PlayerPosition.Center,
            PlayerPosition.RightWing,
            PlayerPosition.RightDefense,
            PlayerPosition.LeftDefense,
            PlayerPosition.Goalie
        };

        var mappedPlayerPositions = new Dictionary<PlayerPosition, Player>();

        // The loop runs over a copy so that positions can be removed from remainingPositions
        // inside it without breaking the enumeration.
        foreach (var positionMap in remainingPositions.ToArray())
        {
            // Candidates are recomputed at every step, so a player taken by an earlier position is
            // not offered again.
            var directPositionMapping = GetMappedPlayerForPositionMap(
                PositionMaps[positionMap].DirectMap,
                linePlayers.Except(mappedPlayerPositions.Select(x => x.Value)).ToArray());

            if (directPositionMapping != null)
            {
                mappedPlayerPositions.Add(positionMap, directPositionMapping);
                remainingPositions.Remove(positionMap);
            }
        }

        // Partial matches run only after all direct matches. This way a player with an exact
        // position is not used as a substitute before their own slot has been filled.
        foreach (var positionMap in remainingPositions.ToArray())
        {
            var partialPositionMapping = GetMappedPlayerForPositionMap(
                PositionMaps[positionMap].PartialMap,
                linePlayers.Except(mappedPlayerPositions.Select(x => x.Value)).ToArray());

            if (partialPositionMapping != null)
            {
                mappedPlayerPositions.Add(positionMap, partialPositionMapping);
                remainingPositions.Remove(positionMap);
            }
        }

        // Every position still open is added here, even when no player is left. In that case the
        // stored value is null, and SplitRosterToLines writes a null jersey number for it.
        foreach (var positionMap in remainingPositions)
        {
            var alternativePositionMapping = GetMappedPlayerForPositionMap(
                                                 PositionMaps[positionMap].AlternativeMap,
                                                 linePlayers.Except(mappedPlayerPositions.Select(x => x.Value)).ToArray())
                                          !;

            mappedPlayerPositions.Add(positionMap, alternativePositionMapping);
        }

        return mappedPlayerPositions;
    }

    private static Player? GetMappedPlayerForPositionMap(
        PlayerPosition[] positionMap,
        Player[] unusedPlayersInLine)
    {
        // Picks the unused player whose position appears earliest in the preference array. Ties
        // keep roster order because OrderBy is stable, and the result is null when nobody matches.
        return unusedPlayersInLine
              .Where(x => positionMap.Contains(x.Position))
              .OrderBy(x => Array.IndexOf(positionMap, x.Position))
              .FirstOrDefault();
    }

    /// <summary>
    /// Each target position has three preference tiers, and each array lists the most preferred
    /// position first. Center and Goalie have empty partial tiers, so they are filled only by an
    /// exact match or, failing that, from the alternative tier in the last pass.
    /// </summary>
    private static readonly Dictionary<PlayerPosition, PositionMap> PositionMaps = new()
    {
        {
            PlayerPosition.LeftWing, new PositionMap
            {
                DirectMap = [PlayerPosition.LeftWing],
                PartialMap = [PlayerPosition.Forward, PlayerPosition.RightWing, PlayerPosition.Winger],
                AlternativeMap =
                    [
                        PlayerPosition.Center, PlayerPosition.DefenseAny, PlayerPosition.RightDefense,
                        PlayerPosition.LeftDefense, PlayerPosition.Defenseman, PlayerPosition.Goalie
                    ]
            }
        },
        {
            PlayerPosition.RightWing, new PositionMap
            {
                DirectMap = [PlayerPosition.RightWing],
                PartialMap = [PlayerPosition.Forward, PlayerPosition.LeftWing, PlayerPosition.Winger],
                AlternativeMap =
                    [
                        PlayerPosition.Center, PlayerPosition.DefenseAny, PlayerPosition.RightDefense,
                        PlayerPosition.LeftDefense, PlayerPosition.Defenseman, PlayerPosition.Goalie
                    ]
            }
        },
        {
            PlayerPosition.Center, new PositionMap
            {
                DirectMap = [PlayerPosition.Center],
                PartialMap = [],
                AlternativeMap =
                    [
                        PlayerPosition.LeftWing, PlayerPosition.RightWing, PlayerPosition.Forward,
                        PlayerPosition.Winger, PlayerPosition.DefenseAny, PlayerPosition.RightDefense,
                        PlayerPosition.LeftDefense, PlayerPosition.Defenseman, PlayerPosition.Goalie
                    ]
            }
        },
        {
            PlayerPosition.RightDefense, new PositionMap
            {
                DirectMap = [PlayerPosition.RightDefense],
                PartialMap = [PlayerPosition.DefenseAny, PlayerPosition.LeftDefense, PlayerPosition.Defenseman],
                AlternativeMap =
                    [
                        PlayerPosition.LeftWing, PlayerPosition.RightWing, PlayerPosition.Forward,
                        PlayerPosition.Winger, PlayerPosition.Center, PlayerPosition.Goalie
                    ]
            }
        },
        {
            PlayerPosition.LeftDefense, new PositionMap
            {
                DirectMap = [PlayerPosition.LeftDefense],
                PartialMap = [PlayerPosition.DefenseAny, PlayerPosition.RightDefense, PlayerPosition.Defenseman],
                AlternativeMap =
                    [
                        PlayerPosition.LeftWing, PlayerPosition.RightWing, PlayerPosition.Forward,
                        PlayerPosition.Winger, PlayerPosition.Center, PlayerPosition.Goalie
                    ]
            }
        },
        {
            PlayerPosition.Goalie, new PositionMap
            {
                DirectMap = [PlayerPosition.Goalie],
                PartialMap = [],
                AlternativeMap =
                    [
                        PlayerPosition.DefenseAny, PlayerPosition.RightDefense, PlayerPosition.LeftDefense,
                        PlayerPosition.Defenseman, PlayerPosition.Center, PlayerPosition.LeftWing,
                        PlayerPosition.RightWing, PlayerPosition.Forward, PlayerPosition.Winger
                    ]
            }
        }
    };

    /// <summary>
    /// Groups the three tiers that FillPlayerLines reads in turn, one tier per pass.
    /// </summary>
    private class PositionMap
    {
        public PlayerPosition[] DirectMap { get; set; }
        public PlayerPosition[] PartialMap { get; set; }
        public PlayerPosition[] AlternativeMap { get; set; }
    }
}

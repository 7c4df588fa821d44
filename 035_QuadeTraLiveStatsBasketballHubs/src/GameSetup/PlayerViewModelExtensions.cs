using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Basketball.Hubs.GameSetup.TeamInfo;

namespace QuadeTra.LiveStats.Basketball.Hubs.GameSetup;

internal static class PlayerViewModelExtensions
{
    /// <summary>
    /// Orders setup players by shirt number (numbers in numeric order, as ShirtNumber compares them),
    /// then by surname.
    /// </summary>
    public static IOrderedEnumerable<PlayerViewModel> OrderByShirtNumberAndSurname(this IEnumerable<PlayerViewModel> players)
    {
        return players.OrderBy(p => p.SortableShirtNumber).ThenBy(p => p.Surname, StringComparer.CurrentCulture);
    }
}

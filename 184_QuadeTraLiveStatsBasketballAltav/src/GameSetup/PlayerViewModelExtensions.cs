using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.GameSetup.TeamInfo;

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.GameSetup
{
    public static class PlayerViewModelExtensions
    {
        /// <summary>Orders a roster by shirt number, then by surname in the current culture.</summary>
        public static IOrderedEnumerable<PlayerViewModel> OrderByShirtNumberAndSurname(this IEnumerable<PlayerViewModel> players)
        {
            return players.OrderBy(p => p.SortableShirtNumber).ThenBy(p => p.Surname, StringComparer.CurrentCulture);
        }
    }
}

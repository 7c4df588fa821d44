/*
 * Formats one goalie's scoreboard line as fixed-width strings. The parameterless constructor
 * instead builds a blank line of the same widths (name 20, jersey 2, goals allowed 2, saves 2,
 * time on ice 5) for an empty slot.
 */
using QuadeTra.LiveStats.IceHockey.Compatibility.Extensions;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.BoxScore.Models;

namespace QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Scoreboard.Models
{
    public class GoalieStats
    {
        public string Name { get; }
        public string JerseyNumber { get; }
        public string GoalsAllowed { get; }
        public string Saves { get; }
        public string TimeOnIce { get; }

        public GoalieStats()
        {
            Name = string.Empty.GetSubstringFilledIfShorterOrNull(20, ' ', PadDirection.Right);
            JerseyNumber = string.Empty.GetSubstringFilledIfShorterOrNull(2, ' ', PadDirection.Right);
            GoalsAllowed = string.Empty.GetSubstringFilledIfShorterOrNull(2, ' ', PadDirection.Right);
            Saves = string.Empty.GetSubstringFilledIfShorterOrNull(2, ' ', PadDirection.Right);
            TimeOnIce = string.Empty.GetSubstringFilledIfShorterOrNull(5, ' ', PadDirection.Right);
        }

        public GoalieStats(Goalie goalie)
        {
            // Name is "Last,First"; the comma is kept here even when a name part is empty.
            Name = (goalie.Player.LastName + "," + goalie.Player.FirstName).GetSubstringFilledIfShorterOrNull(20, ' ', PadDirection.Right);
            // Jersey numbers are space-filled on the left, so they align to the right within two
            // characters.
            JerseyNumber = goalie.Player.JerseyNumber.GetSubstringFilledIfShorterOrNull(2, ' ', PadDirection.Left);
            GoalsAllowed = goalie.GoalsAllowed.ToString("D2");
            Saves = goalie.Saves.ToString("D2");
            // TotalMinutes is truncated to whole minutes and Seconds is the seconds component: 1 h
            // 5 min 30 s gives 65.5, then 65, and the result is "65:30". At 100 minutes or more,
            // the minutes need three digits.
            TimeOnIce = $"{(int)goalie.TimeOnIce.TotalMinutes:D2}:{goalie.TimeOnIce.Seconds:D2}";
        }
    }
}

/*
 * Builds the short play-by-play label for a player: shirt number, surname, then first initial.
 * International names are used only when the flag is set and both international parts are
 * non-empty.
 */
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common.Team;

namespace QuadeTra.LiveStats.Basketball.PlayByPlay;

public static class Extensions
{
    public static string GetPlayByPlayName(this PlayerModel model, bool displayInternationalName)
    {
        var hasInternationalNames = displayInternationalName && !string.IsNullOrEmpty(model.InternationalName) && !string.IsNullOrEmpty(model.InternationalSurname);
        var name = hasInternationalNames ? model.InternationalName:  model.Name;
        var surname = hasInternationalNames ? model.InternationalSurname: model.Surname;

        // A shirt 7 player surnamed Doe named Ann gives "7 Doe A". A blank name leaves a trailing
        // space.
        return $"{model.ShirtNumber} {surname} {(string.IsNullOrWhiteSpace(name) ? "" : name[0].ToString())}";
    }
}

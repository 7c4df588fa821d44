using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Utils;

namespace QuadeTra.LiveStats.Basketball.Hubs.GameSetup.Comparison;

/// <summary>
/// Compares two game setups (the local one and one from another source) section by section, with
/// the [Comparable] properties of each view model. People in a list are paired by their id (the
/// QuadeTra id, else the stats engine id, else the LiveStats id); a person found on one side only is
/// not reported. Only parts with differences are returned.
/// </summary>
public static class GameSetupViewModelComparer
{
    public static ComparisonResultModel[] Compare(GameSetupViewModel current, GameSetupViewModel compared)
    {
        var results = new List<ComparisonResultModel>();

        AddSection(results, "generalInfo", current.GeneralInfo, compared.GeneralInfo);
        AddSection(results, "rules", current.Rules, compared.Rules);
        AddSection(results, "team1Info", current.Team1Info, compared.Team1Info);
        AddSection(results, "team2Info", current.Team2Info, compared.Team2Info);
        AddPeople(results, "team1Players", current.Team1Players, compared.Team1Players);
        AddPeople(results, "team2Players", current.Team2Players, compared.Team2Players);
        AddPeople(results, "team1Members", current.Team1Members, compared.Team1Members);
        AddPeople(results, "team2Members", current.Team2Members, compared.Team2Members);
        AddPeople(results, "officials", current.Officials, compared.Officials);

        return results.ToArray();
    }

    private static void AddSection(List<ComparisonResultModel> results, string section, ComparableDetails? current, ComparableDetails? compared, IdViewModel? id = null)
    {
        if (current == null || compared == null)
        {
            return;
        }

        var properties = current.Compare(compared);
        if (properties.Length > 0)
        {
            results.Add(new ComparisonResultModel { Section = section, Id = id, Properties = properties });
        }
    }

    private static void AddPeople<T>(List<ComparisonResultModel> results, string section, T[]? current, T[]? compared)
        where T : ComparableDetails, IPersonViewModel
    {
        if (current == null || compared == null)
        {
            return;
        }

        foreach (var person in current)
        {
            var other = compared.FirstOrDefault(p => SamePerson(person.Id, p.Id));
            AddSection(results, section, person, other, person.Id);
        }
    }

    private static bool SamePerson(IdViewModel? a, IdViewModel? b)
    {
        if (a == null || b == null)
        {
            return false;
        }

        if (a.QuadeTraId != null || b.QuadeTraId != null)
        {
            return a.QuadeTraId == b.QuadeTraId;
        }

        if (a.StatsEngineId != null || b.StatsEngineId != null)
        {
            return a.StatsEngineId == b.StatsEngineId;
        }

        return a.LiveStatsId != 0 && a.LiveStatsId == b.LiveStatsId;
    }
}

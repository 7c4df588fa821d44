/*
 * Compare runs the four flat sections and then the five people lists in a fixed order, so results
 * come back in that order, and each section's differences come from ComparableDetails.Compare of
 * the current side against the compared side. AddSection skips a pair when either side is null,
 * which is how unmatched people, missing sections and missing lists drop out of the result.
 */
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Utils;

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.GameSetup.Comparison
{
    /// <summary>
    /// Compares the local game setup with the warehouse one section by section, through the
    /// [Comparable] properties of each view model. People are paired by external id, else by
    /// person id; a person on one side only is not reported. Only parts with differences are
    /// returned.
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

        private static void AddSection(List<ComparisonResultModel> results, string section, ComparableDetails current, ComparableDetails compared, int? personId = null)
        {
            if (current == null || compared == null)
            {
                return;
            }

            var properties = current.Compare(compared);
            if (properties.Length > 0)
            {
                results.Add(new ComparisonResultModel { Section = section, PersonId = personId, Properties = properties });
            }
        }

        private static void AddPeople<T>(List<ComparisonResultModel> results, string section, T[] current, T[] compared)
            where T : ComparableDetails, IPersonViewModel
        {
            if (current == null || compared == null)
            {
                return;
            }

            foreach (var person in current)
            {
                // The first match wins, so with duplicate ids in the compared list later entries
                // are never looked at; people present only in the compared list are never visited.
                var other = compared.FirstOrDefault(p => SamePerson(person, p));
                // The result carries the current side's PersonId even when the pair was matched by
                // external id.
                AddSection(results, section, person, other, person.PersonId);
            }
        }

        private static bool SamePerson(IPersonViewModel a, IPersonViewModel b)
        {
            // Once either side has an external id, only external ids decide: one with an id and
            // one without never match, even with equal person ids. Without any external id, a
            // person id of 0 never matches, so two people both at 0 are not paired.
            if (!string.IsNullOrEmpty(a.ExternalId) || !string.IsNullOrEmpty(b.ExternalId))
            {
                return a.ExternalId == b.ExternalId;
            }

            return a.PersonId != 0 && a.PersonId == b.PersonId;
        }
    }
}

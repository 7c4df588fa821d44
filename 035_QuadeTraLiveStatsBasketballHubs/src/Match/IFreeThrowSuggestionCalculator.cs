/*
 * Declares a calculator that receives both teams, a gender and two team-foul thresholds through
 * Initialize. For a given foul, the preceding field goal and the team's bonus flag, it returns an
 * AwardedFreeThrowsModel. It can also list which foul subtypes are followed by free throws.
 */
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.Foul;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.Shots;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match;

public interface IFreeThrowSuggestionCalculator
{
    AwardedFreeThrowsModel GetFreeThrowCount(FoulViewModel foul, FieldGoalViewModel previousFieldGoal, bool isTeamInBonus);

    FoulSubtype[] GetFoulSubtypesFollowedByFreeThrow();

    void Initialize(Team team1, Team team2, GenderDto gender, int numberOfTeamFoulsBeforeBonus, int numberOfTeamFoulsBeforeOneAndOne);
}

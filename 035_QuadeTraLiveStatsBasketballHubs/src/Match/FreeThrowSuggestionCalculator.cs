/*
 * Abstract base for free-throw suggestion rules. Subclasses give the awarded free-throw count for
 * a foul and the foul subtypes that are followed by free throws.
 */
namespace QuadeTra.LiveStats.Basketball.Hubs.Match;

using ActionLogging.ActionViewModels.Foul;
using ActionLogging.ActionViewModels.Shots;
using DataContracts.Events;

public abstract class FreeThrowSuggestionCalculator : IFreeThrowSuggestionCalculator
{
    protected Team Team1;
    protected Team Team2;
    protected GenderDto Gender;
    protected int NumberOfTeamFoulsBeforeBonus;
    protected int NumberOfTeamFoulsBeforeOneAndOne;

    public abstract AwardedFreeThrowsModel GetFreeThrowCount(FoulViewModel foul, FieldGoalViewModel previousFieldGoal, bool isTeamInBonus);

    public abstract FoulSubtype[] GetFoulSubtypesFollowedByFreeThrow();

    /// <summary>
    /// Stores the teams, the gender and both team-foul thresholds in protected fields for
    /// subclasses to read. Until this is called, those fields hold their default null or zero
    /// values.
    /// </summary>
    public void Initialize(Team team1, Team team2, GenderDto gender, int numberOfTeamFoulsBeforeBonus, int numberOfTeamFoulsBeforeOneAndOne)
    {
        Team1 = team1;
        Team2 = team2;
        Gender = gender;
        NumberOfTeamFoulsBeforeBonus = numberOfTeamFoulsBeforeBonus;
        NumberOfTeamFoulsBeforeOneAndOne = numberOfTeamFoulsBeforeOneAndOne;
    }
}

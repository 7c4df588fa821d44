/*
 * Marks a head coach challenge as invalid once its team has already used the ruleset's maximum
 * number of challenges. FlagContainers walks the actions log forward from the changed container.
 * For each challenge it asks ShouldBeFlagged, which counts that team's earlier challenges by
 * walking the log backward. ToggleActionFlags then sets or clears the flag and receives
 * updatedContainerIds.
 */
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ContainerViewModels;
using QuadeTra.LiveStats.Basketball.Rulesets.Services;
using QuadeTra.LiveStats.Basketball.SharedAggregators.Rulesets;
using QuadeTra.LiveStats.Basketball.SharedAggregators.Rulesets.Extensions;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match.Flagging.Flags;

public sealed class InvalidHeadCoachChallengeFlag : FlagBase, IFlag
{
    private readonly IGameRulesetProvider _gameRulesetProvider;

    public InvalidHeadCoachChallengeFlag(IGameRulesetProvider gameRulesetProvider)
    {
        _gameRulesetProvider = gameRulesetProvider;
    }

    public void FlagContainers(ActionContainerViewModel flagsChangedFrom, MatchContext matchContext,
        ISet<int> updatedContainerIds)
    {
        // Only challenges from the changed container onward are rechecked, because a challenge's
        // count depends only on challenges before it.
        foreach (var headCoachChallengeContainerViewModel in matchContext.ActionsLog.EnumerateFrom(flagsChangedFrom.Id)
                     .OfType<HeadCoachChallengeContainerViewModel>())
        {
            var shouldBeFlagged = ShouldBeFlagged(matchContext, headCoachChallengeContainerViewModel.HeadCoachChallenge.TeamId,
                headCoachChallengeContainerViewModel.Id);
            ToggleActionFlags(headCoachChallengeContainerViewModel.HeadCoachChallenge, shouldBeFlagged,
                FlagViewModel.InvalidHeadCoachChallengeCount(), updatedContainerIds);
        }
    }

    private bool ShouldBeFlagged(MatchContext matchContext, TeamIdDto team, int containerId)
    {
        var gameRuleset = _gameRulesetProvider.GetGameRuleset(matchContext.FixtureId);
        // The limit is resolved against the match's general game info, so it can differ between
        // fixtures.
        var maxHeadCoachChallengesPerTeam = gameRuleset.HeadCoachChallenge.MaxHeadCoachChallengesPerTeam
            .Get(matchContext.GeneralGameInfo);
        // The container itself is excluded. Example: with a limit of 2 and Team1 challenges at
        // containers 5, 9 and 14, container 14 counts 2 and is flagged, while container 9 counts 1
        // and is not.
        var countOfPreviousChallengesForTeam = matchContext.ActionsLog.ReverseEnumerateFrom(containerId)
            .OfType<HeadCoachChallengeContainerViewModel>().Count(c => c.HeadCoachChallenge.TeamId == team && c.Id != containerId);
        
        return countOfPreviousChallengesForTeam >= maxHeadCoachChallengesPerTeam;
    }
}

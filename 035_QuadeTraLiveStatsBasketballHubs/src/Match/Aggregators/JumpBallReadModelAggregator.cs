/*
 * Works out which jump ball situation reasons can be offered for a fixture. It reads the latest
 * game action container and game time from the match aggregator. Outside an in-progress or
 * finished period it offers only None. Otherwise it builds candidate reasons from the last
 * container, then keeps only those the fixture's ruleset allows for the game.
 */
using QuadeTra.LiveStats.Basketball.Hubs.Extensions;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.JumpBall;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ContainerViewModels;
using QuadeTra.LiveStats.Basketball.Rulesets;
using QuadeTra.LiveStats.Basketball.Rulesets.Services;
using QuadeTra.LiveStats.Core;
using System.Linq;
using QuadeTra.LiveStats.Basketball.Domain;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match.Aggregators;

/// <summary>
/// Jump ball read model aggregator
/// </summary>
public class JumpBallReadModelAggregator :
    IJumpBallAggregator
{
    private readonly IGameRulesetProvider _gameRulesetProvider;
    private readonly MatchReadModelAggregator _matchAggregator;

    /// <summary>
    /// Initializes a new instance of the <see cref="JumpBallReadModelAggregator"/> class
    /// </summary>
    /// <param name="gameRulesetProvider"> Game ruleset provider </param>
    /// <param name="matchAggregator"> Match read model aggregator </param>
    public JumpBallReadModelAggregator(
        IGameRulesetProvider gameRulesetProvider,
        MatchReadModelAggregator matchAggregator)
    {
        _gameRulesetProvider = gameRulesetProvider;
        _matchAggregator = matchAggregator;
    }

    /// <inheritdoc />
    public JumpBallSituationReason[] GetApplicableJumpBallSituationReasons(string fixtureId)
    {
        var lastAction = _matchAggregator.GetLatestGameActionContainer(fixtureId);
        var time = _matchAggregator.GetGameTime(fixtureId);

        // Any period status other than InProgress or Finished short-circuits, so no ruleset lookup
        // or container inspection happens then.
        if (time.Period.Status.NotIn(PeriodStatus.InProgress, PeriodStatus.Finished))
        {
            return new JumpBallSituationReason[]
            {
                JumpBallSituationReason.None
            };
        }

        var jumpBallSituationReasons = GetJumpBallSituationReasons(lastAction, time.Period.Number);
        // Intersect yields distinct reasons in the order the ruleset produces them, dropping
        // candidates the ruleset does not allow; the result can be empty.
        var applicableJumpBallSituationReasons = _gameRulesetProvider
                .GetGameRuleset(fixtureId)
                .Game
                .ToHubJumpBallSituationReasons()
                .Intersect(jumpBallSituationReasons)
                .ToArray();

        return applicableJumpBallSituationReasons;
    }

    private List<JumpBallSituationReason> GetJumpBallSituationReasons(ActionContainerViewModel? lastAction, int period)
    {
        var reasons = new List<JumpBallSituationReason>();

        // Both casts yield null when the container is of another type, so each later check is just
        // false rather than throwing.
        var shotContainerViewModel = lastAction as ShotContainerViewModel;
        var scoringActionContainerViewModel = lastAction as ScoringActionContainerViewModel;

        // Only a scoring action container whose NeedsRebound() is true counts as a missed-shot
        // situation here.
        var isScoringAction = scoringActionContainerViewModel != null &&
                              scoringActionContainerViewModel.NeedsRebound();

        // True when the last action was logged in an earlier period, e.g. last action in period 2
        // while the clock is in period 3; a null container gives false. Either way, missed-shot
        // reasons are then not offered.
        var isPeriodChanged = lastAction != null && lastAction.GameTime.Period.Number < period;

        if (isScoringAction && !isPeriodChanged)
        {
            var missedShotJumpBallSituationReasons = GetMissedShotJumpBallSituationReasons();
            reasons.AddRange(missedShotJumpBallSituationReasons);

            // The property pattern fails on a null shot container, so BlockTieUp is added only for
            // a blocked shot with a recorded blocking player.
            if (shotContainerViewModel is { IsShotBlocked: true, Block.Player: not null })
            {
                reasons.Add(JumpBallSituationReason.BlockTieUp);
            }
        }
        else
        {
            // Reached with no last container, a non-rebound container, or a container from an
            // earlier period.
            var noShotJumpBallSituationReasons = GetNoShotJumpBallSituationReasons();
            reasons.AddRange(noShotJumpBallSituationReasons);
        }

        return reasons;
    }

    private JumpBallSituationReason[] GetMissedShotJumpBallSituationReasons()
    {
        return new[]
        {
            JumpBallSituationReason.LodgedBall,
            JumpBallSituationReason.ContestedRebound,
            JumpBallSituationReason.OutOfBoundsRebound
        };
    }

    private JumpBallSituationReason[] GetNoShotJumpBallSituationReasons()
    {
        return new[]
        {
            JumpBallSituationReason.HeldBall,
            JumpBallSituationReason.OutOfBoundsLooseBall
        };
    }
}

/*
 * Holds one play with its ordered actions and two statistics sets, one from the play-by-play
 * message and one calculated. Translation code uses it to step to the action after a given one and
 * to pick which statistics to measure distances from.
 */
using System;
using System.Linq;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs.Actions;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Plays;

namespace QuadeTra.LiveStats.AmericanFootball.Compatibility.Publishing.Translations.PlayByPlayTranslation;

internal class PlayTranslationContext
{
    private readonly PlayStatistics playByPlayMessageStatistics;

    public Play Play { get; }

    public GameAction[] PlayActions { get; }

    public PlayStatistics PlayStatistics => playByPlayMessageStatistics;

    public PlayStatistics CalculatedPlayStatistics { get; }

    public PlayTranslationContext(Play play, GameAction[] playActions, PlayStatistics playByPlayMessageStatistics, PlayStatistics calculatedPlayStatistics)
    {
        Play = play;
        PlayActions = playActions;
        this.playByPlayMessageStatistics = playByPlayMessageStatistics;
        CalculatedPlayStatistics = calculatedPlayStatistics;
    }

    public bool TryGetNextAction(GameAction action, out GameAction nextAction)
    {
        // A missing action gives -1 and a last action gives an index past the end; either way
        // nextAction ends up null and the method returns false.
        var index = Array.IndexOf(PlayActions, action);
        nextAction = index >= 0 ? PlayActions.ElementAtOrDefault(index + 1) : null;

        return nextAction != null;
    }

    public PlayStatistics GetStatisticsForDistanceCalculations()
    {
        // Only the first penalties action is checked. Previous-spot enforcement selects the
        // calculated statistics; no penalty or any other spot falls through to the message
        // statistics.
        if ((PlayActions.FirstOrDefault(x => x.Type == ActionType.Penalties) as PenaltiesAction)?.EnforcementSpot == Domain.Shared.Penalties.PenaltyEnforcementSpot.PreviousSpot)
            return CalculatedPlayStatistics;

        return PlayStatistics;
    }
}

using System;
using System.Linq;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common.ActionBase;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Foul;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.HeadCoachChallenge;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.JumpBallSituation;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Participation;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Shot;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Substitution;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.TimeOut;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Turnover;

namespace QuadeTra.LiveStats.Basketball.RemoteDataPublisher;

/// <summary>
/// Resolves which game action an inserted event should be published relative to, skipping actions
/// the remote feed cannot anchor an insertion to.
/// </summary>
public static class InsertionTargetResolver
{
    /// <summary>
    /// Matching is by exact runtime type, so a subclass of any of these models is treated as
    /// unsupported and skipped.
    /// </summary>
    private static readonly Type[] _supportedInsertionTargetTypes =
    [
        typeof(FreeThrowModel),
        typeof(FieldGoalModel),
        typeof(FoulModel),
        typeof(TurnoverModel),
        typeof(TimeOutModel),
        typeof(SubstitutionModel),
        typeof(HeadCoachChallengeModel),
        typeof(ParticipationModel),
        typeof(JumpBallSituationModel)
    ];
    
    public static GameAction? ResolveSupportedInsertionTargetAction(GameActionInsertedEventDto @event, ActionLogValue value)
    {
        return ResolveSupportedInsertionTargetAction(@event.Position, @event.GameActionId, value);
    }
    
    public static GameAction? ResolveSupportedInsertionTargetAction(GameActionRelativePositionDto position, int gameActionId, ActionLogValue value)
    {
        // For After the anchor is the referenced action itself; for Before it is the action
        // following the inserted one. Any other order yields null, and so does the whole
        // resolution.
        var targetGameAction = position.Order switch
        {
            RelativeOrderDto.After => value.GetGameAction(position.GameActionId),
            RelativeOrderDto.Before => value.GetNextGameAction(gameActionId),
            _ => null
        };

        return SeekSupportedInsertionTargetAction(targetGameAction, value);
    }

    /// <remarks>
    /// <para>
    /// The insertion targets supported by the remote data publisher do not include the expected
    /// fault actions representing technical faults, ejections, etc. To support this case (and
    /// potential future cases in which unsupported events may arise), this method seeks the next
    /// supported insertion target action if the provided <paramref name="targetGameAction"/> is
    /// disabled or not itself a supported insertion target action.
    /// </para>
    /// <para>
    /// If no supported insertion target action follows the provided <paramref name="targetGameAction"/>,
    /// <see langword="null"/> is returned.
    /// </para>
    /// </remarks>
    public static GameAction? SeekSupportedInsertionTargetAction(GameAction? targetGameAction, ActionLogValue value)
    {
        // Walks forward until an enabled action of a supported type is found. Ends with null when
        // the log runs out, so a log with no supported action after the start returns null rather
        // than looping.
        while 
        (
            targetGameAction != null && 
            (targetGameAction.IsDisabled || !_supportedInsertionTargetTypes.Contains(targetGameAction.GetType()))
        )
        {
            // Each step advances from the current action's id, so progress depends on
            // GetNextGameAction returning a later action or null.
            targetGameAction = value.GetNextGameAction(targetGameAction.Id);
        }

        return targetGameAction;
    }
}

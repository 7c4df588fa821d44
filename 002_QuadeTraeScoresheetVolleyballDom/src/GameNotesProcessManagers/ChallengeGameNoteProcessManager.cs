/*
 * Builds the game-note text for a volleyball challenge. When a challenge is added,
 * HandleChallengeAddedEvent stores the challenged action's score and the event time in ScoreBefore
 * and StartTime. GetMessage later reads the ChallengeAction from SharedValue and combines those
 * stored values with its caller, reason, outcome, final score and the elapsed duration. The
 * serving team is found by walking back through challenged actions, because a challenge can target
 * another challenge.
 */
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.Challenge;
using QuadeTra.eScoresheet.Volleyball.Domain.ProcessManagers.Properties;
using QuadeTra.eScoresheet.Volleyball.Domain.Events;
using QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.Challenge;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions.Interfaces;
using QuadeTra.LiveStats.Aggregation.Dispatchers;
using QuadeTra.LiveStats.Infrastructure.Commanding;
using QuadeTra.LiveStats.DataContracts.Events;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Value;

namespace QuadeTra.eScoresheet.Volleyball.Domain.ProcessManagers.GameNotesProcessManagers;

public class ChallengeGameNoteProcessManager : GameNoteProcessManager
{
    public ChallengeGameNoteProcessManager(ICommandSender commandSender,
        ISharedActionAggregator actionLogAggregator) :
        base(ActionType.Challenge, commandSender, actionLogAggregator) { }

    protected override void RegisterEvents(Dispatcher dispatcher)
    {
        base.RegisterEvents(dispatcher);
        // GetMessage formats ScoreBefore and StartTime, so it depends on this handler having run
        // first for the same challenge.
        dispatcher.Register<ChallengeAddedEvent>(this, HandleChallengeAddedEvent);
    }

    private void HandleChallengeAddedEvent(ChallengeAddedEvent @event)
    {
        // The score comes from the action being challenged, not from the challenge itself, so the
        // note shows the score as it stood on that action.
        IDisableableAction gameAction = SharedValue.GetGameAction<IDisableableAction>(@event.ChallengedActionId);
        ScoreBefore = gameAction.Score;
        StartTime = @event.UtcEventTime;
    }

    protected override string GetMessage(VolleyballEvent @event, TimeSpan duration)
    {
        ChallengeAction challengeAction = SharedValue.GetGameAction<ChallengeAction>(@event.AggregateId);

        string servingTeamId = GetServingTeamId(challengeAction);
        string caller = GetCaller(challengeAction.Caller);
        string reason = GetReason(challengeAction.Reason);
        string pointOutcome = ConvertChallengePointOutcome(challengeAction.PointOutcome);

        // Every outcome except Resume, including a null outcome, uses the template that also shows
        // the score after the challenge.
        if (challengeAction.PointOutcome != ChallengePointOutcome.Resume)
        {
            string message = Resources.GameNote_ChallengeWithScoreChange;
            // The argument order fixes the placeholder indices in the resource: {0} start time,
            // {1} set number, {2} and {3} score before, {4} serving team, {5} caller, {6} reason,
            // {7} challenge time in local time, {8} outcome, {9} and {10} score after, {11} and
            // {12} duration. Only the Minutes and Seconds components are printed, so a duration of
            // 75 seconds shows as 01 and 15.
            message = string.Format(message,
                $"{StartTime:HH:mm:ss}",
                challengeAction.GamesetNumber,
                ScoreBefore.TeamOneScore,
                ScoreBefore.TeamTwoScore,
                servingTeamId,
                caller,
                reason,
                $"{challengeAction.Time.ToLocalTime():HH:mm:ss}",
                pointOutcome,
                challengeAction.Score.TeamOneScore,
                challengeAction.Score.TeamTwoScore,
                $"{duration.Minutes:00}",
                $"{duration.Seconds:00}");

            return message;
        }

        string messageResume = Resources.GameNote_ChallengeResume;
        // The arguments match the branch above but leave out the score after, so here {9} and {10}
        // are the duration's minutes and seconds.
        messageResume = string.Format(messageResume,
            $"{StartTime:HH:mm:ss}",
            challengeAction.GamesetNumber,
            ScoreBefore.TeamOneScore,
            ScoreBefore.TeamTwoScore,
            servingTeamId,
            caller,
            reason,
            $"{challengeAction.Time.ToLocalTime():HH:mm:ss}",
            pointOutcome,
            $"{duration.Minutes:00}",
            $"{duration.Seconds:00}");

        return messageResume;
    }

    private string GetServingTeamId(ChallengeAction challengeAction)
    {
        GameAction challengedAction = SharedValue.GetGameAction<GameAction>(challengeAction.ChallengedActionId);

        // A rally gives its serving team directly. A challenge gives the serving team from its
        // court state only when its workflow is finished and a team is recorded; otherwise the
        // loop moves on to the action it targeted. For example, a challenge of an unfinished
        // challenge of a rally served by team two returns team two's name.
        while (true)
        {
            switch (challengedAction)
            {
                case RallyAction rallyAction:
                    return GetTeamName(rallyAction.ServingTeam);
                case ChallengeAction challengedAsChallenge:
                {
                    if (challengedAsChallenge.IsWorkflowFinished && challengedAsChallenge.CourtState.ServingTeamId.HasValue)
                    {
                        return GetTeamName(challengedAsChallenge.CourtState.ServingTeamId.Value);
                    }
                    
                    ChallengeAction asChallenge = challengedAsChallenge;
                    challengedAction = SharedValue.GetGameAction<GameAction>(asChallenge.ChallengedActionId);
                    break;
                }
            }
        }
    }

    private string GetCaller(ChallengeCaller? caller)
    {
        // A null or unlisted caller yields an empty string, and so does a team whose name is null.
        switch (caller)
        {
            case ChallengeCaller.Referee:
                return "referee";
            case ChallengeCaller.TeamOne:
                return SharedValue.Setup.TeamOneDetails.Name ?? string.Empty;
            case ChallengeCaller.TeamTwo:
                return SharedValue.Setup.TeamTwoDetails.Name ?? string.Empty;
        }
        return string.Empty;
    }

    private string GetReason(ChallengeReason? reason)
    {
        // Each reason maps to lower-case text, and a null or unlisted reason gives an empty
        // string.
        switch (reason) 
        {
            case ChallengeReason.Undefined:
                return "undefined";
            case ChallengeReason.BlockTouch:
                return "block touch";
            case ChallengeReason.NetTouch:
                return "net touch";
            case ChallengeReason.ServiceLineFault:
                return "service line fault";
            case ChallengeReason.CenterLineFault:
                return "center line fault";
            case ChallengeReason.AttackLineFault:
                return "attack line fault";
            case ChallengeReason.AerialInvasion:
                return "aerial invasion";
            case ChallengeReason.Antenna:
                return "antenna";
            case ChallengeReason.BallInOut:
                return "ball in out";
            case ChallengeReason.FourHit:
                return "four hit";
            case ChallengeReason.FloorTouch:
                return "floor touch";
        }
        return "";
    }

    private string ConvertChallengePointOutcome(ChallengePointOutcome? outcome)
    {
        // The team name is concatenated directly, so a null name produces just "point to ". A null
        // or unlisted outcome gives an empty string.
        switch (outcome)
        {
            case ChallengePointOutcome.Resume:
                return "resume";
            case ChallengePointOutcome.ReplayPoint:
                return "replay point";
            case ChallengePointOutcome.ReverseDecision:
                return "reverse decision";
            case ChallengePointOutcome.TeamOne:
                return "point to " + SharedValue.Setup.TeamOneDetails.Name;
            case ChallengePointOutcome.TeamTwo:
                return "point to " + SharedValue.Setup.TeamTwoDetails.Name;
        }

        return "";
    }
}

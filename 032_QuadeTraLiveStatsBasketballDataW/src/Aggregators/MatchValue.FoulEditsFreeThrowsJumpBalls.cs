/*
 * Turns foul, free throw, jump ball and rebound events into action messages and returns them
 * through Wrap. Add and insert methods build a message, and for linked actions a child message
 * tied to a parent action, then register it under the caller's domain id. Edit methods fetch the
 * existing message, change it in place and emit an edited copy. Child actions point to their
 * parent through PreviousActionId, which is how turnovers and jump ball outcomes are found again
 * in _gameActionMessages. Successful free throws are tracked by id in the team scorers. Jump ball
 * players are held in fields from SetJumpBallPlayers until RecoverJumpBall uses and clears them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Aggregation;
using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.DataWarehouse.Extensions;
using QuadeTra.LiveStats.Basketball.DataWarehouse.LiveStream.DataContracts;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.DataContracts;
using QuadeTra.LiveStats.DataWarehouse.LiveStream.DataContracts;

namespace QuadeTra.LiveStats.Basketball.DataWarehouse.Aggregators;

public sealed partial class MatchValue : AggregatedValueBase
{
    /// <summary>
    /// Emits the edited foul first, then any linked actions resynced to it, then the edited
    /// offensive-foul turnover if one exists.
    /// </summary>
    public IdMessageBase[] EditFoul(int foulId,
        GameActionTimeInfoDto gameTime, CourtLocationInfoDto? location, TeamIdDto teamId, long? personId, PersonRoleDto? personRole,
        ActionSubtypeDto foulType, int awardedFreeThrowCount, int missedAttemptThreshold)
    {
        var foulMessage = GetActionMessage(foulId);

        var clock = gameTime.GameTime?.ToDwhGameTime();
        // Computed before the message is overwritten, so it compares old values with new ones.
        // Despite the name it is also true on a clock-only change: a foul moved from one clock to
        // another on the same team still resyncs its linked actions.
        var teamChanged = foulMessage.TeamNumber != (int)teamId || foulMessage.Clock != clock;

        foulMessage.Clock = clock;
        foulMessage.SetLocation(location);
        foulMessage.TeamNumber = (int)teamId;
        // TeamNumber is set on the line above, so the person is resolved against the new team; an
        // unresolved person becomes 0.
        foulMessage.PlayerId = GetPersonPno(foulMessage.TeamNumber, personId, personRole) ?? 0;
        foulMessage.SubType = foulType.ToDwhSubType();

        // Clears the previous foul-type qualifier so only the new one is added below; qualifiers
        // in _freeThrowQualifiers are kept for SetFoulAwardedFreeThrowCount to handle.
        ResetFoulQualifiers(foulMessage);

        foulMessage.AddQualifier(foulType.ToDwhQualifier());
        SetFoulAwardedFreeThrowCount(foulMessage, awardedFreeThrowCount, missedAttemptThreshold);

        var messages = new List<IdMessageBase> { AddEditedActionMessage(foulMessage, gameTime.ActualTimeUtc, foulId) };

        if (teamChanged)
        {
            // Linked children such as the foul-on message take their team and clock from this
            // foul.
            var updatedLinkedActionMessages = UpdateLinkedActionTeamAndClockByParent(foulMessage, foulId);
            messages.AddRange(updatedLinkedActionMessages);
        }

        // This matches the turnover that RegisterOffensiveFoulTurnover links to this foul.
        var offensiveFoulTurnoverMessage = _gameActionMessages.FirstOrDefault(p =>
            p.ActionType == ActionType.Turnover && p.PreviousActionId == foulMessage.Id);
        if (offensiveFoulTurnoverMessage == null)
        {
            return Wrap(messages.ToArray());
        }

        // Re-copies team, player and game time so the turnover follows the edited foul.
        AddFoulDataToTurnover(offensiveFoulTurnoverMessage, foulMessage);
        // Only the foul id was passed in, so the turnover's own domain id is looked up from its
        // message.
        messages.Add(AddEditedLinkedActionMessage(offensiveFoulTurnoverMessage, gameTime.ActualTimeUtc,
            GetMessageDomainId(offensiveFoulTurnoverMessage)));
        return Wrap(messages.ToArray());
    }

    /// <summary>
    /// The fouled player belongs to the team opposite the foul, so the pno is resolved against the
    /// opponent's team number.
    /// </summary>
    public IdMessageBase[] AddFoulOn(int foulOnId, int foulId, long playerId, DateTime timestampUtc)
    {
        var foulMessage = GetActionMessage(foulId);
        var foulOnMessage = CreateLinkedActionMessage(foulMessage, ActionType.FoulOn, orderNumberShift: 1);
        foulOnMessage.TeamNumber = GetOpponentTeamNumber(foulMessage.TeamNumber);
        foulOnMessage.PlayerId = GetPlayerPno(foulOnMessage.TeamNumber, playerId);

        var message = AddLinkedActionMessage(foulOnMessage, timestampUtc, foulOnId, foulId, orderNumberOffset: 2);

        return Wrap(message);
    }

    public IdMessageBase[] EditFoulOn(int foulOnId, long playerId, DateTime editedTimeUtc)
    {
        var foulOnMessage = GetActionMessage(foulOnId);
        // The team is re-derived from the parent foul rather than taken from input, so the foul-on
        // message always stays on the foul's opposing team.
        var foulMessage = GetParentMessage(foulOnMessage);

        foulOnMessage.TeamNumber = GetOpponentTeamNumber(foulMessage.TeamNumber);
        foulOnMessage.PlayerId = GetPlayerPno(foulOnMessage.TeamNumber, playerId);
        // Game time is copied from the parent so the two messages share a clock.
        foulOnMessage.SetGameTime(foulMessage);

        var message = AddEditedLinkedActionMessage(foulOnMessage, editedTimeUtc, foulOnId);

        return Wrap(message);
    }

    /// <summary>
    /// Creates a turnover linked to the foul under gameActionId; EditFoul later finds it through
    /// PreviousActionId.
    /// </summary>
    public IdMessageBase[] RegisterOffensiveFoulTurnover(int gameActionId, int foulId, DateTime timestampUtc)
    {
        var foulMessage = GetActionMessage(foulId);
        var turnoverMessage = CreateLinkedActionMessage(foulMessage, ActionType.Turnover);
        AddFoulDataToTurnover(turnoverMessage, foulMessage);

        var messages = AddLinkedActionMessage(turnoverMessage, timestampUtc, gameActionId, foulId);
        return Wrap(messages);
    }

    /// <summary>
    /// Shared by turnover registration and EditFoul. A player id of 0 marks a team turnover, so the
    /// Team qualifier is added. Otherwise it is removed, which clears it when an edit moves a team
    /// foul to a player.
    /// </summary>
    private static void AddFoulDataToTurnover(ActionMessage turnover, ActionMessage foul)
    {
        turnover.TeamNumber = foul.TeamNumber;
        turnover.SubType = ActionSubtype.Offensive;
        turnover.PlayerId = foul.PlayerId;
        turnover.SetGameTime(foul);

        if (turnover.PlayerId == 0)
        {
            turnover.AddQualifier(ActionQualifier.Team);
        }
        else
        {
            turnover.RemoveQualifier(ActionQualifier.Team);
        }
    }

    /// <summary>
    /// Qualifiers are gathered first and removed afterwards because removing from the list while
    /// the foreach runs over it would throw. RemoveAll also drops repeated entries of a collected
    /// qualifier.
    /// </summary>
    private void ResetFoulQualifiers(ActionMessage actionMessage)
    {
        var qualifiersToRemove = new List<ActionQualifier>();
        foreach (var qualifier in actionMessage.Qualifiers)
        {
            if (!qualifier.In(_freeThrowQualifiers))
            {
                qualifiersToRemove.Add(qualifier);
            }
        }

        actionMessage.Qualifiers.RemoveAll(q => qualifiersToRemove.Contains(q));
    }

    public IdMessageBase[] AddFreeThrow(int freeThrowId, GameActionTimeInfoDto gameTime, int sequenceLength,
        int sequenceNumber, TeamIdDto teamId, long playerId, bool succeeded,
        bool secondChancePoints, bool fastBreak, bool pointsFromTurnover)
    {
        // The succeeded flag is passed to the message factory, so the attempt's result is recorded
        // when the message is created.
        var freeThrowMessage = CreateActionMessage(gameTime, ActionType.FreeThrow, teamId, succeeded);
        // GetFreeThrowType derives the subtype from the attempt's position within its sequence.
        freeThrowMessage.SubType = GetFreeThrowType(sequenceNumber, sequenceLength);
        freeThrowMessage.PlayerId = GetPlayerPno(freeThrowMessage.TeamNumber, playerId);

        if (secondChancePoints)
        {
            freeThrowMessage.AddQualifier(ActionQualifier.SecondChance);
        }

        if (fastBreak)
        {
            freeThrowMessage.AddQualifier(ActionQualifier.FastBreak);
        }

        if (pointsFromTurnover)
        {
            freeThrowMessage.AddQualifier(ActionQualifier.FromTurnover);
        }

        // Only made attempts are registered with a team scorer, keyed by freeThrowId.
        // UpdateFreeThrowResult and EditFreeThrow later add or remove the same id.
        if (succeeded)
        {
            GetTeamScorer((int)teamId).AddShot(freeThrowId);
        }

        var message = AddActionMessage(freeThrowMessage, gameTime.ActualTimeUtc, freeThrowId);
            
        return Wrap(message);
    }

    public IdMessageBase[] UpdateFreeThrowResult(int freeThrowId, bool succeeded, DateTime editedTimeUtc)
    {
        var freeThrowMessage = GetActionMessage(freeThrowId);
        freeThrowMessage.IsSuccessful = succeeded;

        // The scorer is chosen from the team already stored on the message, since this method
        // cannot change the team.
        var team = GetTeamScorer(freeThrowMessage.TeamNumber);

        if (succeeded)
        {
            team.AddShot(freeThrowId);
        }
        else
        {
            team.RemoveShot(freeThrowId);
        }

        var message = AddEditedActionMessage(freeThrowMessage, editedTimeUtc, freeThrowId);

        return Wrap(message);
    }

    /// <summary>
    /// Same flow as AddFreeThrow but placed relative to position.GameActionId. The player id may be
    /// null here, which maps to 0.
    /// </summary>
    public IdMessageBase[] InsertFreeThrow(GameActionRelativePositionDto position, int freeThrowId, GameActionTimeInfoDto gameTime,
        TeamIdDto teamId, int sequenceNumber, int sequenceLength, long? playerId, bool succeeded, bool secondChancePoints, bool fastBreak, bool pointsFromTurnover)
    {
        var freeThrowMessage = CreateInsertedActionMessage(ActionType.FreeThrow, gameTime, teamId, position.GameActionId, succeeded);
        freeThrowMessage.PlayerId = GetPlayerPno(freeThrowMessage.TeamNumber, playerId) ?? 0;
        freeThrowMessage.SubType = GetFreeThrowType(sequenceNumber, sequenceLength);

        if (secondChancePoints)
        {
            freeThrowMessage.AddQualifier(ActionQualifier.SecondChance);
        }

        if (fastBreak)
        {
            freeThrowMessage.AddQualifier(ActionQualifier.FastBreak);
        }

        if (pointsFromTurnover)
        {
            freeThrowMessage.AddQualifier(ActionQualifier.FromTurnover);
        }

        if (succeeded)
        {
            GetTeamScorer((int)teamId).AddShot(freeThrowId);
        }

        var message = AddInsertedActionMessage(position, freeThrowId, freeThrowMessage, gameTime.ActualTimeUtc);
        return Wrap(message);
    }

    public IdMessageBase[] EditFreeThrow(int freeThrowId, GameActionTimeInfoDto gameTime, int sequenceLength,
        int shotSequenceNo, TeamIdDto teamId, long playerId, bool succeeded, bool fastBreak, bool? secondChancePoints, bool? pointsFromTurnover)
    {
        var freeThrowMessage = GetActionMessage(freeThrowId);

        var clock = gameTime.GameTime?.ToDwhGameTime();
        // Captured before the overwrite below; a change of team or clock triggers the
        // linked-action resync at the end.
        var teamChanged = freeThrowMessage.TeamNumber != (int)teamId || freeThrowMessage.Clock != clock;
            
        // The id is removed from both scorers because the team may change. Example: a made free
        // throw moved from team 1 to team 2 leaves _scorer1 and is added to team 2's scorer only.
        _scorer1.RemoveShot(freeThrowId);
        _scorer2.RemoveShot(freeThrowId);

        if (succeeded)
        {
            GetTeamScorer((int)teamId).AddShot(freeThrowId);
        }

        freeThrowMessage.Clock = gameTime.GameTime?.ToDwhGameTime();

        freeThrowMessage.IsSuccessful = succeeded;
        freeThrowMessage.TeamNumber = (int)teamId;
        freeThrowMessage.PlayerId = GetPlayerPno(freeThrowMessage.TeamNumber, playerId);

        freeThrowMessage.SubType = GetFreeThrowType(shotSequenceNo, sequenceLength);

        // FastBreak is always set or cleared. The two nullable flags are applied only when
        // provided, so null keeps their current qualifier state.
        freeThrowMessage.UpdateQualifier(ActionQualifier.FastBreak, fastBreak);

        if (secondChancePoints != null)
            freeThrowMessage.UpdateQualifier(ActionQualifier.SecondChance, (bool)secondChancePoints);

        if (pointsFromTurnover != null)
            freeThrowMessage.UpdateQualifier(ActionQualifier.FromTurnover, (bool)pointsFromTurnover);

        var message = AddEditedActionMessage(freeThrowMessage, gameTime.ActualTimeUtc, freeThrowId);

        if (!teamChanged)
        {
            return Wrap(message);
        }

        var updatedLinkedActionMessages = UpdateLinkedActionTeamAndClockByParent(freeThrowMessage, freeThrowId);
        // The edited free throw comes first, followed by the resynced linked actions.
        List<IdMessageBase> updatedMessages = [message];
        updatedMessages.AddRange(updatedLinkedActionMessages);

        return Wrap(updatedMessages.ToArray());
    }

    /// <summary>
    /// The pnos are resolved now against teams 1 and 2 and kept until RecoverJumpBall consumes
    /// them.
    /// </summary>
    public void SetJumpBallPlayers(long team1PlayerId, long team2PlayerId)
    {
        _team1JumpBallPlayerId = GetPlayerPno(1, team1PlayerId);
        _team2JumpBallPlayerId = GetPlayerPno(2, team2PlayerId);
    }

    /// <summary>
    /// An opening jump ball carries no team or result, only the StartPeriod subtype.
    /// </summary>
    public IdMessageBase[] AddJumpBall(int jumpBallId, GameActionTimeInfoDto gameTime)
    {
        var jumpBall = CreateActionMessage(gameTime, ActionType.JumpBall);
        jumpBall.SubType = ActionSubtype.StartPeriod;

        var message = AddActionMessage(jumpBall, gameTime.ActualTimeUtc, jumpBallId);
        return Wrap(message);
    }

    /// <summary>
    /// Adds two linked outcomes, won and lost, under the completed jump ball gameActionId. Both
    /// share gameTime and differ in order offset.
    /// </summary>
    public IdMessageBase[] RecoverJumpBall(int gameActionId, GameActionTimeInfoDto gameTime, int jumpBallWonId, int jumpBallLostId,
        TeamIdDto winnerTeamId)
    {
        var jumpBallCompletedMessage = GetActionMessage(gameActionId);

        var jumpBallWon = CreateLinkedActionMessage(jumpBallCompletedMessage, ActionType.JumpBall, gameTime);
        jumpBallWon.TeamNumber = GetTeam(winnerTeamId).TeamNumber;
        jumpBallWon.SubType = ActionSubtype.Won;

        var jumpBallLost = CreateLinkedActionMessage(jumpBallCompletedMessage, ActionType.JumpBall, gameTime);
        jumpBallLost.TeamNumber = GetOpponentTeamNumber((int)winnerTeamId);
        jumpBallLost.SubType = ActionSubtype.Lost;

        // The winner gets the player stored for its own team and the loser gets the other; missing
        // stored players become 0.
        switch (winnerTeamId)
        {
            case TeamIdDto.Team1:
                jumpBallWon.PlayerId = _team1JumpBallPlayerId ?? 0;
                jumpBallLost.PlayerId = _team2JumpBallPlayerId ?? 0;
                break;
            case TeamIdDto.Team2:
                jumpBallWon.PlayerId = _team2JumpBallPlayerId ?? 0;
                jumpBallLost.PlayerId = _team1JumpBallPlayerId ?? 0;
                break;
        }

        // Cleared so a later jump ball does not reuse these players when SetJumpBallPlayers is not
        // called again.
        _team1JumpBallPlayerId = null;
        _team2JumpBallPlayerId = null;

        var messages = new[]
        {
            AddLinkedActionMessage(jumpBallWon, gameTime.ActualTimeUtc, jumpBallWonId, gameActionId),
            AddLinkedActionMessage(jumpBallLost, gameTime.ActualTimeUtc, jumpBallLostId, gameActionId, orderNumberOffset: 2)
        };

        return Wrap(messages);
    }

    /// <summary>
    /// Finds the won and lost children by parent id and subtype; First throws if either is missing.
    /// Example: if Team1 wins, won gets team1PlayerId on team 1 and lost gets team2PlayerId on team
    /// 2.
    /// </summary>
    public IdMessageBase[] EditJumpBall(int gameActionId, long team1PlayerId, long team2PlayerId, TeamIdDto winnerTeamId, DateTime editedTimeUtc)
    {
        var jumpBall = _gameActionMessages.GetByDomainId(gameActionId);
        var jumpBallWon = _gameActionMessages.First(m => m.PreviousActionId == jumpBall.Id && m.SubType == ActionSubtype.Won);

        jumpBallWon.TeamNumber = (int)winnerTeamId;
        jumpBallWon.PlayerId = winnerTeamId == TeamIdDto.Team1 ? GetPlayerPno(1, team1PlayerId) : GetPlayerPno(2, team2PlayerId);

        // Called again after the team and player change, for each outcome.
        SetCurrentScore(jumpBallWon);

        var jumpBallLost = _gameActionMessages.First(m => m.PreviousActionId == jumpBall.Id && m.SubType == ActionSubtype.Lost);

        jumpBallLost.TeamNumber = (int)winnerTeamId.Opponent();
        jumpBallLost.PlayerId = winnerTeamId == TeamIdDto.Team1 ? GetPlayerPno(2, team2PlayerId) : GetPlayerPno(1, team1PlayerId);

        SetCurrentScore(jumpBallLost);

        var messages = new[]
        {
            AddEditedLinkedActionMessage(jumpBallWon, editedTimeUtc, GetMessageDomainId(jumpBallWon)),
            AddEditedLinkedActionMessage(jumpBallLost, editedTimeUtc, GetMessageDomainId(jumpBallLost))
        };

        return Wrap(messages);
    }

    /// <summary>
    /// The message is registered, but the result returned comes from ResumeInterruptedMatch; the
    /// return value of AddActionMessage is discarded.
    /// </summary>
    public IdMessageBase[] AddJumpBallSituation(int jumpBallId, ActionSubtypeDto jumpBallReason,
        GameActionTimeInfoDto gameTime, TeamIdDto teamId)
    {
        var jumpBallSituation = CreateActionMessage(gameTime, ActionType.JumpBall, jumpBallReason.ToDwhSubType(), teamId, succeeded: true);
        AddActionMessage(jumpBallSituation, gameTime.ActualTimeUtc, jumpBallId);

        return ResumeInterruptedMatch(jumpBallSituation);
    }

    /// <summary>
    /// Unlike AddJumpBallSituation, an inserted situation does not call ResumeInterruptedMatch.
    /// </summary>
    public IdMessageBase[] InsertJumpBallSituation(GameActionRelativePositionDto position, int jumpBallId, ActionSubtypeDto jumpBallReason,
        GameActionTimeInfoDto gameTime, TeamIdDto teamId)
    {
        var jumpBallSituation = CreateInsertedActionMessage(ActionType.JumpBall, gameTime, teamId, position.GameActionId, succeeded: true);
        jumpBallSituation.SubType = jumpBallReason.ToDwhSubType();

        var message = AddInsertedActionMessage(position, jumpBallId, jumpBallSituation, gameTime.ActualTimeUtc);
        return Wrap(message);
    }

    /// <summary>
    /// Only the subtype and clock change; the team stays as it was and no linked actions are
    /// resynced.
    /// </summary>
    public IdMessageBase[] EditJumpBallSituation(int jumpBallId, ActionSubtypeDto jumpBallReason, GameActionTimeInfoDto gameTime)
    {
        var jumpBallSituation = GetActionMessage(jumpBallId);
        jumpBallSituation.SubType = jumpBallReason.ToDwhSubType();
        jumpBallSituation.Clock = gameTime.GameTime?.ToDwhGameTime();

        var message = AddEditedActionMessage(jumpBallSituation, gameTime.ActualTimeUtc, jumpBallId);
        return Wrap(message);
    }

    /// <summary>
    /// A null playerId is treated as a team rebound both for the pno, which becomes 0, and for the
    /// flag passed to UpdateReboundQualification along with the shot.
    /// </summary>
    public IdMessageBase[] AddRebound(int reboundId, GameActionTimeInfoDto gameTime, int shotId, TeamIdDto teamId, long? playerId, bool isDeadBall = false)
    {
        var shot = GetActionMessage(shotId);

        var rebound = CreateLinkedActionMessage(shot, ActionType.Rebound, gameTime);
        rebound.TeamNumber = GetTeam(teamId).TeamNumber;
        rebound.PlayerId = GetPlayerPno(rebound.TeamNumber, playerId) ?? 0;
        UpdateReboundQualification(rebound, !playerId.HasValue, isDeadBall, shot);

        var message = AddLinkedActionMessage(rebound, gameTime.ActualTimeUtc, reboundId, shotId, orderNumberOffset: 2);

        return Wrap(message);
    }

    /// <summary>
    /// No team or player is set here; the rebound keeps whatever CreateLinkedActionMessage derives
    /// from the free throw.
    /// </summary>
    public IdMessageBase[] RegisterFreeThrowAutoRebound(int gameActionId, int freeThrowId, DateTime timestampUtc)
    {
        var freeThrowMessage = GetActionMessage(freeThrowId);
        var rebound = CreateLinkedActionMessage(freeThrowMessage, ActionType.Rebound);

        var message = AddLinkedActionMessage(rebound, timestampUtc, gameActionId, freeThrowId);

        return Wrap(message);
    }
}

/*
 * Records every change to a game's action messages (creation, linked or relative insertion, edit,
 * deletion) in the `_gameActionMessages` store and registers each affected message with
 * `_sequenceLog`. The public entry points cover deleting a domain action, reassigning a player,
 * switching attacking direction, capture-status reliability changes, and risk and VAR-risk states,
 * and they all funnel into the private Log* helpers. Each Log* path stamps the message with the
 * in-game and penalty shootout scores held in fields, so those fields must be refreshed before
 * logging, as goal deletion does. Message sides are derived from the two attack-direction fields.
 */
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Aggregation;
using QuadeTra.LiveStats.Football.Aggregators.ScoreStats;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Football.DataWarehouse.LiveStream.DataContracts;
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Domain.Events.Phases;
using QuadeTra.LiveStats.Football.Domain.Events.Risks;
using System;
using QuadeTra.LiveStats.Football.Shared.Statistics;
using QuadeTra.LiveStats.Football.DataWarehouse.LiveStream.Translators;

using GameTime = QuadeTra.LiveStats.Football.DataWarehouse.LiveStream.DataContracts.GameTime;
using Phase = QuadeTra.LiveStats.Football.DataWarehouse.LiveStream.DataContracts.Phase;

namespace QuadeTra.LiveStats.Football.DataWarehouse.LiveStream.Aggregation;

public sealed partial class GameValue : AggregatedValueBase
{
    #region delete methods
        
    /// <summary>
    /// Collects every mapping key for the domain id, drops keys with no stored message, and keeps
    /// one entry per message Id; DistinctBy keeps the first key seen for that message. Messages are
    /// deleted from the highest OrderNumber down, e.g. OrderNumbers 5 and 7 are deleted as 7 then
    /// 5. ToArray fixes the list before any deletion runs, because each deletion removes messages
    /// from the same store the query reads.
    /// </summary>
    public void DeleteGameAction(int domainActionId, DateTime deletedTimeUtc)
    {
        GetDomainIdMappings(domainActionId)
            .Select(mappingKey => new { mappingKey, message = GetActionMessage(mappingKey) })
            .Where(a => a.message is not null)
            .Select(a => new { message = a.message, mappingKey = a.mappingKey })
            .DistinctBy(m => m.message.Id)
            .OrderByDescending(tuple => tuple.message.OrderNumber)
            .ToArray()
            .ForEach(tuple => DeleteGameAction(tuple.message, tuple.mappingKey, deletedTimeUtc));
    }

    /// <summary>
    /// Runs the side effects for the action type before the deletion is logged, so the deletion
    /// message carries the already recalculated state. A goal triggers a score recount, a shot
    /// drops its linked save, a foul drops its foul-won counterpart, and a keeper change
    /// recalculates goalkeeper statistics. Other types are only logged as deleted.
    /// </summary>
    private void DeleteGameAction(ActionMessage actionMessage, DomainToDwhMappingKey gameActionIdMapping, DateTime deletedTimeUtc)
    {
        if (actionMessage.ActionType == ActionType.Goal)
        {
            UpdateScore();
        }
        else if(actionMessage.ActionType == ActionType.Shot)
        {
            ActionMessage? save = _gameActionMessages.GetLinkedMessageByParentActionId(
                new DomainToDwhMappingKey(gameActionIdMapping.DomainId), ActionType.Save);
            DeleteShotSaveIfExists(save, false, deletedTimeUtc);
        }
        else if (actionMessage.ActionType == ActionType.Foul)
        {
            DeleteFoulWon(gameActionIdMapping, deletedTimeUtc);
        }
        else if (actionMessage.ActionType == ActionType.KeeperChange)
        {
            RecalculateGoalKeeperStatistics(actionMessage.Id, deletedTimeUtc);
        }
        LogDeletedMessage(actionMessage, deletedTimeUtc);
    }

    /// <summary>
    /// Logs the deletion of the child of the given type linked to the parent key; does nothing when
    /// no such child is stored.
    /// </summary>
    private void LogDeletedLinkedAction(DomainToDwhMappingKey parentKey, ActionType childActionType, DateTime deletedTimeUtc)
    {
        ActionMessage? childActionMessage = _gameActionMessages.GetLinkedMessageByParentActionId(parentKey, childActionType);
        if (childActionMessage is not null)
        {
            LogDeletedMessage(childActionMessage, deletedTimeUtc);
        }
    }

    /// <summary>
    /// Logs the deletion of the message mapped to the key; a key with no stored message is ignored.
    /// </summary>
    private void LogDeletedAction(DomainToDwhMappingKey mappingKey, DateTime deletedTimeUtc)
    {
        ActionMessage? actionMessage = _gameActionMessages.GetByDomainId(mappingKey);
        if (actionMessage is not null)
        {
            LogDeletedMessage(actionMessage, deletedTimeUtc);
        }
    }
    #endregion

    #region Allocate Actions

    /// <summary>
    /// Reassigns the action to the player and logs the change as a system edit, which also
    /// recomputes the side from the team number.
    /// </summary>
    public void AllocateActionToPlayer(int domainActionId, int playerId, DateTime utcEventTime)
    {
        ActionMessage actionMessage = GetActionMessage(domainActionId);
        actionMessage.PlayerId = playerId;
        LogUpdatedMessage(actionMessage, utcEventTime);
    }
        
    #endregion

    #region attacking direction

    /// <summary>
    /// Only stores the new directions; messages already logged keep their sides until they are next
    /// logged.
    /// </summary>
    public void UpdateAttackingDirection(Side newTeamOneAttackDirection, Side newTeamTwoAttackDirection)
    {
        _teamOneAttackDirection = newTeamOneAttackDirection;
        _teamTwoAttackDirection = newTeamTwoAttackDirection;
    }
        
    /// <summary>
    /// After storing the new directions, flips the pitch area of every message in the given period
    /// number and type and logs each one as a user edit. The side set here from the team number is
    /// set again inside LogEditedMessage by the period-aware lookup.
    /// </summary>
    public void UpdateAttackingDirection(Side newTeamOneAttackDirection, Side newTeamTwoAttackDirection, Phase phase, DateTime switchTimeUtc)
    {
        UpdateAttackingDirection(newTeamOneAttackDirection, newTeamTwoAttackDirection);
            
        foreach (ActionMessage actionMessage in _gameActionMessages.Where(m => m.Period == phase.Number && m.PeriodType == phase.Type))
        {
            actionMessage.Area = actionMessage.Area.Opposite();
            SetCurrentSide(actionMessage);
            LogEditedMessage(actionMessage, switchTimeUtc);
        }
    }

    #endregion

    #region Capture Status

    /// <summary>
    /// Compares the notified set of unreliable stats with the stored one using flag arithmetic.
    /// Example: stored A|B, notified B|C gives newly unreliable C and back-to-reliable A, so one
    /// Unreliable message for C and one Reliable message for A are published. An unchanged set
    /// publishes nothing. The stored set is replaced before publishing.
    /// </summary>
    public void UpdateCaptureStatus(StatsTypes notifiedUnreliableStats, GameTime gameTime, DateTime utcEventTime)
    {
        StatsTypes newlyUnreliableStats = notifiedUnreliableStats & ~_unreliableStats;
        StatsTypes returnedToBeingReliableStats = _unreliableStats & ~notifiedUnreliableStats;
        _unreliableStats = notifiedUnreliableStats;

        if (newlyUnreliableStats != StatsTypes.None)
        {
            PublishCaptureStatus(ActionSubtype.Unreliable, newlyUnreliableStats);
        }

        if (returnedToBeingReliableStats != StatsTypes.None)
        {
            PublishCaptureStatus(ActionSubtype.Reliable, returnedToBeingReliableStats);
        }

        // Builds a capture-status message whose qualifiers are the translated stat types and logs
        // it without a mapping key.
        void PublishCaptureStatus(ActionSubtype captureStatus, StatsTypes statsTypes)
        {
            ActionMessage message = Extensions.CreateMessage(ActionType.CaptureStatus, captureStatus, gameTime, utcEventTime);
            message.Qualifiers = EventTranslator.Translate(statsTypes)
                .Select(q => new Qualifier(q)).ToList();
            LogCreatedMessage(message);
        }
    }
        
    #endregion

    #region Risks

    /// <summary>
    /// Checks the no-team, team-one and team-two risk sets in that order; only a team whose set
    /// differs gets a new Risk message.
    /// </summary>
    public void UpdateRiskState(RiskStatus updatedStatus, GameTime gameTime, DateTime actualTimeUtc)
    {
        foreach (TeamId teamId in new[] { TeamId.None, TeamId.TeamOne, TeamId.TeamTwo })
        {
            UpdateRisks(teamId);
        }

        // Returns early when the stored set compares equal with ==. Otherwise the new set is
        // stored and the message lists the whole new set, not only the added or removed risks.
        void UpdateRisks(TeamId teamId)
        {
            ReadOnlySet<ActionQualifierName> updatedRisks = updatedStatus[teamId];
            if (riskStatus[teamId] == updatedRisks)
                return;
                
            riskStatus[teamId] = updatedRisks;
            ActionMessage message = Extensions.CreateMessage(ActionType.Risk, gameTime, actualTimeUtc, teamId);
            message.Qualifiers = updatedRisks.Select(q => new Qualifier(q)).ToList();
            LogCreatedMessage(message);
        }
    }
        
    /// <summary>
    /// Logs a VAR risk Off message that has no team and no qualifiers.
    /// </summary>
    public void ClearVarRisk(GameTime gameTime, DateTime actualTimeUtc)
    {
        ActionMessage message = Extensions.CreateMessage(ActionType.VarRisk, ActionSubtype.Off, gameTime, actualTimeUtc);
        LogCreatedMessage(message);
    }

    /// <summary>
    /// Logs a VAR risk On message for the team; a qualifier is added only when the risk type is not
    /// None.
    /// </summary>
    public void UpdateVarRiskState(VarRiskType varRiskType, TeamId teamId, GameTime gameTime, DateTime actualTimeUtc)
    {
        ActionMessage message = Extensions.CreateMessage(ActionType.VarRisk, ActionSubtype.On, gameTime, actualTimeUtc, teamId);
        if (varRiskType != VarRiskType.None)
        {
            message.AddQualifier(EventTranslator.Translate(varRiskType));
        }
        LogCreatedMessage(message);
    }

    #endregion

    #region Message Logging

    /// <summary>
    /// Logs a message that has no domain mapping key. Scores and side are stamped first, and the
    /// instance returned by the store is the one registered in the sequence log.
    /// </summary>
    private void LogCreatedMessage(ActionMessage message)
    {
        SetCurrentScore(message);
        SetPenaltyShootoutScore(message);
        SetCurrentSide(message);

        message = _gameActionMessages.Add(message, null);
        AddSequenceMessage(message);
    }

    /// <summary>
    /// Wraps a plain domain id into a mapping key.
    /// </summary>
    private void LogCreatedMessage(ActionMessage message, int domainId)
    {
        LogCreatedMessage(message, new DomainToDwhMappingKey(domainId));
    }

    /// <summary>
    /// A ParentMessageId of 0 marks a top-level message. Otherwise the message is added as linked
    /// with insert false, so its inserted time is not stamped.
    /// </summary>
    private void LogCreatedAsParentOrLinkedMessage(ActionMessage message, DomainToDwhMappingKey mappingKey)
    {
        if (message.ParentMessageId == 0)
        {
            LogCreatedMessage(message, mappingKey);
        }
        else
        {
            LogCreatedLinkedMessage(message, mappingKey, insert:false);
        }
    }

    /// <summary>
    /// Same as the keyless overload, but the key is required by the guard and passed to the store
    /// so the message can later be found by domain id.
    /// </summary>
    private void LogCreatedMessage(ActionMessage message, DomainToDwhMappingKey mappingKey)
    {
        Guard.ArgumentNotNull(mappingKey, nameof(mappingKey));
            
        SetCurrentScore(message);
        SetPenaltyShootoutScore(message);
        SetCurrentSide(message);

        message = _gameActionMessages.Add(message,mappingKey);
        AddSequenceMessage(message);
    }

    /// <summary>
    /// Positions the new message before or after the stored action with the given domain id instead
    /// of appending it.
    /// </summary>
    private void LogCreatedAfterOrBeforeMessage(ActionMessage message, DomainToDwhMappingKey mappingKey, int relativeToDomainActionWithId, RelativeOrder relativeOrder)
    {
        SetCurrentScore(message);
        SetPenaltyShootoutScore(message);
        SetCurrentSide(message);
            
        message = _gameActionMessages.Insert(message, mappingKey, relativeToDomainActionWithId, relativeOrder);
        AddSequenceMessage(message);
    }

    /// <summary>
    /// Logs a linked message with no mapping key and always stamps its inserted time.
    /// </summary>
    private void LogCreatedLinkedMessage(ActionMessage message, int orderNumberOffset = 1)
    {
        LogCreatedLinkedMessage(message, null, orderNumberOffset, true);
    }

    /// <summary>
    /// When insert is true, the inserted time is the message's actual time converted to UTC. The
    /// order-number offset decides where the linked message is placed in the store.
    /// </summary>
    private void LogCreatedLinkedMessage(ActionMessage message, DomainToDwhMappingKey mappingKey, int orderNumberOffset = 1, bool insert = true)
    {
        SetCurrentScore(message);
        SetPenaltyShootoutScore(message);
        SetCurrentSide(message);
        if(insert)
            message.SetInsertedTime(message.TimeActual.ToUniversalTime());
            
        message = _gameActionMessages.AddLinked(message, mappingKey, orderNumberOffset);
        AddSequenceMessage(message);
    }

    /// <summary>
    /// Adds a parent ahead of an already stored child identified by childMappingKey, stamping the
    /// inserted time from the actual time when insert is true.
    /// </summary>
    private void LogCreatedParentBeforeChildMessage(ActionMessage parentMessage, DomainToDwhMappingKey mappingKey, DomainToDwhMappingKey childMappingKey, bool insert, int orderNumberOffset = 1)
    {
        SetCurrentScore(parentMessage);
        SetPenaltyShootoutScore(parentMessage);
        SetCurrentSide(parentMessage);
        if(insert)
            parentMessage.SetInsertedTime(parentMessage.TimeActual.ToUniversalTime());
            
        parentMessage = _gameActionMessages.AddParentBeforeChild(parentMessage, mappingKey, childMappingKey, orderNumberOffset);
        AddSequenceMessage(parentMessage);
    }

    /// <summary>
    /// Marks the change as a system edit and derives the side from the team number only.
    /// </summary>
    private void LogUpdatedMessage(ActionMessage actionMessage, DateTime editedTimeUtc)
    {
        UpdateActionMessage(actionMessage, editedTimeUtc, m =>
        {
            m.IsSystemEdit = true;
            SetCurrentSide(m);
        });
    }

    /// <summary>
    /// Marks the change as a user edit, confirms a possible confirmable action, and derives the
    /// side from team, period number and period type.
    /// </summary>
    private void LogEditedMessage(ActionMessage message, DateTime editedTimeUtc)
    {
        UpdateActionMessage(message, editedTimeUtc, m =>
        {
            ConfirmAction(m);
            m.IsSystemEdit = false;
            m.Side = GetTeamSide(message.TeamNumber, message.Period, message.PeriodType);
        });
    }

    /// <summary>
    /// The update callback runs first, so its changes exist before the edit time and current scores
    /// are stamped. The message is then written back to the store and registered.
    /// </summary>
    private void UpdateActionMessage(ActionMessage actionMessage, DateTime editedTimeUtc, Action<ActionMessage> update)
    {
        update(actionMessage);
            
        actionMessage.SetEditedTime(editedTimeUtc.ToUniversalTime());
        SetCurrentScore(actionMessage);
        SetPenaltyShootoutScore(actionMessage);
            
        _gameActionMessages.Update(actionMessage);
        AddSequenceMessage(actionMessage);
    }

    /// <summary>
    /// Inserts relative to another action's mapping key. Unlike the id-based overload, it confirms
    /// the action.
    /// </summary>
    private void LogInsertedMessage(ActionMessage message, DateTime insertedTimeUtc, DomainToDwhMappingKey insertedActionMappingKey, DomainToDwhMappingKey relativeToDomainActionMappingKey, RelativeOrder relativeOrder)
    {
        message.SetInsertedTime(insertedTimeUtc.ToUniversalTime());
        ConfirmAction(message);
        SetCurrentScore(message);
        SetPenaltyShootoutScore(message);
        message.Side = GetTeamSide(message.TeamNumber, message.Period, message.PeriodType);
            
        message = _gameActionMessages.Insert(message, insertedActionMappingKey, relativeToDomainActionMappingKey, relativeOrder);
            
        AddSequenceMessage(message);
    }

    /// <summary>
    /// Inserts relative to a domain action id without confirming the action.
    /// </summary>
    private void LogInsertedMessage(ActionMessage message, DateTime insertedTimeUtc, DomainToDwhMappingKey insertedActionMappingKey, int relativeToDomainActionWithId, RelativeOrder relativeOrder)
    {
        message.SetInsertedTime(insertedTimeUtc.ToUniversalTime());
        SetCurrentScore(message);
        SetPenaltyShootoutScore(message);
        message.Side = GetTeamSide(message.TeamNumber, message.Period, message.PeriodType);
            
        message = _gameActionMessages.Insert(message, insertedActionMappingKey, relativeToDomainActionWithId, relativeOrder);
            
        AddSequenceMessage(message);
    }

    /// <summary>
    /// Expects the key to resolve to a stored message; LogDeletedMessageIfExists is the variant
    /// that tolerates a missing one.
    /// </summary>
    private void LogDeletedMessage(DomainToDwhMappingKey key,DateTime deletedTimeUtc)
    {
        LogDeletedMessage(GetActionMessage(key), deletedTimeUtc);
    }

    private void LogDeletedMessageIfExists(DomainToDwhMappingKey key, DateTime deletedTimeUtc)
    {
        ActionMessage? message = GetActionMessage(key);
        if (message is not null)
        {
            LogDeletedMessage(message, deletedTimeUtc);
        }
    }

    private void LogDeletedLinkedMessageIfExists(int domainId, ActionType linkedActionType, DateTime deletedTimeUtc)
    {
        ActionMessage? message = _gameActionMessages.GetLinkedMessageByParentActionId(new DomainToDwhMappingKey(domainId), linkedActionType);
        if (message is not null)
        {
            LogDeletedMessage(message, deletedTimeUtc);
        }
    }

    /// <summary>
    /// Removes the message from the store by Id first, then stamps the deletion time and current
    /// scores, and still registers it so the sequence log records the deletion.
    /// </summary>
    private void LogDeletedMessage(ActionMessage message, DateTime deletedTimeUtc)
    {
        _gameActionMessages.Remove(message.Id);
        message.SetDeletedTime(deletedTimeUtc.ToUniversalTime());
        SetCurrentScore(message);
        SetPenaltyShootoutScore(message);
        AddSequenceMessage(message);
    }

    /// <summary>
    /// Deletes the given messages in array order, all with the same deletion time.
    /// </summary>
    private void LogDeletedMessages(DateTime deleteDateTime, params ActionMessage[] messages)
    {
        messages.ForEach(m => LogDeletedMessage(m, deleteDateTime));
    }
        
    /// <summary>
    /// Confirms only when the action type is confirmable and the message is still marked as
    /// possible.
    /// </summary>
    private void ConfirmAction(ActionMessage actionMessage)
    {
        if (actionMessage.ActionType.IsConfirmableActionType() && actionMessage.IsPossible)
            actionMessage.Confirm();
    }
        
    /// <summary>
    /// Scores are stored on the message as strings of the current team score fields.
    /// </summary>
    private void SetCurrentScore(ActionMessage actionMessage)
    {
        actionMessage.TeamOneScore = _teamOneScore.ToString();
        actionMessage.TeamTwoScore = _teamTwoScore.ToString();
    }
    /// <summary>
    /// Side comes from the team number alone, without regard to period.
    /// </summary>
    private void SetCurrentSide(ActionMessage actionMessage)
    {
        actionMessage.Side = GetTeamSide(actionMessage.TeamNumber);
    }
    private ActionMessage GetActionMessage(int gameActionDomainId)
    {
        return GetActionMessage(new DomainToDwhMappingKey(gameActionDomainId));
    }

    private ActionMessage? GetActionMessage(DomainToDwhMappingKey mappingKey)
    {
        return _gameActionMessages.GetByDomainId(mappingKey);
    }

    private ActionMessage[] GetActionMessagesByDomainId(int gameActionDomainId)
    {
        return _gameActionMessages.GetAllByDomainId(gameActionDomainId);
    }

    /// <summary>
    /// Returns every mapping key recorded for a domain id; DeleteGameAction resolves each of them
    /// to a message.
    /// </summary>
    private DomainToDwhMappingKey[] GetDomainIdMappings(int gameActionDomainId)
    {
        return _gameActionMessages.GetDomainIdMappings(gameActionDomainId);
    }

    private void AddSequenceMessage(QuadeTra.LiveStats.DataWarehouse.LiveStream.DataContracts.IdMessageBase message)
    {
        _sequenceLog.RegisterMessage(message);
    }
    #endregion

    #region Score

    /// <summary>
    /// Recomputes the in-game score from the calculator for this fixture. It must run before a
    /// message is logged for that message to carry the new score.
    /// </summary>
    private void UpdateScore()
    {
        Stats stats = _scoreCalculator.GetInGameScore(FixtureId);
            
        _teamOneScore = stats.TeamOneStats;
        _teamTwoScore = stats.TeamTwoStats;
    }

    /// <summary>
    /// Recomputes the shootout score the same way; it is kept separately from the in-game score.
    /// </summary>
    private void UpdatePenaltyShootoutScore()
    {
        Stats stats = _scoreCalculator.GetPenaltyShootoutScore(FixtureId);
            
        _teamOnePenaltyShootoutScore = stats.TeamOneStats;
        _teamTwoPenaltyShootoutScore = stats.TeamTwoStats;
    }
        
    /// <summary>
    /// The penalty shootout score is stored in the message's secondary score fields.
    /// </summary>
    private void SetPenaltyShootoutScore(ActionMessage actionMessage)
    {
        actionMessage.TeamOneSecondaryScore = _teamOnePenaltyShootoutScore.ToString();
        actionMessage.TeamTwoSecondaryScore = _teamTwoPenaltyShootoutScore.ToString();
    }
        
    #endregion

    #region Attacking direction

    /// <summary>
    /// Team number 1 maps to team one's direction and 2 to team two's; null or any other number
    /// gives Side.None.
    /// </summary>
    private Side GetTeamSide(int? teamNumber)
    {
        return teamNumber switch
        {
            1 => _teamOneAttackDirection,
            2 => _teamTwoAttackDirection,
            _ => Side.None
        };
    }
    /// <summary>
    /// Same mapping keyed by TeamId; TeamId.None and any other value give Side.None.
    /// </summary>
    private Side GetTeamSide(TeamId teamId)
    {
        return teamId switch
        {
            TeamId.TeamOne => _teamOneAttackDirection,
            TeamId.TeamTwo => _teamTwoAttackDirection,
            _ => Side.None
        };
    }
    #endregion

}

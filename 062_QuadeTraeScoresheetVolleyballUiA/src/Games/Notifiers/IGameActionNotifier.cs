/*
 * Contract for pushing changes in a game's action log, scoreboard and notes out to listeners.
 * Every method takes a NotifierContext, and action updates come singly or as an array.
 */
using System;
using QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models;
using QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.ActionLogging;
using QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.Setup;
using Scoreboard = QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.Scoreboard;

namespace QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Notifiers;

public interface IGameActionNotifier
{
    /// <summary>
    /// afterId is nullable, so an action can be announced with no preceding action to place it
    /// after.
    /// </summary>
    void NotifyGameActionAddedAfter(NotifierContext context, Guid? afterId, GameAction gameAction);

    void NotifyGameActionUpdated(NotifierContext context, GameAction gameAction);
    
    void NotifyGameActionsUpdated(NotifierContext context, GameAction[] gameActions);

    void NotifyGameActionDeleted(NotifierContext context, GameAction gameAction);

    void NotifyGamesetEnded(NotifierContext context);
    
    void NotifyScoreboardChanged(NotifierContext context, Scoreboard scoreboard);

    void NotifyGameInterrupted(NotifierContext context, InterruptionType? interruptionType);

    void NotifyScoreReliabilityChanged(NotifierContext context, ScoreReliabilityType scoreReliabilityType);

    void NotifyGameNoteAdded(NotifierContext context, GameNote gameNote);

    void NotifyGameNoteUpdated(NotifierContext context, GameNote gameNote);

    /// <summary>
    /// Deleting a note sends only its Guid, whereas deleting an action sends the whole GameAction.
    /// </summary>
    void NotifyGameNoteDeleted(NotifierContext context, Guid id);
}

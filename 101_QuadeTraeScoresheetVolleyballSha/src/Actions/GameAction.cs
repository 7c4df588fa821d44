/*
 * Provides the common base for every logged game action. Identity, timestamp and game set number
 * are fixed at construction, while ActionNumber, CourtState, Score and the flags are assigned
 * afterwards. Subclasses supply Type and may override IsWorkflowFinished and GetPlayerIds, which
 * default to true and to no players.
 */
using System;
using System.Collections.Generic;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions.Interfaces;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Models;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions;

public abstract class GameAction : IGameAction
{
    protected GameAction(Guid id, DateTime time, int gamesetNumber)
    {
        Id = id;
        Time = time;
        GamesetNumber = gamesetNumber;
    }

    public abstract ActionType Type { get; }
    public DateTime Time { get; }
    public int GamesetNumber { get; }
    public bool IsTiebreak { get; set; }
    public TimeSpan GamesetClock { get; set; }
    public bool IsUserFlagged { get; set; }
    public int ActionNumber { get; set; }
    public virtual bool IsWorkflowFinished => true;
    public virtual IEnumerable<int> GetPlayerIds(TeamId teamId)
    {
        return Array.Empty<int>();
    }
    public Guid Id { get; set; }
    /// <summary>
    /// CourtState and Score are not set by the constructor and stay null until assigned.
    /// </summary>
    public CourtState CourtState { get; set; }
    public Score Score { get; set; }
}

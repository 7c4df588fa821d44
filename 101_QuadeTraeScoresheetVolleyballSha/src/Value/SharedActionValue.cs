/*
 * Root aggregate for one fixture. It owns the action log, court state, set, setup and score
 * values, and each sub-value gets a back reference to this object so it can reach the others.
 * Generic action lookups are forwarded to the action log. Rebootstrapping throws away all
 * sub-values and builds fresh ones.
 */
using System;
using System.Collections.Generic;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions.Interfaces;
using QuadeTra.LiveStats.Aggregation;

namespace QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Value;

public class SharedActionValue : AggregatedValueBase, ISharedActionValue
{
    public SharedActionValue(string fixtureId)
    {
        FixtureId = fixtureId;
        Initialize();
    }

    public ActionLogValue ActionLog { get; set; }
    public CourtStateValue CourtState { get; set; }
    public GamesetValue Gameset { get; set; }
    public SetupValue Setup { get; set; }
    public GameScoreValue GameScore { get; set; }

    public T GetGameAction<T>(Guid id) where T : IGameAction
    {
        return ActionLog.GetGameAction<T>(id);
    }

    public List<T> GetGameActions<T>() where T : IGameAction
    {
        return ActionLog.GetGameActions<T>();
    }

    public override void StartRebootstrapping()
    {
        base.StartRebootstrapping();
        // Every sub-value is replaced, so references held to the old instances no longer see later
        // updates.
        Initialize();
    }

    private void Initialize()
    {
        // GameScoreValue only stores the reference in its constructor, so it can be created before
        // ActionLog.
        GameScore = new GameScoreValue(this);
        GameScore.Initialize();
        ActionLog = new ActionLogValue(this);
        ActionLog.Initialize();
        CourtState = new CourtStateValue(this);
        Gameset = new GamesetValue(this);
        Gameset.Initialize();
        Setup = new SetupValue();
        Setup.Initialize();
    }

    /// <summary>
    /// These explicit implementations expose the base class's rebootstrapping flag and last event
    /// sequence number through the interface.
    /// </summary>
    bool ISharedActionValue.IsRebootstrapping => base.IsRebootstrapping;
    int ISharedActionValue.LastEventSequenceNo => base.LastEventSequenceNo;
}

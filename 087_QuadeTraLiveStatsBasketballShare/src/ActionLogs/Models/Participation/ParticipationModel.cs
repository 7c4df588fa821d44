/*
 * Tracks which player ids took part for each team, keeping them in two private hash sets exposed
 * as read-only views, plus a confirmation flag. Callers change the sets one id at a time with
 * AddParticipation and RemoveParticipation, or replace both at once with EditPlayers;
 * SetInGameTime moves the action's timestamp. The action owns no children.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common.ActionBase;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common.Time;
using TeamId = QuadeTra.LiveStats.Basketball.DataContracts.TeamIdDto;

namespace QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Participation;

[DataContract]
public sealed class ParticipationModel : ParentGameAction, IConfirmableGameAction
{
    /// <summary>
    /// Hash sets drop duplicate ids. Both constructors copy the given arrays, so later changes to
    /// the caller's arrays do not reach the model.
    /// </summary>
    private HashSet<long> _team1Players;
    private HashSet<long> _team2Players;

    /// <summary>
    /// Returns the live set, not a copy: later Add or Remove calls show through a reference already
    /// obtained, but after EditPlayers that reference still points to the old set.
    /// </summary>
    [DataMember(IsRequired = true, Name = "team1Participants")]
    public IReadOnlySet<long> Team1Players => _team1Players;

    [DataMember(IsRequired = true, Name = "team2Participants")]
    public IReadOnlySet<long> Team2Players => _team2Players;

    [DataMember(IsRequired = true, Name = "actionType")]
    public override ActionType ActionType => ActionType.Participation;

    [DataMember(IsRequired = true, Name = "isConfirmed")]
    public bool IsConfirmed { get; set; }

    public ParticipationModel(int id, InGameTimeModel inGameTime)
        : this(id, inGameTime, [], [])
    {
    }

    public ParticipationModel(int id, InGameTimeModel inGameTime, long[] team1Players, long[] team2Players)
    {
        Id = id;
        InGameTime = inGameTime;
        _team1Players = team1Players.ToHashSet();
        _team2Players = team2Players.ToHashSet();
    }

    public override IEnumerable<ChildGameAction> GetChildren()
    {
        yield break;
    }

    public override void RemoveChild(ChildGameAction action)
    {
    }

    public void AddParticipation(long playerId, TeamId teamId)
    {
        // Team values other than Team1 and Team2 fall through the switch and are ignored; adding
        // an id already present leaves the set unchanged.
        switch (teamId)
        {
            case TeamId.Team1:
                _team1Players.Add(playerId);
                break;
            case TeamId.Team2:
                _team2Players.Add(playerId);
                break;
        }
    }

    public void RemoveParticipation(long playerId, TeamId teamId)
    {
        switch (teamId)
        {
            case TeamId.Team1:
                _team1Players.Remove(playerId);
                break;
            case TeamId.Team2:
                _team2Players.Remove(playerId);
                break;
        }
    }

    public void SetInGameTime(InGameTimeModel inGameTime)
    {
        InGameTime = inGameTime;
    }

    public void EditPlayers(IEnumerable<long> team1Players, IEnumerable<long> team2Players)
    {
        _team1Players = team1Players.ToHashSet();
        _team2Players = team2Players.ToHashSet();
    }
}

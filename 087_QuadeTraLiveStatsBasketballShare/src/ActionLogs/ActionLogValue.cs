/*
 * Keeps one fixture's ordered log of game actions and its three team models, and edits that order.
 * Actions can be appended, inserted before or after a target, moved, or soft-deleted by flag.
 * Insert and move treat a parent action's children as following it, so new entries land after a
 * parent's last child and a moved parent takes its children along. List queries skip disabled
 * actions unless asked not to, while single lookups and id-range filters do not. Filter builds a
 * new log over the same action and team objects. Reset clears everything and runs on construction
 * and before re-bootstrapping.
 */
using QuadeTra.LiveStats.Aggregation;
using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common.ActionBase;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common.Team;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Utils;
using QuadeTra.LiveStats.Core;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs;

public sealed class ActionLogValue : AggregatedValueBase
{
    /// <summary>
    /// Looked up by action id (indexer, Previous, Next, AddAfter, AddBefore) and also enumerated in
    /// log order.
    /// </summary>
    private readonly KeyedList<int, GameAction> _actions = new KeyedList<int, GameAction>();
    /// <summary>
    /// Holds Team1, Team2 and Unspecified once InitializeTeams runs; GetTeam throws for any other
    /// id.
    /// </summary>
    private readonly List<TeamModel> _teams = new List<TeamModel>();

    public long Team1InitialJumpBallPlayerId { get; set; }

    public long Team2InitialJumpBallPlayerId { get; set; }

    public ActionLogValue(string fixtureId)
    {
        FixtureId = fixtureId;

        Reset();
    }

    public override void StartRebootstrapping()
    {
        // Local state is cleared before the base re-bootstrap runs.
        Reset();
        base.StartRebootstrapping();
    }

    public void Reset()
    {
        _actions.Clear();
        // New team objects are built rather than emptied, so copies made earlier by Filter keep
        // the old ones.
        InitializeTeams();
        Team1InitialJumpBallPlayerId = 0;
        Team2InitialJumpBallPlayerId = 0;
    }

    public void AddGameAction(GameAction gameAction, out int? previousActionId)
    {
        // Read before adding, so it is the id of the action the new one follows, or null when the
        // log was empty.
        previousActionId = _actions.Last?.Id;
        _actions.Add(gameAction);
    }

    public void AddAfter(int parentId, GameAction action)
    {
        _actions.AddAfter(parentId, action);
    }

    public GameAction GetGameAction(int id)
    {
        // Throws when no action has the id; disabled actions are still found.
        return _actions.First(x => x.Id == id);
    }

    public GameAction? GetPreviousGameAction(int id)
    {
        return _actions.Previous(id);
    }

    public GameAction? GetNextGameAction(int id)
    {
        return _actions.Next(id);
    }

    public T? GetGameAction<T>(int id) where T : GameAction
    {
        // Null when the id is missing or belongs to another action type.
        return _actions.OfType<T>().FirstOrDefault(x => x.Id == id);
    }

    public T GetGameActionOrThrow<T>(int id) where T : GameAction
    {
        // Unlike the nullable overload, a wrong type throws here.
        return _actions[id] as T
                 ?? throw new InvalidOperationException($"Action with ID {id} is not of type {typeof(T).Name}");
    }

    public T? GetGameAction<T>(Func<T, bool> predicate) where T : GameAction
    {
        return _actions.OfType<T>().FirstOrDefault(predicate);
    }

    public List<T> GetGameActions<T>() where T : GameAction
    {
        return [.. _actions.OfType<T>().Where(x => !x.IsDisabled)];
    }

    public List<T> GetGameActions<T>(Func<T, bool> predicate, bool includeDisabled = false) where T : GameAction
    {
        // With includeDisabled set, disabled actions that match the predicate are kept too.
        return [.. _actions.OfType<T>().Where(x => predicate(x) && (includeDisabled || !x.IsDisabled))];
    }

    /// <summary>
    /// Soft delete: the action stays in the log with IsDisabled set. A disabled child is also
    /// detached from its parent, whose edited and updated stamps take eventTime.
    /// </summary>
    public void DisableGameAction(int id, out GameAction deletedGameAction, DateTime eventTime)
    {
        deletedGameAction = _actions[id];
        deletedGameAction.IsDisabled = true;

        // For a steal, the turnover's RemoveChild clears Steal and sets NoSteal.
        if (deletedGameAction is ChildGameAction child && _actions[child.ParentId] is ParentGameAction parent)
        {
            parent.RemoveChild(child);
            parent.Metadata.EditedUtc = eventTime;
            parent.Metadata.UpdatedUtc = eventTime;
        }
    }

    /// <summary>
    /// Places the action after targetId, or after the target's last child when the target is a
    /// parent, then puts the action's own children right after it in their original order.
    /// </summary>
    public void MoveGameAction(int targetId, int actionId,
                               out GameAction actionMoved, out IEnumerable<GameAction> childActionsMoved)
    {
        actionMoved = _actions[actionId];
        var previousId = targetId;

        var childrenArray = (actionMoved as ParentGameAction)?.GetChildren().ToArray();
        // Reversed because each child is added directly after the moved action below.
        childActionsMoved = childrenArray?.Reverse() ?? [];

        // Removed first, so targetId must name a different action that stays in the log.
        _actions.Remove(actionMoved.Id);

        // Going past the target parent's last child keeps that child directly after its parent.
        if (_actions[targetId] is ParentGameAction targetParent)
        {
            var lastNestedCorrectionReceived = targetParent.GetChildren().LastOrDefault();
            if (lastNestedCorrectionReceived != null)
            {//Check for sub-sub corrections
                previousId = lastNestedCorrectionReceived.Id;
            }
        }

        _actions.AddAfter(previousId, actionMoved);

        if (childrenArray == null)
        {
            return;
        }

        // Children leave their old positions before being re-added after the moved action.
        foreach (var child in childrenArray)
        {
            _actions.Remove(child.Id);
        }

        // Example: with children c1,c2,c3 added as c3, c2, c1, each right after the moved action,
        // the result is moved,c1,c2,c3.
        foreach (var child in childActionsMoved)
        {
            _actions.AddAfter(actionMoved.Id, child);
        }
    }

    /// <summary>
    /// With After, the action goes after the target, or after the target parent's last child, and
    /// that id is reported. With Before, the id now preceding the action is reported, or null if
    /// nothing precedes it.
    /// </summary>
    public void InsertGameAction(GameAction action, int targetId, RelativeOrderDto order, out int? previousActionId)
    {
        if (order == RelativeOrderDto.After)
        {
            if (_actions[targetId] is ParentGameAction parent)
            {
                targetId = parent.GetChildren().LastOrDefault()?.Id ?? targetId;
            }

            _actions.AddAfter(targetId, action);
            previousActionId = targetId;
        }
        else
        {
            _actions.AddBefore(targetId, action);
            previousActionId = _actions.Previous(action.Id)?.Id;
        }
    }

    /// <summary>
    /// Example: with ids 1..5, from 2 to 4 copies 2,3,4. A null or never-reached actionIdTo runs to
    /// the end, and disabled actions are kept.
    /// </summary>
    public ActionLogValue Filter(int? actionIdFrom, int? actionIdTo)
    {
        // An empty log has no First to default to, so an empty copy is returned directly.
        if (_actions.Count == 0)
        {
            return CopyActionLog([]);
        }

        var actions = _actions
                      .EnumerateFrom(actionIdFrom ?? _actions.First.Id)
                      .TakeWhileIncludingLast(a => !actionIdTo.HasValue || a.Id != actionIdTo)
                      .ToList();

        return CopyActionLog(actions);
    }

    public ActionLogValue Filter(PeriodTime timeFrom, PeriodTime timeTo)
    {
        // Both bounds are inclusive and only PeriodTime is compared, not the period number, so
        // enabled matches from different periods are all kept.
        var actions = _actions.Where(x => x.InGameTime.PeriodTime >= timeFrom &&
                                                                    x.InGameTime.PeriodTime <= timeTo &&
                                                                    !x.IsDisabled);
        return CopyActionLog(actions);
    }

    public TeamModel GetTeam(TeamIdDto id)
    {
        // Throws when no team model has the id.
        return _teams.First(x => x.Id == id);
    }

    public PlayerModel? GetPlayer(TeamIdDto teamId, long? playerId)
    {
        return GetTeam(teamId).Players.FirstOrDefault(x => x.Id == playerId);
    }

    public PersonModelBase? GetPerson(TeamIdDto teamId, PersonRoleDto role, long personId)
    {
        // Roles other than Player and TeamMember give null.
        return role switch
        {
            PersonRoleDto.Player => GetTeam(teamId).Players.FirstOrDefault(x => x.Id == personId),
            PersonRoleDto.TeamMember => GetTeam(teamId).Members.FirstOrDefault(x => x.Id == personId),
            _ => null
        };
    }

    public GameAction? GetFirstActionFromPeriod(int period, bool isOvertime)
    {
        // Finds the first action in log order for that period number and overtime flag, including
        // disabled ones.
        return _actions.FirstOrDefault(x => x.InGameTime.Period.Number == period &&
                                            x.InGameTime.Period.IsOvertime == isOvertime);
    }

    /// <summary>
    /// The copy shares action and team objects with this log, so changes made to a GameAction or
    /// TeamModel through either log show in both.
    /// </summary>
    private ActionLogValue CopyActionLog(IEnumerable<GameAction> gameActions)
    {
        var actionLog = new ActionLogValue(FixtureId);
        foreach (var gameAction in gameActions)
        {
            actionLog._actions.Add(gameAction);
        }

        // Replaces the teams the constructor built with this log's team objects.
        actionLog._teams.Clear();
        actionLog._teams.AddRange(_teams);

        return actionLog;
    }

    private void InitializeTeams()
    {
        var homeTeam = new TeamModel(TeamIdDto.Team1);
        var awayTeam = new TeamModel(TeamIdDto.Team2);
        var noTeam = new TeamModel(TeamIdDto.Unspecified);

        // The two playing teams reference each other as opponents; the Unspecified team is not
        // linked.
        homeTeam.Opponent = awayTeam;
        awayTeam.Opponent = homeTeam;

        _teams.Clear();
        _teams.AddRange([homeTeam, awayTeam, noTeam]);
    }
}

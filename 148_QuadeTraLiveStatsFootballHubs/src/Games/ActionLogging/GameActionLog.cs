/*
 * Stores the game's actions in a collection keyed by action id and its containers in a keyed list
 * keyed by container id, whose order is the log's order. Container ids come from a counter that
 * AddContainer and InsertContainer increment and only Clear resets. RemoveGameAction detaches an
 * action from its container but leaves the container in the log, while RemoveActionContainer
 * removes the container's actions and then the container itself. The methods built on First throw
 * InvalidOperationException when nothing matches, whereas the Find and FirstOrDefault ones return
 * null.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Actions;
using QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Containers;
using QuadeTra.LiveStats.Football.Hubs.Games.Models;

namespace QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging;

public class GameActionLog : IEnumerable<ActionContainer>
{
    private readonly GameActionCollection actions = new GameActionCollection();
    private readonly KeyedList<int, ActionContainer> containers = new KeyedList<int, ActionContainer>();
    /// <summary>
    /// Holds the last container id handed out. It is 0 while none has been assigned, so the first
    /// container gets id 1.
    /// </summary>
    private int lastContainerId;

    public void Clear()
    {
        lastContainerId = 0;
        containers.Clear();
        actions.Clear();
    }

    public void AddContainer(ActionContainer container)
    {
        Guard.ArgumentNotNull(container, nameof(container));
        // Any id already on the container is overwritten. The container is appended at the end of
        // the order.
        container.Id = ++lastContainerId;
        containers.Add(container);
    }

    public void AddAction<TGameAction>(TGameAction gameAction) where TGameAction : GameAction
    {
        actions.AddAction(gameAction);
    }

    /// <summary>
    /// The action builds its own container through WrapInContainer. The action is stored first,
    /// then the container is appended with a fresh id.
    /// </summary>
    internal void AddActionAndContainer<TGameAction>(TGameAction gameAction)
        where TGameAction : GameAction, IContainerMasterAction
    {
        actions.AddAction(gameAction);
        AddContainer(gameAction.WrapInContainer());
    }

    /// <summary>
    /// Each moved container is placed after the one moved before it, so the containers keep the
    /// order given. Moving [7, 5] after 3 yields 3, 7, 5; with null, 7 goes to the front and 5
    /// follows it.
    /// </summary>
    public void MoveActionContainersAfter(int? containerIdToMoveAfter, ICollection<ActionContainer> containersToMove)
    {
        int? containerId = containerIdToMoveAfter;
        foreach (ActionContainer actionContainer in containersToMove) {
            MoveContainer(containerId, actionContainer);
            containerId = actionContainer.Id;
        }
    }

    private void MoveContainer(int? containerIdToInsertAfter, ActionContainer containerToInsert)
    {
        // Placing a container after itself would remove its own anchor, so that case is skipped.
        if (containerIdToInsertAfter == containerToInsert.Id) {
            return;
        }
        // The container is removed before it is re-added, so it never appears twice in the list.
        containers.Remove(containerToInsert.Id);
        if (containerIdToInsertAfter.HasValue) {
            containers.AddAfter(containerIdToInsertAfter.Value, containerToInsert);
        } else {
            containers.AddFirst(containerToInsert);
        }
    }

    public ActionContainer GetContainer(int containerId)
    {
        return containers[containerId];
    }

    public ActionContainer GetPreviousContainer(int containerId)
    {
        return containers.Previous(containerId);
    }

    public IEnumerator<ActionContainer> GetEnumerator()
    {
        return containers.GetEnumerator();
    }

    public IEnumerable<TActionContainer> EnumerateFrom<TActionContainer>(ActionContainer container)
        where TActionContainer : ActionContainer
    {
        return containers.EnumerateFrom(container.Id).OfType<TActionContainer>();
    }

    internal IEnumerable<IScoringContainer> EnumerateScoringContainersFrom(ActionContainer container)
    {
        return containers.EnumerateFrom(container.Id).OfType<IScoringContainer>();
    }

    internal IEnumerable<IScoringContainer> EnumerateScoringContainers()
    {
        return containers.OfType<IScoringContainer>();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }

    public TActionContainer GetContainer<TActionContainer>() where TActionContainer : ActionContainer
    {
        return containers.OfType<TActionContainer>().First();
    }

    public TActionContainer[] GetContainers<TActionContainer>() where TActionContainer : ActionContainer
    {
        return containers.OfType<TActionContainer>().ToArray();
    }

    public TActionContainer[] GetContainers<TActionContainer>(Func<TActionContainer, bool> predicate)
        where TActionContainer : ActionContainer
    {
        return containers.OfType<TActionContainer>().Where(predicate).ToArray();
    }

    public TActionContainer GetContainer<TActionContainer>(Func<TActionContainer, bool> predicate)
        where TActionContainer : ActionContainer
    {
        return containers.OfType<TActionContainer>().First(predicate);
    }

    /// <summary>
    /// TContainer only has to be a class, so this can search by an interface a container
    /// implements. It returns null when nothing matches.
    /// </summary>
    public TContainer GetContainerAs<TContainer>(Func<TContainer, bool> predicate) where TContainer : class
    {
        return containers.OfType<TContainer>().FirstOrDefault(predicate);
    }

    public TAction GetAction<TAction>(int gameActionId) where TAction : GameAction
    {
        return actions.GetAction<TAction>(gameActionId);
    }

    public TAction TryGetAction<TAction>(int gameActionId) where TAction : GameAction
    {
        return actions.TryGetAction<TAction>(gameActionId);
    }

    public GameAction GetAction(int gameActionId)
    {
        return actions.GetAction(gameActionId);
    }

    public GameAction TryGetAction(int gameActionId)
    {
        return actions.TryGetAction(gameActionId);
    }

    public List<ActionContainer> GetContainers(bool reverse = false)
    {
        // ToList takes a snapshot, so callers can change the log while iterating over the result.
        IEnumerable<ActionContainer> enumerable = !reverse ? containers : containers.ReverseEnumerate();
        return enumerable.ToList();
    }

    public IEnumerable<ActionContainer> ReverseEnumerate()
    {
        return containers.ReverseEnumerate();
    }

    public IEnumerable<ActionContainer> ReverseEnumerateFrom(int containerId)
    {
        return containers.ReverseEnumerateFrom(containerId);
    }

    public IEnumerable<ActionContainer> EnumerateFrom(int containerId)
    {
        return containers.EnumerateFrom(containerId);
    }

    public TActionContainer FindContainer<TActionContainer>() where TActionContainer : ActionContainer
    {
        return containers.OfType<TActionContainer>().FirstOrDefault();
    }

    public TActionContainer FindContainer<TActionContainer>(Func<TActionContainer, bool> predicate)
        where TActionContainer : ActionContainer
    {
        return containers.OfType<TActionContainer>().FirstOrDefault(predicate);
    }

    public TActionContainer FindLastContainer<TActionContainer>() where TActionContainer : ActionContainer
    {
        // Reversing the order makes FirstOrDefault return the last container of the type.
        return containers.ReverseEnumerate().OfType<TActionContainer>().FirstOrDefault();
    }

    public TActionContainer FindLastContainer<TActionContainer>(Func<TActionContainer, bool> predicate)
        where TActionContainer : ActionContainer
    {
        return containers.ReverseEnumerate().OfType<TActionContainer>().FirstOrDefault(predicate);
    }

    public ActionContainer RemoveGameAction(int gameActionId)
    {
        // An unknown action id returns null instead of throwing.
        GameAction action = actions.TryGetAction(gameActionId);
        if (action != null) {
            return RemoveGameAction(action);
        }

        return null;
    }

    public ActionContainer RemoveGameAction(GameAction action)
    {
        if (action == null) {
            return null;
        }

        // This is the container the action belonged to, possibly null. It stays in the log even
        // when it becomes empty.
        ActionContainer container = action.Container;

        if (container is GameActionContainer gameActionContainer) {
            gameActionContainer.RemoveAction(action);
        }

        // Actions without an id are detached from their container but are not looked up in the
        // collection.
        if (action.Id.HasValue) {
            actions.RemoveAction(action.Id.Value);
        }

        return container;
    }

    public void RemoveActionContainer(ActionContainer container)
    {
        if (container is GameActionContainer gameActionContainer) {
            // The ids are copied into an array first because RemoveGameAction changes the
            // container's action set during the loop. Actions without an id are skipped.
            foreach (int actionId in gameActionContainer.GetActions().Where(a => a is {Id: {}}).Select(a => a.Id.GetValueOrDefault()).ToArray()) {
                RemoveGameAction(actionId);
            }
        }

        // The container leaves the order even when it is not a GameActionContainer.
        containers.Remove(container.Id);
    }

    public void InsertContainer(ActionContainer container, RelativePosition position)
    {
        Guard.ArgumentNotNull(container, nameof(container));
        // Gets a fresh id like AddContainer, but is placed relative to the existing container
        // named by position instead of at the end.
        container.Id = ++lastContainerId;

        AddContainerToPosition(container, position);
    }

    private void AddContainerToPosition(ActionContainer container, RelativePosition position)
    {
        if (position.Order == RelativeOrder.Before) {
            containers.AddBefore(position.ContainerId, container);
        } else {
            containers.AddAfter(position.ContainerId, container);
        }
    }
}

/*
 * Holds one ThrowIn and treats it as finished once both its pitch location and its taken details
 * are set. Removal by id clears the back-link and leaves the container empty, so GameTime becomes
 * null.
 */
using System;
using System.Collections.Generic;
using QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Actions;
using QuadeTra.LiveStats.Football.Hubs.Games.Models;
using QuadeTra.LiveStats.Football.Hubs.Games.Models.Clocks;
using QuadeTra.LiveStats.Football.Hubs.Games.Models.Containers;

namespace QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Containers;

internal class ThrowInContainer : GameActionContainer
{
    public override GameTime GameTime => this.ThrowIn?.GameTime;

    /// <summary>
    /// When ThrowIn is null, the null-conditional makes the first test false, and the second is
    /// never evaluated.
    /// </summary>
    public override bool IsWorkflowFinished => this.ThrowIn?.PitchLocation != null && this.ThrowIn.TakenDetails != null;

    public ThrowIn ThrowIn { get; private set; }

    public ThrowInContainer(ThrowIn throwIn)
    {
        (this.ThrowIn = throwIn).Container = this;
    }

    public override IEnumerable<GameAction> GetActions()
    {
        if (this.ThrowIn != null)
        {
            yield return this.ThrowIn;
        }
    }

    public override void RemoveAction(GameAction action)
    {
        if (this.ThrowIn != null && this.ThrowIn.Id == action.Id)
        {
            this.ThrowIn.Container = null;
            this.ThrowIn = null;
        }
    }

    public override Models.Containers.ActionContainer ToModel()
    {
        // After removal the model is built with a null ThrowIn.
        var container = new Models.Containers.ThrowInContainer()
        {
            Type = ContainerType.ThrowIn,
            ThrowIn = this.ThrowIn,
        };
        this.ToModel(container);
        return container;
    }
}

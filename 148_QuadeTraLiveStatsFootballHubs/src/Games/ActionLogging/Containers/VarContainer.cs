/*
 * Holds one Var review action; the workflow is finished, and the data complete, only once an
 * outcome has been recorded. Removal by id clears the back-link and empties the container.
 */
using System;
using System.Collections.Generic;
using QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Actions;
using QuadeTra.LiveStats.Football.Hubs.Games.Models;
using QuadeTra.LiveStats.Football.Hubs.Games.Models.Clocks;
using QuadeTra.LiveStats.Football.Hubs.Games.Models.Containers;

namespace QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Containers;

internal class VarContainer : GameActionContainer
{
    public override GameTime GameTime => this.Var?.GameTime;

    /// <summary>
    /// With no Var the chain yields a null bool?, and comparing it with true gives false rather
    /// than throwing.
    /// </summary>
    public override bool IsWorkflowFinished => this.Var?.Outcome.HasValue == true;

    public Var Var { get; private set; }

    public VarContainer(Var var)
    {
        (this.Var = var).Container = this;
    }

    /// <summary>
    /// Overrides with the same outcome test, so both properties always agree.
    /// </summary>
    public override bool IsDataComplete()
    {
        return this.Var?.Outcome.HasValue == true;
    }

    public override IEnumerable<GameAction> GetActions()
    {
        if (this.Var != null)
        {
            yield return this.Var;
        }
    }

    public override void RemoveAction(GameAction action)
    {
        if (this.Var == null || this.Var.Id != action.Id)
        {
            return;
        }

        this.Var.Container = null;
        this.Var = null;
    }

    public override Models.Containers.ActionContainer ToModel()
    {
        var container = new Models.Containers.VarContainer
        {
            Type = ContainerType.Var,
            Var = this.Var,
        };
        this.ToModel(container);
        return container;
    }
}

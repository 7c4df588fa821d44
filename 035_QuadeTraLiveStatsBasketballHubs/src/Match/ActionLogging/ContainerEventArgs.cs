using System;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ContainerViewModels;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging;

/// <summary>
/// An class containing container event args.
/// </summary>
public class ContainerEventArgs : EventArgs
{
    /// <summary>
    /// Action container that the event has affected.
    /// </summary>
    public ActionContainerViewModel Container { get; }

    /// <summary>
    /// Initializes a new instance of the <see cref="ContainerEventArgs"/> class.
    /// </summary>
    /// <param name="container">An action container that the event has affected.</param>
    public ContainerEventArgs(ActionContainerViewModel container)
    {
        // The container is required, so every derived event always carries one.
        Guard.ArgumentNotNull(container, nameof(container));

        Container = container;
    }
}

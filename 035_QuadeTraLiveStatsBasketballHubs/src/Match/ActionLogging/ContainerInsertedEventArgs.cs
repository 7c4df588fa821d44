using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ContainerViewModels;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging;

/// <summary>
/// An class containing container insert event args.
/// </summary>
public class ContainerInsertedEventArgs : ContainerEventArgs
{
    /// <summary>
    /// Position where that the container is inserted relative to the element specified by the reference container on the tree.
    /// </summary>
    public RelativePosition Position { get; }

    /// <summary>
    /// Initializes a new instance of the <see cref="ContainerInsertedEventArgs"/> class.
    /// </summary>
    /// <param name="container">An action container that the event has affected.</param>
    /// <param name="position">Position where that the container is inserted relative to the element specified by the reference container on the tree.</param>
    public ContainerInsertedEventArgs(
        ActionContainerViewModel container,
        RelativePosition position)
        : base(container)
    {
        // Position is stored as given and is read relative to the reference container in the tree.
        Position = position;
    }
}

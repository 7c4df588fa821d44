using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ContainerViewModels;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging;

/// <summary>
/// An class containing container removed event args.
/// </summary>
public class ContainerRemovedEventArgs : ContainerEventArgs
{
    /// <summary>
    /// Next action container next to the removed one.
    /// </summary>
    public ActionContainerViewModel Next { get; }

    /// <summary>
    /// Initializes a new instance of the <see cref="ContainerRemovedEventArgs"/> class.
    /// </summary>
    /// <param name="container">An action container that the event has affected.</param>
    /// <param name="next">Next action container next to the removed one.</param>
    public ContainerRemovedEventArgs(
        ActionContainerViewModel container,
        ActionContainerViewModel next)
        : base(container)
    {
        // Next is passed through as it is given.
        Next = next;
    }
}

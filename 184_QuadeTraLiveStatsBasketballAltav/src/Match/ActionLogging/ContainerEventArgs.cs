/*
 * Event arguments that carry an action container, which must not be null; the inserted variant
 * also carries the RelativePosition passed in at insertion.
 */
using System;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.ActionLogging.ContainerViewModels;

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.ActionLogging
{
    internal class ContainerEventArgs : EventArgs
    {
        public ActionContainerViewModel Container { get; private set; }

        public ContainerEventArgs(ActionContainerViewModel container)
        {
            // Rejecting null here lets handlers read Container without checking it.
            Guard.ArgumentNotNull(container, "container");

            Container = container;
        }
    }

    internal class ContainerInsertedEventArgs : ContainerEventArgs
    {
        public RelativePosition Position { get; private set; }

        public ContainerInsertedEventArgs(ActionContainerViewModel container, RelativePosition position) : base(container)
        {
            // Position is stored as given, with no validation.
            Position = position;
        }
    }
}

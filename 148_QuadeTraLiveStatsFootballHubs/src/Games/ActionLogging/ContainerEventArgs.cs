/*
 * Event payloads that carry an ActionContainer, with ContainerInsertedEventArgs adding the
 * RelativePosition given at construction. Both constructors pass the container through
 * Guard.ArgumentNotNull before storing it in the read-only Container property.
 */
using System;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Containers;

namespace QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging
{
    internal class ContainerEventArgs : EventArgs
    {
        public ActionContainer Container { get; }

        public ContainerEventArgs(ActionContainer container)
        {
            Guard.ArgumentNotNull(container, nameof(container));

            Container = container;
        }
    }

    internal class ContainerInsertedEventArgs : ContainerEventArgs
    {
        public RelativePosition Position { get; }

        public ContainerInsertedEventArgs(ActionContainer container, RelativePosition position) : base(container)
        {
            Position = position;
        }
    }
}

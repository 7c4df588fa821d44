/*
 * Notification that an action container was inserted. Besides the container and the correlation
 * and fixture ids, it carries a RelativePosition value describing where the container was placed.
 */
#region Using Directives

using System;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.ActionLogging;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.ActionLogging.ContainerViewModels;

#endregion

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.StateChangeNotifications
{
    public class ActionContainerInsertedEventArgs : ActionContainerEventArgs
    {

        public RelativePosition Position { get; }

        public ActionContainerInsertedEventArgs(Guid correlationId, string fixtureId, ActionContainerViewModel actionContainer, RelativePosition position)
            : base(correlationId, fixtureId, actionContainer)
        {
            Position = position;
        }
    }
}

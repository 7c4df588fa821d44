/*
 * Notification that an action container was removed, carrying the removed container along with the
 * correlation and fixture ids.
 */
#region Using Directives

using System;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.ActionLogging.ContainerViewModels;

#endregion

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.StateChangeNotifications
{
    public class ActionContainerRemovedEventArgs : ActionContainerEventArgs
    {

        public ActionContainerRemovedEventArgs(Guid correlationId, string fixtureId, ActionContainerViewModel actionContainer)
            : base(correlationId, fixtureId, actionContainer)
        {
        }
    }
}

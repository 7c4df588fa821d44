/*
 * Notification that an action container was added, carrying the container together with the
 * correlation and fixture ids held by the shared base.
 */
#region Using Directives

using System;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.ActionLogging.ContainerViewModels;

#endregion

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.StateChangeNotifications
{
    public class ActionContainerAddedEventArgs : ActionContainerEventArgs
    {
        public ActionContainerAddedEventArgs(Guid correlationId, string fixtureId, ActionContainerViewModel actionContainer)
            : base(correlationId, fixtureId, actionContainer)
        {
        }
    }
}

/*
 * Notification that an action container was updated, carrying the changed container along with the
 * correlation and fixture ids.
 */
#region Using Directives

using System;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.ActionLogging.ContainerViewModels;

#endregion

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.StateChangeNotifications
{
    public class ActionContainerUpdatedEventArgs : ActionContainerEventArgs
    {

        public ActionContainerUpdatedEventArgs(Guid correlationId, string fixtureId, ActionContainerViewModel actionContainer)
            : base(correlationId, fixtureId, actionContainer)
        {
        }
    }
}

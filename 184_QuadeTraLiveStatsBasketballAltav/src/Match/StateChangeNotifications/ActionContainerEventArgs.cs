/*
 * Base for match notifications about one action container. Its constructor is protected, so only
 * subclasses such as the added, removed, updated, inserted and repositioned notifications create
 * instances.
 */
#region Using Directives

using System;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.ActionLogging.ContainerViewModels;

#endregion

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.StateChangeNotifications
{
    public class ActionContainerEventArgs : MatchChangedEventArgs
    {
        public ActionContainerViewModel ActionContainer { get; }

        protected ActionContainerEventArgs(Guid correlationId, string fixtureId, ActionContainerViewModel actionContainer)
            : base(correlationId, fixtureId)
        {
            ActionContainer = actionContainer;
        }
    }
}

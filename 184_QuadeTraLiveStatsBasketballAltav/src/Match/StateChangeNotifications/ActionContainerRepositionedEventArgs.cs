/*
 * Notification that an action container was moved. Besides the container, it carries the ids of
 * the previous and next containers passed to its constructor, both stored unchanged.
 */
#region Using Directives

using System;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.ActionLogging.ContainerViewModels;

#endregion

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.StateChangeNotifications
{
    public class ActionContainerRepositionedEventArgs : ActionContainerEventArgs
    {
        public int PreviousContainerId { get; }
        public int NextContainerId { get; }

        public ActionContainerRepositionedEventArgs(Guid correlationId, string fixtureId, ActionContainerViewModel actionContainer, int previousContainerId, int nextContainerId)
            : base(correlationId, fixtureId, actionContainer)
        {
            PreviousContainerId = previousContainerId;
            NextContainerId = nextContainerId;
        }
    }
}

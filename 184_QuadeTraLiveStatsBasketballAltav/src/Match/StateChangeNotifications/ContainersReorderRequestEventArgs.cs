/*
 * Request to reorder containers, carrying the reorder info model together with the correlation and
 * fixture ids.
 */
#region Using Directives

using System;

#endregion

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.StateChangeNotifications
{
    public class ContainersReorderRequestEventArgs : MatchChangedEventArgs
    {
        public ContainerReorderInfoModel Model { get; }

        public ContainersReorderRequestEventArgs(Guid correlationId, string fixtureId, ContainerReorderInfoModel model)
            : base(correlationId, fixtureId)
        {
            Model = model;
        }
    }
}

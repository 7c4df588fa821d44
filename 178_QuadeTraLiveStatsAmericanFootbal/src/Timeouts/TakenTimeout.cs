/*
 * One timeout record, keyed by its action Guid so it can be found in a keyed list. The team is
 * settable so that a later action edit can reassign or clear it.
 */
using System;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;
using QuadeTra.LiveStats.Core;

// ReSharper disable once CheckNamespace
namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Timeouts
{
    internal class TakenTimeout : IIdentifiable<Guid>
    {
        public Guid Id { get; }
        /// <summary>
        /// Null means no team is set, and such a timeout is left out of both team counts.
        /// </summary>
        public TeamId? TeamId { get; set; }
        public Period Period { get; set; }

        public TakenTimeout(Guid id, TeamId? teamId, Period period)
        {
            Id = id;
            TeamId = teamId;
            Period = period;
        }
    }
}

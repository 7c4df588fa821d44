/*
 * Cascades delete, disable and enable from a rally to its rally actions and to the point linked to
 * it by rally id. Each method changes the aggregates first and then returns them as a sequence for
 * the caller to store.
 */
using QuadeTra.eScoresheet.Volleyball.Domain.GameActions.Rally;
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.eScoresheet.Volleyball.Domain.GameActions;
using QuadeTra.eScoresheet.Volleyball.Domain.GameActions.Point;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Extensions
{
    public static class RallyExtensions
    {
        public static Point? GetPoint(this Rally rally, IVolleyballRepository repository)
        {
            return repository.GetPointByRallyId(rally.FixtureId, rally.Id);
        }

        public static IEnumerable<IVolleyballAggregateRoot> DeleteRallyAndRallyActions(this Rally rally, IVolleyballRepository repository)
        {
            rally.Delete();
            // The ForEach calls run eagerly, so every aggregate has already changed before the
            // lazy sequence is read. For actions A, B and C with point P, the result is P, C, B,
            // A, then the rally.
            return DeleteRallyActions(rally, repository).Append(rally);
        }

        public static IEnumerable<IVolleyballAggregateRoot> DeleteRallyActions(this Rally rally, IVolleyballRepository repository)
        {
            // Each item is cast to GameActionAggregate, so an item of any other type throws.
            var rallyActions = repository.GetRallyActions(rally.FixtureId, rally.Id);
            rallyActions.ForEach(a =>
            {
                ((GameActionAggregate)a).Delete();
            });

            var point = rally.GetPoint(repository);
            if (point != null)
            {
                point.Delete();
                // Reverse puts the point first and the actions in reverse repository order.
                return rallyActions.Append(point).Reverse();
            }

            return rallyActions.Reverse();
        }

        public static IEnumerable<IVolleyballAggregateRoot> DisableRallyAndRallyActions(this Rally rally, Guid causedByActionId, IVolleyballRepository repository)
        {
            rally.Disable(causedByActionId);
            return DisableRallyActions(rally, causedByActionId, repository).Append(rally);
        }

        public static IEnumerable<IVolleyballAggregateRoot> DisableRallyActions(this Rally rally, Guid causedByActionId, IVolleyballRepository repository)
        {
            var rallyActions = repository.GetRallyActions(rally.FixtureId, rally.Id);
            // Each rally action must be a DisableableGameActionAggregate, or the cast throws. The
            // same causedByActionId is passed to every aggregate and to the rally.
            rallyActions.ForEach(a =>
            {
                ((DisableableGameActionAggregate)a).Disable(causedByActionId);
            });

            var point = rally.GetPoint(repository);
            if (point != null)
            {
                point.Disable(causedByActionId);
                return rallyActions.Append(point).Reverse();
            }

            return rallyActions.Reverse();
        }

        public static IEnumerable<IVolleyballAggregateRoot> EnableRallyAndRallyActions(this Rally rally, IVolleyballRepository repository)
        {
            rally.Enable();
            // Enabling mirrors the teardown order. For actions A, B and C with point P, it yields
            // the rally, A, B, C, then P.
            return EnableRallyActions(rally, repository).Prepend(rally);
        }

        public static IEnumerable<IVolleyballAggregateRoot> EnableRallyActions(this Rally rally, IVolleyballRepository repository)
        {
            var rallyActions = repository.GetRallyActions(rally.FixtureId, rally.Id);
            rallyActions.ForEach(a =>
            {
                ((DisableableGameActionAggregate)a).Enable();
            });

            var point = rally.GetPoint(repository);
            if (point != null)
            {
                point.Enable();
                // There is no Reverse here, so the point comes last and the actions keep their
                // repository order.
                return rallyActions.Append(point);
            }

            return rallyActions;
        }
    }
}

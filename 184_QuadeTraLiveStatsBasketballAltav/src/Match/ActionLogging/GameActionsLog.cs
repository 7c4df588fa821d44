/*
 * Keeps the match's action containers in one ordered list and maintains their ids, order numbers
 * and running scores as entries are appended, inserted, moved or removed. Each scoring container
 * stores cumulative team totals, so any change in position or score pushes a delta through every
 * later scoring container via RecalculateActionScores, which raises ContainerUpdated.
 * lastScoringContainer caches the latest scoring entry so GetScores needs no scan. Order numbers
 * leave gaps so inserts can take a midpoint, with a full renumber when a gap closes. The remaining
 * members are lookups by type, period or predicate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.ActionLogging.ActionViewModels.Shots;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.ActionLogging.ContainerViewModels;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.ActionLogging
{
    internal class GameActionsLog
    {
        /// <summary>
        /// Gap between appended entries. Repeated inserts into the same spot halve it: 1000, 2000 →
        /// 1500, 1750, … 1999, about ten inserts before the gap drops under 2.
        /// </summary>
        public const int OrderNumberIncrement = 1000;

        /// <summary>
        /// Raised only for non-empty scoring containers whose totals were shifted by a delta.
        /// </summary>
        public event EventHandler<ContainerEventArgs> ContainerUpdated;
        public event EventHandler<ContainerEventArgs> ContainerRemoved;
        /// <summary>
        /// Raised only by InsertContainer; AddContainer and MoveContainer do not raise it.
        /// </summary>
        public event EventHandler<ContainerInsertedEventArgs> ContainerInserted;

        /// <summary>
        /// Keyed by container Id; the list's sequence is the log order, and OrderNumber rises along
        /// it.
        /// </summary>
        private readonly KeyedList<int, ActionContainerViewModel> containers;
        /// <summary>
        /// Ids are pre-incremented from this counter, so the first container gets 1; Clear resets
        /// it to 0.
        /// </summary>
        private int lastContainerId;
        /// <summary>
        /// The scoring container furthest along the log, or null when there is none; appends build
        /// on it and GetScores reads it.
        /// </summary>
        private ScoringActionContainerViewModel lastScoringContainer;

        public GameActionsLog()
        {
            lastContainerId = 0;
            containers = new KeyedList<int, ActionContainerViewModel>();
        }

        /// <summary>
        /// Appends at the end. An empty log gives order 1000, and a last entry at 3000 gives 4000.
        /// </summary>
        public void AddContainer(ActionContainerViewModel container)
        {
            Guard.ArgumentNotNull(container, "container");

            container.Id = ++lastContainerId;
            container.OrderNumber = (containers.Last?.OrderNumber ?? 0) + OrderNumberIncrement;

            containers.Add(container);

            // A new scoring entry takes its totals from the previous latest one, or from nothing
            // for the first, then becomes the latest.
            if (container is ScoringActionContainerViewModel scoringContainer)
            {
                scoringContainer.UpdateScores(lastScoringContainer);
                this.lastScoringContainer = scoringContainer;
            }
        }

        public void InsertContainer(ActionContainerViewModel container, RelativePosition position)
        {
            Guard.ArgumentNotNull(container, "container");

            container.Id = ++lastContainerId;
            // The container must be in the list before scores are fixed, because both the
            // backwards and forwards walks start from its Id.
            AddContainerToPosition(container, position);
            UpdateScoresForContainerOnInsert(container);
            RaiseContainerInserted(container, position);
        }

        /// <summary>
        /// The existing Id is kept. Removal takes this container's points out of later entries, and
        /// the re-insert adds them back from the new spot. No remove or insert event is raised.
        /// </summary>
        public void MoveContainer(ActionContainerViewModel container, RelativePosition position)
        {
            Guard.ArgumentNotNull(container, "container");

            RemoveContainer(container, false);
            AddContainerToPosition(container, position);
            UpdateScoresForContainerOnInsert(container);
        }

        /// <summary>
        /// Recomputes the container's totals from the nearest earlier scoring entry, then adds its
        /// score change to each later scoring entry. The last one touched becomes
        /// lastScoringContainer, or the container itself when nothing scoring follows it.
        /// </summary>
        private void UpdateScoresForContainerOnInsert(ActionContainerViewModel container)
        {
            if (container is ScoringActionContainerViewModel scoringContainer)
            {
                scoringContainer.UpdateScores(GetPreviousScoringContainer(scoringContainer));
                lastScoringContainer =
                    RecalculateActionScores(containers.EnumerateFrom(scoringContainer.Id).Skip(1),
                        scoringContainer.GetScoreChange()) ?? scoringContainer;
            }
        }

        private void AddContainerToPosition(ActionContainerViewModel container, RelativePosition position)
        {
            if (position.Order == RelativeOrder.Before)
            {
                var afterPivotContainer = containers[position.ContainerId];
                var beforePivotContainer = containers.Previous(position.ContainerId);
                // Takes the midpoint between the neighbours, treating a missing predecessor as
                // order 0. With neighbours at 1000 and 2000 the new entry gets 1500; when the gap
                // is used up, all entries are renumbered by the increment first.
                if (afterPivotContainer.OrderNumber - (beforePivotContainer?.OrderNumber ?? 0) < 2)
                    RenumberContainers();
                // OrderNumber is read again after any renumbering, so the midpoint uses the new
                // spacing: neighbours renumbered to 3000 and 4000 give 3500.
                container.OrderNumber = ((beforePivotContainer?.OrderNumber ?? 0) + afterPivotContainer.OrderNumber) / 2;
                containers.AddBefore(position.ContainerId, container);
            }
            else
            {
                var beforePivotContainer = containers[position.ContainerId];
                var afterPivotContainer = containers.Next(position.ContainerId);
                // The gap is checked only when a next entry exists; placing after the last entry
                // always has room.
                if (afterPivotContainer != null && afterPivotContainer.OrderNumber - beforePivotContainer.OrderNumber < 2)
                    RenumberContainers();
                // After the last entry the placement acts like an append (2000 → 3000); otherwise
                // it takes the midpoint (2000 and 3000 → 2500).
                container.OrderNumber = afterPivotContainer == null
                    ? (beforePivotContainer.OrderNumber + OrderNumberIncrement)
                    : ((beforePivotContainer.OrderNumber + afterPivotContainer.OrderNumber) / 2);
                containers.AddAfter(position.ContainerId, container);
            }
        }

        /// <summary>
        /// Rewrites every order number to 1000, 2000, … in list order. Ids stay the same, and no
        /// update events are raised for the new numbers.
        /// </summary>
        private void RenumberContainers()
        {
            var orderNumber = 0;
            foreach (var c in containers)
            {
                orderNumber += OrderNumberIncrement;
                c.OrderNumber = orderNumber;
            }
        }

        /// <summary>
        /// Runs the update and compares the container's score change before and after. If it went
        /// from 2–0 to 3–0, the 1–0 difference is added to this container and to every later
        /// scoring entry. Returns true only when totals moved.
        /// </summary>
        public bool TrackScores<TScoringActionConViewModel>(TScoringActionConViewModel container,
            Action<TScoringActionConViewModel> update)
            where TScoringActionConViewModel : ScoringActionContainerViewModel
        {
            var oldScoreChange = container.GetScoreChange();
            update(container);
            var scoreChange = container.GetScoreChange() - oldScoreChange;
            if (!scoreChange.IsEmpty)
            {
                // This walk starts at the container itself, unlike the insert path, which skips
                // it, because the container's own totals also need the difference.
                RecalculateActionScores(containers.EnumerateFrom(container.Id), scoreChange);
                return true;
            }
            return false;
        }

        public void RemoveContainer(ActionContainerViewModel container, bool raiseRemoved = true)
        {
            // The next neighbour is taken before removal, because afterwards this Id can no longer
            // be used to find it.
            var nextContainer = containers.Next(container.Id);
            var scoreDelta = new Score();
            if (container is ScoringActionContainerViewModel scoringContainer)
            {
                var previousScoringContainer = GetPreviousScoringContainer(container);
                // The delta is the previous total minus this total. With the previous entry at
                // 10–8 and this one at 12–8 it is −2–0, so a later 15–8 becomes 13–8.
                if (nextContainer != null) //No need to calculate score changes if container was last
                    scoreDelta = (previousScoringContainer?.GetScore() ?? new Score()) -
                                 scoringContainer.GetScore();
                if (ReferenceEquals(this.lastScoringContainer, container))
                    lastScoringContainer = previousScoringContainer;
            }

            // The removed event fires after the container leaves the list but before later totals
            // are recalculated.
            containers.Remove(container.Id);

            if(raiseRemoved)
                RaiseContainerRemoved(container);

            if (!scoreDelta.IsEmpty && nextContainer != null)//No need to recalculate if container was last
                RecalculateActionScores(containers.EnumerateFrom(nextContainer.Id), scoreDelta);
        }

        /// <summary>
        /// The Get variants use First and throw InvalidOperationException when nothing matches; the
        /// Find variants return null instead.
        /// </summary>
        public TContainerViewModel GetContainer<TContainerViewModel>() where TContainerViewModel : ActionContainerViewModel
        {
            return containers.OfType<TContainerViewModel>().First();
        }

        public TContainerViewModel GetContainer<TContainerViewModel>(Func<TContainerViewModel, bool> predicate)
            where TContainerViewModel : ActionContainerViewModel
        {
            return containers.OfType<TContainerViewModel>().First(predicate);
        }

        public TContainerViewModel GetContainer<TContainerViewModel>(int periodNumber, bool isOvertime) where TContainerViewModel : ActionContainerViewModel
        {
            // Containers with a null GameTime never match.
            return GetContainer<TContainerViewModel>(c => c.GameTime?.IsPeriodNumber(periodNumber, isOvertime) ?? false);
        }

        public TContainerViewModel GetContainer<TContainerViewModel>(int periodNumber, bool isOvertime, Func<TContainerViewModel, bool> predicate) where TContainerViewModel : ActionContainerViewModel
        {
            return GetContainer<TContainerViewModel>(c => (c.GameTime?.IsPeriodNumber(periodNumber, isOvertime) ?? false) && predicate(c));
        }

        public List<ActionContainerViewModel> GetContainers(bool reverse = false)
        {
            // Returns a new list, so callers can change it without touching the log; reverse gives
            // newest first.
            return (reverse ? containers.ReverseEnumerate() : containers).ToList();
        }

        public List<ActionContainerViewModel> GetPeriodContainersOrderedByOrderNumber(int periodNumber)
        {
            // Matches on period number only, ignoring the overtime flag, and sorts with the latest
            // order number first; containers without a game time or period are left out.
            return containers.Where(c => c.GameTime?.Period?.Number == periodNumber).OrderByDescending(x => x.OrderNumber).ToList();
        }

        public TContainerViewModel FindContainer<TContainerViewModel>() where TContainerViewModel : ActionContainerViewModel
        {
            return containers.OfType<TContainerViewModel>().FirstOrDefault();
        }

        public TContainerViewModel FindContainer<TContainerViewModel>(Func<TContainerViewModel, bool> predicate)
            where TContainerViewModel : ActionContainerViewModel
        {
            return containers.OfType<TContainerViewModel>().FirstOrDefault(predicate);
        }

        public TContainerViewModel FindLastContainer<TContainerViewModel>()
            where TContainerViewModel : ActionContainerViewModel
        {
            return containers.ReverseEnumerate().OfType<TContainerViewModel>().FirstOrDefault();
        }

        public TContainerViewModel FindLastContainer<TContainerViewModel>(Func<TContainerViewModel, bool> predicate)
            where TContainerViewModel : ActionContainerViewModel
        {
            return containers.ReverseEnumerate().OfType<TContainerViewModel>().FirstOrDefault(predicate);
        }
        public ActionContainerViewModel FindLastContainer(Func<ActionContainerViewModel, bool> predicate)
        {
            return containers.ReverseEnumerate().FirstOrDefault(predicate);
        }

        public ActionContainerViewModel FindLastContainer()
        {
            return containers.ReverseEnumerate().FirstOrDefault();
        }

        public TContainerViewModel FindPreviousContainer<TContainerViewModel>(int id)
            where TContainerViewModel: ActionContainerViewModel
        {
            // Looks only at the immediate neighbour and returns null if it is not of the requested
            // type; it does not search further.
            return containers.Previous(id) as TContainerViewModel;
        }

        public TContainerViewModel FindNextContainer<TContainerViewModel>(int id)
            where TContainerViewModel: ActionContainerViewModel
        {
            return containers.Next(id) as TContainerViewModel;
        }

        public ShotMarkerViewModel[] GetFieldGoalShotMarkers(PeriodViewModel period)
        {
            // A null period yields an empty array rather than an exception.
            if (period == null)
            {
                return new ShotMarkerViewModel[0];
            }

            return
                containers
                    .Where(c => FilterShotContainers(c, period, false))
                    .Cast<ShotContainerViewModel>()
                    .Select(sc => new ShotMarkerViewModel(sc.Shot))
                    .ToArray();
        }

        /// <summary>
        /// Ids start again at 1 after this. No removal events are raised.
        /// </summary>
        public void Clear()
        {
            lastContainerId = 0;
            lastScoringContainer = null;
            containers.Clear();
        }

        /// <summary>
        /// Before any scoring entry exists, both scores are 0.
        /// </summary>
        public void GetScores(out int team1Score, out int team2Score)
        {
            if (lastScoringContainer != null)
            {
                team1Score = lastScoringContainer.Team1Score;
                team2Score = lastScoringContainer.Team2Score;
            }
            else
            {
                team1Score = 0;
                team2Score = 0;
            }
        }

        private ScoringActionContainerViewModel GetPreviousScoringContainer(ActionContainerViewModel container)
        {
            // A null container means the latest scoring entry in the whole log; otherwise the walk
            // runs backwards from the container, skipping the container itself.
            return (container == null ? containers.ReverseEnumerate() : containers.ReverseEnumerateFrom(container.Id).Skip(1))
                .OfType<ScoringActionContainerViewModel>().FirstOrDefault();
        }

        private static bool FilterShotContainers(ActionContainerViewModel container, PeriodViewModel period, bool includeFreeThrows)
        {
            // Called here with includeFreeThrows false, so only containers whose Type is Shot get
            // past this check.
            if (container.Type != ContainerType.Shot || (includeFreeThrows && container.Type != ContainerType.FreeThrows))
            {
                return false;
            }

            // Shot containers that reach this line need a non-null GameTime and Period; both
            // number and overtime flag must match.
            var period2 = container.GameTime.Period;
            return period.Number == period2.Number && period.IsOvertime == period2.IsOvertime;
        }

        private ScoringActionContainerViewModel RecalculateActionScores(IEnumerable<ActionContainerViewModel> items,
            Score scoreDelta)
        {
            ScoringActionContainerViewModel lastModifiedContainer = null;
            // Every scoring entry gets the delta, but only non-empty ones raise ContainerUpdated.
            foreach (var i in items.OfType<ScoringActionContainerViewModel>())
            {
                lastModifiedContainer = i;
                i.Team1Score += scoreDelta.Score1;
                i.Team2Score += scoreDelta.Score2;
                if (!i.IsEmpty())
                {
                    RaiseContainerUpdated(i);
                }
            }

            // Null when the sequence held no scoring entry; callers use the result as the new
            // latest scoring container.
            return lastModifiedContainer;
        }
        private void RaiseContainerUpdated(ActionContainerViewModel container)
        {
            ContainerUpdated?.Invoke(this, new ContainerEventArgs(container));
        }

        private void RaiseContainerRemoved(ActionContainerViewModel container)
        {
            ContainerRemoved?.Invoke(this, new ContainerEventArgs(container));
        }

        private void RaiseContainerInserted(ActionContainerViewModel container, RelativePosition position)
        {
            ContainerInserted?.Invoke(this, new ContainerInsertedEventArgs(container, position));
        }
    }
}

/*
 * Keeps a basketball game's logged actions as an ordered list of containers keyed by id, and keeps
 * a running score on every scoring container. Appending, inserting, moving and removing all go
 * through this class. Each of them sets an OrderNumber that matches the list order, and then
 * adjusts the running scores of the scoring containers that follow. Insertions, removals and score
 * updates raise events so listeners can refresh the affected containers. The latest scoring
 * container is cached, and it is the source of the current game score.
 */
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.Shots;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ContainerViewModels;
using QuadeTra.LiveStats.Core;
using System;
using System.Collections.Generic;
using System.Linq;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging
{
    public sealed class GameActionsLog
    {
        /// <summary>
        /// Containers in log order, looked up by their Id; EnumerateFrom and ReverseEnumerateFrom
        /// include the starting container itself.
        /// </summary>
        private readonly KeyedList<int, ActionContainerViewModel> _containers;
        /// <summary>
        /// Source of container ids: each added, inserted or moved-in container takes the next
        /// value, so ids start at 1 and only Clear resets them.
        /// </summary>
        private int _lastContainerId;
        /// <summary>
        /// The last scoring container in log order, whose Team1Score and Team2Score are the current
        /// game score; null when there is none.
        /// </summary>
        private ScoringActionContainerViewModel _lastScoringContainer;

        public event EventHandler<ContainerEventArgs> ContainerUpdated;
        public event EventHandler<ContainerRemovedEventArgs> ContainerRemoved;
        public event EventHandler<ContainerInsertedEventArgs> ContainerInserted;

        public GameActionsLog()
        {
            _lastContainerId = 0;
            _containers = new KeyedList<int, ActionContainerViewModel>();
        }

        /// <summary>
        /// Appends at the end: the first container gets OrderNumber 1000 and each later one gets
        /// the previous last plus 1000. A scoring container continues from the cached last scoring
        /// container, and no event is raised.
        /// </summary>
        public void AddContainer(ActionContainerViewModel container)
        {
            Guard.ArgumentNotNull(container, nameof(container));

            container.Id = ++_lastContainerId;
            container.OrderNumber = (_containers.Last?.OrderNumber ?? 0) + OrderNumberIncrement;

            _containers.Add(container);

            if (container is ScoringActionContainerViewModel scoringContainer)
            {
                scoringContainer.UpdateScores(_lastScoringContainer);
                _lastScoringContainer = scoringContainer;
            }
        }

        /// <summary>
        /// Inserts relative to an existing container with a fresh id. Later scoring containers are
        /// shifted by the new container's score change before ContainerInserted is raised.
        /// </summary>
        public void InsertContainer(ActionContainerViewModel container, RelativePosition position)
        {
            Guard.ArgumentNotNull(container, nameof(container));

            container.Id = ++_lastContainerId;

            AddContainerToPosition(container, position);

            // recalculate scores for the given container
            UpdateScoresForContainerOnInsert(container);

            RaiseContainerInserted(container, position);
        }

        /// <summary>
        /// Reuses the container's existing Id and raises no removed or inserted event. Removal
        /// first takes its score out of the later containers, and the reinsert then adds it back at
        /// the new place.
        /// </summary>
        public void MoveContainer(ActionContainerViewModel container, RelativePosition position)
        {
            Guard.ArgumentNotNull(container, nameof(container));
            RemoveContainer(container, false);

            AddContainerToPosition(container, position);

            UpdateScoresForContainerOnInsert(container);
        }

        /// <summary>
        /// Sets the scores of an inserted scoring container from the nearest earlier scoring
        /// container. Its own change is then added to every later one, with Skip(1) leaving out the
        /// container itself. The last one shifted becomes the cached latest; if none follow, the
        /// inserted container does.
        /// </summary>
        private void UpdateScoresForContainerOnInsert(ActionContainerViewModel container)
        {
            if (container is ScoringActionContainerViewModel scoringContainer)
            {
                scoringContainer.UpdateScores(GetPreviousScoringContainer(scoringContainer));
                _lastScoringContainer = RecalculateActionScores(
                    _containers.EnumerateFrom(scoringContainer.Id).Skip(1),
                    scoringContainer.GetScoreChange()) ?? scoringContainer;
            }
        }

        private void AddContainerToPosition(ActionContainerViewModel container, RelativePosition position)
        {
            ActionContainerViewModel relativeContainer,
                                     previousContainer;

            // Before: the new container goes directly ahead of the target with no period
            // adjustment.
            if (position.Order == RelativeOrder.Before)
            {
                relativeContainer = _containers[position.ContainerId];
                previousContainer = _containers.Previous(position.ContainerId);

                // Midpoint between the previous container and the target, or between 0 and the
                // target at the head. When the gap is used up, e.g. 1000 and 1001, all containers
                // are renumbered by the increment first.
                if (relativeContainer.OrderNumber - (previousContainer?.OrderNumber ?? 0) < 2)
                    RenumberContainers();
                // Example: previous 2000 and target 3000 give 2500; a head target of 1000 gives
                // 500. The midpoint reads the numbers after any renumbering.
                container.OrderNumber = ((previousContainer?.OrderNumber ?? 0) + relativeContainer.OrderNumber) / 2;
                _containers.AddBefore(position.ContainerId, container);
                return;
            }

            var hasGameTime = container.GameTime != null;

            relativeContainer = _containers[position.ContainerId];
            // After: when the new container has a game time, the walk moves forward past
            // containers from earlier periods so the action lands in its own period.
            while (relativeContainer != null && hasGameTime && relativeContainer.GameTime.Period < container.GameTime.Period)
            {
                var nextInWalk = _containers.Next(relativeContainer.Id);
                if (nextInWalk is null)
                    break;
                relativeContainer = nextInWalk;
            }

            // The walk stops at the last container, so the new action is appended there.
            position = new RelativePosition(relativeContainer.Id, position.Order);

            // make sure the container has the right shooting direction
            container.Team1ShootingDirection = relativeContainer.Team1ShootingDirection;
            container.Team2ShootingDirection = relativeContainer.Team2ShootingDirection;

            // The new container goes between the walk's end and its successor.
            previousContainer = relativeContainer;
            var nextContainer = _containers.Next(relativeContainer.Id);

            if (nextContainer != null && nextContainer.OrderNumber - previousContainer.OrderNumber < 2)
                RenumberContainers();
            // Example: between 2000 and 3000 gives 2500; with no successor, 2000 gives 3000. A gap
            // under 2, such as 2000 and 2001, renumbers first.
            container.OrderNumber = nextContainer is null
                          ? previousContainer.OrderNumber + OrderNumberIncrement
                          : (previousContainer.OrderNumber + nextContainer.OrderNumber) / 2;

            _containers.AddAfter(position.ContainerId, container);
        }

        /// <summary>
        /// Gives every container a multiple of 1000 in list order, which restores room for
        /// midpoints; for example, three containers become 1000, 2000 and 3000.
        /// </summary>
        private void RenumberContainers()
        {
            var orderNumber = 0;
            foreach (var c in _containers)
            {
                orderNumber += OrderNumberIncrement;
                c.OrderNumber = orderNumber;
            }
        }

        /// <summary>
        /// Runs the update and compares the container's score change before and after. Example: a
        /// change of 2-0 that becomes 3-0 gives a delta of 1-0, which is added to this container
        /// and to every later scoring container. Returns false with nothing recalculated when the
        /// delta is empty.
        /// </summary>
        public bool TrackScores<TScoringActionConViewModel>(TScoringActionConViewModel container, Action<TScoringActionConViewModel> update)
            where TScoringActionConViewModel : ScoringActionContainerViewModel
        {
            Score oldScore = container.GetScoreChange();
            update(container);
            Score scoreDelta = container.GetScoreChange() - oldScore;
            if (scoreDelta.IsEmpty)
                return false;

            RecalculateActionScores(_containers.EnumerateFrom(container.Id), scoreDelta);

            return true;
        }

        /// <summary>
        /// A foul container that is no longer in the log is ignored; other containers are assumed
        /// to be present.
        /// </summary>
        public void RemoveContainer(ActionContainerViewModel container, bool raiseRemoved = true)
        {
            if (container is FoulContainerViewModel && !_containers.Contains(container.Id))
                return;

            // Read before removal, since Next needs the id to still be in the list; it is also
            // passed in the removed event.
            var nextContainer = _containers.Next(container.Id);
            var scoreDelta = default(Score);
            if (container is ScoringActionContainerViewModel scoringContainer)
            {
                var previousScoringContainer = GetPreviousScoringContainer(container);
                // The later scores are shifted only when something follows; removing the last
                // container leaves no later scores to adjust.
                if (nextContainer != null)
                {
                    var previousScore = previousScoringContainer?.GetScore() ?? default;
                    // Previous running score minus the removed one's, e.g. 10-8 before and 12-8
                    // removed gives -2-0 added to later containers.
                    scoreDelta = previousScore - scoringContainer.GetScore();
                }

                if (ReferenceEquals(_lastScoringContainer, container))
                {
                    _lastScoringContainer = previousScoringContainer;
                }
            }

            _containers.Remove(container.Id);

            if (raiseRemoved)
            {
                RaiseContainerRemoved(container, nextContainer);
            }

            if (!(scoreDelta.IsEmpty) && nextContainer != null)
            {
                RecalculateActionScores(_containers.EnumerateFrom(nextContainer.Id), scoreDelta);
            }
        }

        public TContainerViewModel GetContainer<TContainerViewModel>()
            where TContainerViewModel : ActionContainerViewModel
        {
            // Throws when no container of the type exists; FindContainer returns default instead.
            return _containers.OfType<TContainerViewModel>().First();
        }

        public TContainerViewModel GetContainer<TContainerViewModel>(Func<TContainerViewModel, bool> predicate)
            where TContainerViewModel : ActionContainerViewModel
        {
            return _containers.OfType<TContainerViewModel>().FirstOrDefault(predicate);
        }

        public int Count => _containers.Count;

        public ActionContainerViewModel GetContainer(int id)
        {
            return _containers[id];
        }

        public TContainerViewModel GetContainer<TContainerViewModel>(int periodNumber, bool isOvertime)
            where TContainerViewModel : ActionContainerViewModel
        {
            return GetContainer<TContainerViewModel>(c => c.GameTime?.IsPeriodNumber(periodNumber, isOvertime) ?? false);
        }

        public TContainerViewModel GetContainer<TContainerViewModel>(int periodNumber, bool isOvertime, Func<TContainerViewModel, bool> predicate)
            where TContainerViewModel : ActionContainerViewModel
        {
            return GetContainer<TContainerViewModel>(c => c.GameTime?.IsPeriodNumber(periodNumber, isOvertime) == true && predicate(c));
        }

        public List<ActionContainerViewModel> GetContainers(bool reverse = false)
        {
            return (reverse ? _containers.ReverseEnumerate() : _containers).ToList();
        }

        public List<TContainerViewModel> GetContainers<TContainerViewModel>()
        {
            return _containers.OfType<TContainerViewModel>().ToList();
        }

        /// <summary>
        /// Get all action containers for the given period, ordered in descending order
        /// by their OrderNumber property.
        /// </summary>
        public IEnumerable<ActionContainerViewModel> GetPeriodContainersOrderedByOrderNumber(int periodNumber, bool isOvertime)
        {
            // ToList takes a snapshot, so later changes to the log do not change the returned
            // sequence.
            return _containers.Where(c => c.GameTime?.Period?.Number == periodNumber && c.GameTime?.Period?.IsOvertime == isOvertime)
                              .OrderByDescending(x => x.OrderNumber)
                              .ToList();
        }

        public TContainerViewModel FindContainer<TContainerViewModel>()
            where TContainerViewModel : ActionContainerViewModel
        {
            return _containers.OfType<TContainerViewModel>().FirstOrDefault();
        }

        public TContainerViewModel FindContainer<TContainerViewModel>(Func<TContainerViewModel, bool> predicate)
            where TContainerViewModel : ActionContainerViewModel
        {
            return _containers.OfType<TContainerViewModel>().FirstOrDefault(predicate);
        }

        public TContainerViewModel FindLastContainer<TContainerViewModel>()
            where TContainerViewModel : ActionContainerViewModel
        {
            return _containers.ReverseEnumerate().OfType<TContainerViewModel>().FirstOrDefault();
        }

        public TContainerViewModel FindLastContainer<TContainerViewModel>(Func<TContainerViewModel, bool> predicate)
            where TContainerViewModel : ActionContainerViewModel
        {
            return _containers.ReverseEnumerate().OfType<TContainerViewModel>().FirstOrDefault(predicate);
        }

        public ActionContainerViewModel FindLastContainer(Func<ActionContainerViewModel, bool> predicate)
        {
            return _containers.ReverseEnumerate().FirstOrDefault(predicate);
        }

        public ActionContainerViewModel FindLastContainer()
        {
            return _containers.ReverseEnumerate().FirstOrDefault();
        }

        public ActionContainerViewModel FindFirstContainer()
        {
            return _containers.FirstOrDefault();
        }

        public TContainerViewModel FindPreviousContainer<TContainerViewModel>(int id)
            where TContainerViewModel : ActionContainerViewModel
        {
            // Checks only the immediately preceding container and returns null if it is not of
            // that type; GetPreviousContainer keeps searching back.
            return _containers.Previous(id) as TContainerViewModel;
        }

        public TContainerViewModel FindNextContainer<TContainerViewModel>(int id)
            where TContainerViewModel : ActionContainerViewModel
        {
            return _containers.Next(id) as TContainerViewModel;
        }

        /// <summary>
        /// Get field goal shot markers for the given period
        /// </summary>
        /// <param name="period">the period that is interested in</param>
        public ShotMarkerViewModel[] GetFieldGoalShotMarkers(PeriodViewModel period)
        {
            // With no period there are no markers to return.
            if (period == null)
            {
                return Array.Empty<ShotMarkerViewModel>();
            }
            
            // The filter passes only shot-type containers, which makes the cast safe for each
            // item.
            return _containers.Where(c => FilterShotContainers(c, period, false))
                              .Cast<ShotContainerViewModel>()
                              .Select(sc => new ShotMarkerViewModel(sc.Shot))
                              .ToArray();
        }

        public void Clear()
        {
            // Ids restart at 1 and the score reads 0-0 after clearing.
            _lastContainerId = 0;
            _lastScoringContainer = null;
            _containers.Clear();
        }

        public void GetScores(out int team1Score, out int team2Score)
        {
            // The cached latest scoring container holds the running totals.
            if (_lastScoringContainer != null)
            {
                team1Score = _lastScoringContainer.Team1Score;
                team2Score = _lastScoringContainer.Team2Score;
            }
            else
            {
                // no actions yet, no score
                team1Score = 0;
                team2Score = 0;
            }
        }

        public IEnumerable<ActionContainerViewModel> EnumerateFrom(int containerId)
        {
            return _containers.EnumerateFrom(containerId);
        }

        public IEnumerable<ActionContainerViewModel> Enumerate()
        {
            return _containers;
        }

        public IEnumerable<ActionContainerViewModel> ReverseEnumerate()
        {
            return _containers.ReverseEnumerate();
        }

        public IEnumerable<ActionContainerViewModel> ReverseEnumerateFrom(int containerId)
        {
            return _containers.ReverseEnumerateFrom(containerId);
        }

        public T GetPreviousContainer<T>(int containerId)
        {
            // Skip(1) drops the starting container, which the reverse enumeration includes;
            // returns default when no earlier container matches.
            var container = _containers.ReverseEnumerateFrom(containerId).Skip(1).OfType<T>().FirstOrDefault();

            return container;
        }

        public T GetNextContainer<T>(int containerId)
        {
            var container = _containers
                .EnumerateFrom(containerId)
                .Skip(1)
                .OfType<T>()
                .FirstOrDefault();
            return container;
        }

        private ScoringActionContainerViewModel GetPreviousScoringContainer(ActionContainerViewModel container)
        {
            // A null container means searching from the end, which yields the last scoring
            // container in the log.
            var reverseItems = container == null
                ? _containers.ReverseEnumerate()
                : _containers.ReverseEnumerateFrom(container.Id).Skip(1);

            var previousContainer = reverseItems.OfType<ScoringActionContainerViewModel>().FirstOrDefault();

            return previousContainer;
        }

        private static bool FilterShotContainers(ActionContainerViewModel container, PeriodViewModel period, bool includeFreeThrows)
        {
            // Only shot containers pass; the shot's period must match on both number and overtime.
            if (container.Type != ContainerType.Shot || (includeFreeThrows && container.Type != ContainerType.Shot))
                return false;

            var shotPeriod = container.GameTime.Period;
            return period.Number == shotPeriod.Number &&
                   period.IsOvertime == shotPeriod.IsOvertime;
        }

        /// <summary>
        /// Adds the delta to each scoring container in sequence, raises an update only for
        /// non-empty ones, and returns the last one it saw or null.
        /// </summary>
        private ScoringActionContainerViewModel RecalculateActionScores(IEnumerable<ActionContainerViewModel> items, Score scoreDelta)
        {
            ScoringActionContainerViewModel lastContainer = null;
            var scoringContainers = items.OfType<ScoringActionContainerViewModel>();

            foreach (var scoringContainer in scoringContainers)
            {
                lastContainer = scoringContainer;
                scoringContainer.Team1Score += scoreDelta.Score1;
                scoringContainer.Team2Score += scoreDelta.Score2;
                if (!scoringContainer.IsEmpty())
                    RaiseContainerUpdated(scoringContainer);
            }

            return lastContainer;
        }

        private void RaiseContainerUpdated(ActionContainerViewModel container)
        {
            ContainerUpdated?.Invoke(this, new ContainerEventArgs(container));
        }

        private void RaiseContainerRemoved(ActionContainerViewModel container, ActionContainerViewModel nextContainer)
        {
            ContainerRemoved?.Invoke(this, new ContainerRemovedEventArgs(container, nextContainer));
        }

        private void RaiseContainerInserted(ActionContainerViewModel container, RelativePosition position)
        {
            ContainerInserted?.Invoke(this, new ContainerInsertedEventArgs(container, position));
        }

        /// <summary>
        /// Gap between adjacent order numbers after appending or renumbering; it leaves room for
        /// about nine halvings before a gap closes.
        /// </summary>
        public const int OrderNumberIncrement = 1000;
    }
}

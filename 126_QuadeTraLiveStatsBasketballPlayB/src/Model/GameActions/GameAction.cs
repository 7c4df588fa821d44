/*
 * Abstract base for play-by-play nodes. It copies the id, clock time, team and player from an
 * action-log model and keeps an ordered, id-keyed list of child actions that subclasses fill in
 * their constructors. Subclasses override the display strings, the parent link and the stats
 * summary. The scores and both stats summaries have internal setters and are assigned from outside
 * the class.
 */
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common.ActionBase;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common.Team;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common.Time;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.PlayByPlay.Model.GameActions
{
    public abstract class GameAction : IIdentifiable<int>
    {
        private readonly KeyedList<int, GameAction> _childActions;

        public int Id { get; }
        public InGameTimeModel Time { get; }
        public TeamIdDto TeamId { get; }
        public PlayerModel Player { get; }

        public virtual GameAction GetParent() { return null; }

        internal StatsSummary StatsSummaryForTeam { get; set; }
        internal StatsSummary StatsSummaryForPlayer { get; set; }

        public int Team1Score { get; internal set; }
        public int Team2Score { get; internal set; }

        /// <summary>
        /// The parameter type is fully qualified because the model type shares this class's name.
        /// </summary>
        protected GameAction(QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common.ActionBase.GameAction action)
        {
            Id = action.Id;
            Time = action.InGameTime;
            TeamId = action.TeamId;
            Player = action.Player;
            _childActions = new KeyedList<int, GameAction>();
        }

        public virtual string GetDisplayString(GameTypeDto gameType = GameTypeDto.Basketball)
        {
            return string.Empty;
        }

        public virtual string GetShortDisplayString()
        {
            return string.Empty;
        }

        public virtual string GetGameSummaryDisplayString()
        {
            return string.Empty;
        }

        public void AddChild(GameAction child)
        {
            _childActions.Add(child);
        }

        public void AddChildToFront(GameAction child)
        {
            _childActions.AddFirst(child);
        }

        public void RemoveChild(int id)
        {
            _childActions.Remove(id);
        }

        /// <summary>
        /// Returns the list itself rather than a copy, so changes made through it alter this
        /// action's children.
        /// </summary>
        public KeyedList<int, GameAction> GetChildren()
        {
            return _childActions;
        }

        /// <summary>
        /// The base contributes an empty summary; subclasses such as FoulOn return their own
        /// counts.
        /// </summary>
        internal virtual StatsSummary ConvertToStatsSummary()
        {
            return new StatsSummary();
        }
    }
}

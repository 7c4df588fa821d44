/*
 * Base for every play-by-play event, holding an id, time, team, optional player, child actions,
 * and the stats snapshots that StatsSummaryAggregator.Process writes after counting the action.
 * Subclasses override the display methods, GetParent and ConvertToStatsSummary, and actions tied
 * to another action override Time and TeamId to read from it. The defaults give empty strings, no
 * parent and an all-zero summary, so an action that overrides nothing adds nothing to the counts.
 */
using QuadeTra.LiveStats.Basketball.Altavel.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.Altavel.PlayByPlay.Model.GameActions
{
    /// <summary>
    /// Base class for all game action objects
    /// </summary>
    public abstract class GameAction : IIdentifiable<int>
    {
        /// <summary>
        /// Created once in the constructor. GetChildren returns this same instance, so callers that
        /// change it change the action's children.
        /// </summary>
        private readonly KeyedList<int, GameAction> childActions;

        /// <summary>
        /// Unique identifier for this game action
        /// </summary>
        public int Id { get; }

        /// <summary>
        /// Game time when this action happened
        /// </summary>
        public virtual GameTime Time { get; internal set; }

        /// <summary>
        /// Unique identifier of the team which caused this game action
        /// </summary>
        public virtual TeamIdDto TeamId { get; internal set; }

        public Player Player { get; internal set; }

        public virtual bool ShouldAppearInPlayByPlay => true;

        public virtual GameAction GetParent()
        {
            return null;
        }
        
        /// <summary>
        /// Both snapshots stay null until Process runs, and the player one also stays null when
        /// Player is null.
        /// </summary>
        internal StatsSummary StatsSummaryForTeam { get; set; }
        
        internal StatsSummary StatsSummaryForPlayer { get; set; }

        protected GameAction(int id)
        {
            Id = id;
            childActions = new KeyedList<int, GameAction>();
        }

        public virtual string GetDisplayString()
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
            childActions.Add(child);
        }

        public void AddChildToFront(GameAction child)
        {
            childActions.AddFirst(child);
        }

        public void RemoveChild(int id)
        {
            childActions.Remove(id);
        }

        public KeyedList<int, GameAction> GetChildren()
        {
            return childActions;
        }

        internal virtual StatsSummary ConvertToStatsSummary()
        {
            return new StatsSummary();
        }
    }
}

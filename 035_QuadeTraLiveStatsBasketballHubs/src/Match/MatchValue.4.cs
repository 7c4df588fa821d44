/*
 * Holds the state that the other parts of the partial MatchValue share. Actions are looked up by
 * id, containers live in the actions log, and the game message manager, the current game time and
 * the free-throw suggestion calculator support them.
 */
using System;
using QuadeTra.LiveStats.Aggregation;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.Hubs.Extensions;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ContainerViewModels;
using QuadeTra.LiveStats.Basketball.Hubs.Match.GameMessages;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match
{
    public sealed partial class MatchValue : AggregatedValueBase, IDisposable
    {
        private readonly ActionCollection _actions;
        private readonly GameActionsLog _actionsLog;
        private readonly GameMessagesManager _gameMessagesManager;
        private GameTimeViewModel _gameTime;
        private readonly IFreeThrowSuggestionCalculator _freeThrowSuggestionCalculator;

        /// <summary>
        /// This can be null. EditFoul guards its use with ?., while SetMatchInProgress receives it
        /// unchanged.
        /// </summary>
        public IMatchValueEvents Events { get; set; }
    }
}

/*
 * Declares the readonly collaborators and the public events of an aggregator that builds an
 * ActionLogValue read model and implements the action, play, drive and change-notifier interfaces.
 * The events fall into four groups: action, drive, play and sandbox changes.
 */
using System;
using AutoMapper;
using QuadeTra.Logging;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Flagging;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Services;
using QuadeTra.LiveStats.Aggregation.V2;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs
{
	public partial class ActionLogAggregator : ReadModelAggregatorBase<ActionLogValue>, IActionService, IPlayService, IDriveService, IActionLogChangesNotifier
	{

		/// <summary>
		/// Because it is readonly, it can be set only in a constructor or initializer, and every
		/// part of the partial class shares it.
		/// </summary>
		readonly IGameActionAndPlayFlagger m_gameActionAndPlayFlagger;
        readonly ILeagueRulesetService m_leagueRulesetService;

		#region action events

		/// <summary>
		/// Like every field-like event here, this stays null until a handler subscribes.
		/// </summary>
		public event EventHandler<GameActionAddedEventArgs> ActionAddedAfter;

		public event EventHandler<ActionLogChangedEventArgs> ActionUpdated;

		public event EventHandler<ActionLogChangedEventArgs> ActionDeleted;
		
		public event EventHandler<GameActionsUpdatedEventArgs> ActionsUpdated;
		
		#endregion

		#region drive events

		public event EventHandler<DriveAddedEventArgs> DriveAddedAfter;

		public event EventHandler<DriveChangedEventArgs> DriveUpdated;

		public event EventHandler<DriveChangedEventArgs> DriveDeleted;
        #endregion

        #region play events


        public event EventHandler<PlayAddedEventArgs> PlayAddedAfter;

        public event EventHandler<PlayChangedEventArgs> PlayUpdated;

        public event EventHandler<PlayDeletedEventArgs> PlayDeleted;

        #endregion

        #region sandbox events
        /// <summary>
        /// Sandbox updates and cancelled sandbox operations each have their own argument type.
        /// </summary>
        public event EventHandler<PlaySandboxChangedEventArgs> PlaySandboxUpdated;

        public event EventHandler<PlaySandboxOperationCancelledEventArgs> PlaySandboxOperationCancelled;
        #endregion
        #region injectable services

        /// <summary>
        /// Like the two fields at the top, these services are readonly and fixed once construction
        /// ends.
        /// </summary>
        readonly IPlayEndService _playEndService;
        private readonly IPenaltyEnforcementStrategy _penaltyEnforcementStrategy;

        #endregion

    }
}

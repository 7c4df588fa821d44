/*
 * Holds the state of one match phase as it moves from Setuped through Started and Ended to
 * Confirmed. The internal mutators are driven from outside by phase events, and some of them undo
 * earlier steps. The kick-off team is kept separately from whether it was explicitly chosen, so
 * that undoing a start can tell an explicit choice from one set only by the start.
 */
using System;
using System.Diagnostics;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Domain.Events.Phases;
using QuadeTra.LiveStats.Football.Shared;
using JetBrains.Annotations;

namespace QuadeTra.LiveStats.Football.Aggregators.ActivePeriod
{
    [PublicAPI, DebuggerDisplay("{Id}")]
    public class Period : IIdentifiable<Phase>
    {
        public Period(Phase phaseId)
        {
            Id = phaseId;
            // Both teams start with an undefined attack direction until a direction event updates
            // them.
            TeamsAttackDirections = TeamsValue.Of(AttackDirection.Undefined);
        }
        
        public PeriodState State { get; private set; }

        public TimeSpan StartTime { get; internal set; }

        public TimeSpan? EndedTime { get; internal set; }

        public Phase Id { get; }

        public int? PhaseStartActionId { get; private set; }

        public int? PhaseEndActionId { get; private set; }

        public TeamId KickOffTeam { get; private set; }

        public TeamsValue<AttackDirection> TeamsAttackDirections { get; internal set; }

        public bool IsKickOffTeamChosen { get; private set; }
        
        /// <summary>
        /// True for every state except Setuped, so an ended or confirmed period also counts as
        /// kicked off.
        /// </summary>
        public bool IsKickedOff => State != PeriodState.Setuped;

        public bool IsPenaltyShootout => Id == Phase.PenaltyShootout;

        public bool IsExtraTime => Id?.Type == PhaseType.ExtraTime;

        public bool IsRegular => Id.Type == PhaseType.Regular;

        public bool IsGameStart => Id == Phase.FirstHalf;

        /// <summary>
        /// Depends only on EndedTime, not on State, so EditEnd can change the time without touching
        /// the ended status.
        /// </summary>
        public bool IsEnded => EndedTime.HasValue;

        internal void Setup(TimeSpan startTime)
        {
            State = PeriodState.Setuped;
            StartTime = startTime;
        }

        /// <summary>
        /// Sets the flag that lets DeleteStart keep this team instead of clearing it.
        /// </summary>
        internal void ChooseTeamToKickOff(TeamId kickOffTeam)
        {
            IsKickOffTeamChosen = true;
            KickOffTeam = kickOffTeam;
        }

        /// <summary>
        /// Leaves IsKickOffTeamChosen unchanged, so a later DeleteStart can still reset this team
        /// to None.
        /// </summary>
        internal void UpdateKickOffTeam(TeamId kickOffTeam)
        {
            KickOffTeam = kickOffTeam;
        }

        internal void Start(int phaseStartActionId)
        {
            State = PeriodState.Started;
            PhaseStartActionId = phaseStartActionId;
        }

        /// <summary>
        /// Sets the team without marking it as chosen, so deleting the start clears it again unless
        /// a choice was made earlier.
        /// </summary>
        internal void StartWithTeam(TeamId startingTeam, int phaseStartActionId)
        {
            KickOffTeam = startingTeam;
            Start(phaseStartActionId);
        }

        /// <summary>
        /// Returns to Setuped and drops the start action; an explicitly chosen kick-off team
        /// survives this.
        /// </summary>
        internal void DeleteStart()
        {
            PhaseStartActionId = null;
            State = PeriodState.Setuped;

            if (!IsKickOffTeamChosen)
            {
                KickOffTeam = TeamId.None;
            }
        }

        internal void End(int actionId, TimeSpan endTime)
        {
            State = PeriodState.Ended;
            EndedTime = endTime;
            PhaseEndActionId = actionId;
        }

        internal void EditEnd(TimeSpan endTime)
        {
            EndedTime = endTime;
        }

        /// <summary>
        /// Returns to Started and clears the end time, but PhaseEndActionId keeps the deleted end's
        /// action id.
        /// </summary>
        internal void DeleteEnd()
        {
            State = PeriodState.Started;
            EndedTime = null;
        }

        internal void Confirm()
        {
            State = PeriodState.Confirmed;
        }
    }
}

/*
 * Keeps an ordered list of ball possessions for a fixture, with team, start and end phase time,
 * location and danger zone. Adding a possession closes the still-open previous one at the new
 * start time, so entries form back-to-back intervals. The last entry is the current possession and
 * supplies DangerZone. Zones come from DangerZoneCalculator using the stored attack directions,
 * and a manual direction change recomputes the zones in one phase. Phase ends, end-time edits and
 * rollbacks to an earlier game time adjust or trim the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Aggregation;
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Domain.Events.BallHandling;
using QuadeTra.LiveStats.Football.Aggregators.MatchState;
using QuadeTra.LiveStats.Football.Shared;
using QuadeTra.LiveStats.Football.Aggregators.Translators;

namespace QuadeTra.LiveStats.Football.Aggregators.PitchState
{
    public class BallPossession
    {
        public TeamId TeamId { get; }
        public PhaseTime StartsAtGameTime { get; }
        public PhaseTime EndsAtGameTime { get; private set; }
        public Location Location { get; }
        public DangerZone Zone { get; private set; }
        public ActionReason HappeningDueAction { get; set; }
  
        public BallPossession(TeamId teamId, PhaseTime startsAtGameTime, Location location, DangerZone zone)
        {
            TeamId = teamId;
            StartsAtGameTime = startsAtGameTime;
            Location = location;
            Zone = zone;
        }

        /// <summary>
        /// An open possession, or one whose end is not after its start, counts as zero. For
        /// example, a start of 10:00 and an end of 12:30 give 2:30.
        /// </summary>
        public TimeSpan GetPossessionTimeSpan()
        {
            if (EndsAtGameTime == null || StartsAtGameTime.Time >= EndsAtGameTime.Time)
                return TimeSpan.Zero;
            return EndsAtGameTime.Time.Subtract(StartsAtGameTime.Time);
        }

        /// <summary>
        /// Ignores pre-kick-off times and never overwrites an existing end. An end in another phase
        /// type or number throws, for example a start in one half and an end in the next.
        /// </summary>
        public void SetEndPossessionTime(PhaseTime gameTime, ActionReason happeningDueAction = ActionReason.BallMovement)
        {
            if (gameTime.Phase.Type == Domain.Events.Phases.PhaseType.PreKickOff || EndsAtGameTime != null)
                return;

            if (!StartsInPhase(gameTime.Phase))
                throw new ArgumentException("Possession must start and end in same game half.");

            HappeningDueAction = happeningDueAction;
            EndsAtGameTime = gameTime;
        }

        public void RemoveEndPossessionTime()
        {
            EndsAtGameTime = null;
        }

        /// <summary>
        /// Keeps the end's phase and replaces only its time, and does nothing while the possession
        /// is still open.
        /// </summary>
        public void EditEndPossessionTime(TimeSpan newTime)
        {
            if (EndsAtGameTime != null)
                EndsAtGameTime = new PhaseTime(EndsAtGameTime.Phase, newTime);
        }

        /// <summary>
        /// Compares phase type and number rather than the Phase instances themselves.
        /// </summary>
        public bool StartsInPhase(Phase phase)
        {
            return StartsAtGameTime.Phase.Type == phase.Type && StartsAtGameTime.Phase.Number == phase.Number;
        }

        internal void SetDangerZone(DangerZone dangerZone)
        {
            Zone = dangerZone;
        }
    }

    public sealed class BallMovementValue : AggregatedValueBase
    {
        private TeamsValue<AttackDirection> _attackDirection = new TeamsValue<AttackDirection>();
        private readonly DangerZoneCalculator _dangerZoneCalculator = new();
        private List<BallPossession> _allBallPossessions = new();

        /// <summary>
        /// Possessions are only appended or trimmed from the tail, so the last entry is the current
        /// one, or null when the list is empty.
        /// </summary>
        private BallPossession currentBallPossession => _allBallPossessions.LastOrDefault();

        public IEnumerable<BallPossession> BallPossessions => _allBallPossessions;
        public DangerZone DangerZone => currentBallPossession?.Zone ?? DangerZone.Unspecified;

        /// <summary>
        /// The zone is computed from the team's attack direction at the time the possession is
        /// added. Later changes only reach it through the manual update.
        /// </summary>
        internal void SetBallPossession(Domain.Events.Location location, TeamId teamId, GameTime gameTime)
        {
            var dangerZone = _dangerZoneCalculator.GetDangerZone(
                location.Translate(),
                teamId,
                _attackDirection.GetTeamValueOrDefault(teamId)
            );
            AddBallPossession(
                location.Translate(),
                teamId,
                gameTime.Translate(),
                dangerZone
            );
        }

        /// <summary>
        /// Stores a null location, so a later recalculation also takes the offensive-zone path for
        /// this possession.
        /// </summary>
        internal void SetOffensiveDangerZone(TeamId teamId, GameTime gameTime)
        {
            var dangerZone = _dangerZoneCalculator.GetOffensiveDangerZone(
                teamId,
                _attackDirection.GetTeamValueOrDefault(teamId)
            );
            AddBallPossession(
                null,
                teamId,
                gameTime.Translate(),
                dangerZone
            );
        }

        internal void EndPhaseAndPossession(GameTime gameTime)
        {
            // Tags the close with PhaseEnd so EditPhaseEndTime can find it later. If the
            // possession was already closed, the tag is not set.
            currentBallPossession?.SetEndPossessionTime(gameTime.Translate(), ActionReason.PhaseEnd);
        }

        /// <summary>
        /// Edits the latest possession closed by a phase end; Last throws if no
        /// possession was ever ended that way.
        /// </summary>
        internal void EditPhaseEndTime(TimeSpan newTime)
        {
            var ballPossession = _allBallPossessions.Last(p => p.HappeningDueAction == ActionReason.PhaseEnd);
            ballPossession.EditEndPossessionTime(newTime);
        }

        internal void FinishLastPossession(GameTime gameTime)
        {
            FinishLastPossession(gameTime.Translate());
        }

        /// <summary>
        /// Closes the current possession at its own start time, giving it zero length; does nothing
        /// if no possession exists yet.
        /// </summary>
        internal void FinishLastPossession()
        {
            FinishLastPossession(currentBallPossession?.StartsAtGameTime);
        }

        private void FinishLastPossession(PhaseTime phaseTime)
        {
            if (currentBallPossession?.EndsAtGameTime == null)
            {
                currentBallPossession?.SetEndPossessionTime(phaseTime, ActionReason.BallMovement);
            }
        }

        /// <summary>
        /// Rolls the current phase back to the given time. The current phase comes from the last
        /// possession, and the list is cut at the first possession in that phase that starts after
        /// timeSpan.
        /// </summary>
        internal void RemovePossessionAfterCurrentHalfGameTime(TimeSpan timeSpan)
        {
            var currentPhase = _allBallPossessions.LastOrDefault(p=>p.StartsAtGameTime != null)?.StartsAtGameTime.Phase;
            if (currentPhase != null)
            {
                // For example, current-phase starts of 10:00, 12:00 and 15:00 with timeSpan 13:00
                // keep the first two and drop the 15:00 one.
                var possessionsBuffer = _allBallPossessions.TakeWhile(
                    p => p.StartsAtGameTime.Phase != currentPhase
                         || (p.StartsAtGameTime.Phase == currentPhase && p.StartsAtGameTime.Time <= timeSpan)
                ).ToList();
                var lastPossession = possessionsBuffer.LastOrDefault();
                // In that example the 12:00 possession ended at 15:00, after 13:00, so its end is
                // cleared and it becomes the open current possession again.
                if (lastPossession != null && lastPossession.StartsAtGameTime.Phase == currentPhase &&
                    lastPossession.EndsAtGameTime != null && lastPossession.EndsAtGameTime.Time > timeSpan)
                {
                    lastPossession.RemoveEndPossessionTime();
                }
                _allBallPossessions = possessionsBuffer;
            }
        }


        internal void UpdateTeamsAttackDirection(AttackDirection teamOneDirection, AttackDirection teamTwoDirection)
        {
            // Replaces both directions without touching existing zones, which
            // UpdateTeamsAttackDirectionManually does afterwards.
            _attackDirection = new TeamsValue<AttackDirection>(teamOneDirection, teamTwoDirection);
        }

        internal void UpdateTeamsAttackDirectionManually(AttackDirection teamOneDirection, AttackDirection teamTwoDirection, Domain.Events.Phases.Phase phase)
        {
            UpdateTeamsAttackDirection(teamOneDirection, teamTwoDirection);
            // Only possessions that started in the given phase are rezoned, because possessions
            // from other phases were played in other directions.
            foreach (var ballPossession in _allBallPossessions.Where(p => p.StartsInPhase(phase.Translate())))
            {
                ballPossession.SetDangerZone(RecalculateDangerZone(ballPossession.Zone, ballPossession.Location, ballPossession.TeamId));
            }
        }

        private void AddBallPossession(Location location, TeamId teamId, PhaseTime gameTime,
            DangerZone dangerZone)
        {
            var ballPossession = new BallPossession(teamId, gameTime, location, dangerZone);
            // The open previous possession ends exactly where the new one starts. A pre-kick-off
            // time leaves it open, and a start in a different phase makes SetEndPossessionTime
            // throw before the new possession is added.
            if (currentBallPossession?.EndsAtGameTime == null)
            {
                currentBallPossession?.SetEndPossessionTime(gameTime, ActionReason.BallMovement);
            }

            _allBallPossessions.Add(ballPossession);
        }

        private DangerZone RecalculateDangerZone(DangerZone oldDangerZone, Location location, TeamId teamId)
        {
            // An Unspecified zone stays Unspecified even once a direction is known.
            if (oldDangerZone == DangerZone.Unspecified)
                return oldDangerZone;
            var attackDirection = _attackDirection.GetTeamValueOrDefault(teamId);
            if (location != null)
            {
                return _dangerZoneCalculator.GetDangerZone(
                    location,
                    teamId,
                    attackDirection
                );
            }

            return _dangerZoneCalculator.GetOffensiveDangerZone(
                teamId,
                attackDirection
            );
        }
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.Penalties;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs.Actions
{
    /// <summary>
    /// Groups every penalty flagged on one play. This action can end the play, depending on where
    /// the penalty is enforced.
    /// </summary>
    public class PenaltiesAction : PlayGameAction, IPlayEndingAction
    {
        public override ActionType Type => ActionType.Penalties;

        /// <summary>
        /// Owned list. The Penalties property hands out a copy, so callers change the list only
        /// through AddPenalty.
        /// </summary>
        private readonly List<Penalty> _penalties = new List<Penalty>();
        public Penalty[] Penalties => _penalties.ToArray();

        public List<Penalty> TransferredPenalties { get; set; }
        public PenaltyEnforcementSpot? EnforcementSpot { get; set; }
        public YardLine DeadBallSpot { get; set; }
        public YardLine SucceedingSpot { get; set; }
        public YardLine SpottedAt { get; set; }
        public bool IsPreSnapPenalty { get; set; }
        public bool BeforePossessionLoss { get; set; }

        /// <summary>
        /// Own penalties moved to another play type drop out here, and penalties moved in from
        /// elsewhere are added. Each read builds a fresh array.
        /// </summary>
        public IEnumerable<Penalty> ApplicablePenalties =>
            _penalties.Where(x => !x.TransferredTo.HasValue)
                .Concat(TransferredPenalties)
                .ToArray();
        
        public PenaltiesAction(Guid id, Guid driveId, Guid playId) : base(id, driveId, playId)
        {
            TransferredPenalties = new List<Penalty>();
        }
        public PenaltiesAction(Guid id, Guid driveId, Guid playId, params Penalty[] penalties) : base(id, driveId, playId)
        {
            // Replaces the empty list from the field initializer with the penalties passed in.
            _penalties = penalties.ToList();
            TransferredPenalties = new List<Penalty>();
        }
        
        public void AddPenalty(Penalty penalty)
        {
            _penalties.Add(penalty);
        }

        /// <summary>
        /// Throws InvalidOperationException when no own penalty has this id. Penalties moved in
        /// from elsewhere are not searched.
        /// </summary>
        public Penalty GetPenalty(Guid id)
        {
            return _penalties.First(x => x.Id == id);
        }

        /// <summary>
        /// Yields only penalties charged to this team that name a committing player. Penalties with
        /// no player, or charged to a null team, yield nothing.
        /// </summary>
        public override IEnumerable<long> GetPlayerIds(TeamId teamId)
        {
            foreach (Penalty penalty in _penalties)
            {
                if (penalty.TeamId == teamId)
                {
                    if (penalty.CommittedByPlayerId.HasValue)
                        yield return penalty.CommittedByPlayerId.Value;
                }
            }
        }

        /// <summary>
        /// Entry is complete when every applicable penalty has its team, reason and decision set.
        /// If any penalty was accepted, an enforcement spot is also needed, and the other spot
        /// additionally needs SpottedAt.
        /// </summary>
        public bool IsEntryComplete()
        {
            if (!ApplicablePenalties.All(x => x.IsEntryComplete()))
                return false;

            // && binds tighter than ||. So SpottedAt is required only when the spot is the other spot. Any
            // accepted penalty with a null spot fails the check.
            if (ApplicablePenalties.Any(x => x.Decision == PenaltyDecision.Accepted) && 
                (EnforcementSpot == null || SpottedAt == null && EnforcementSpot == PenaltyEnforcementSpot.OtherSpot))
                return false;

            return true;
        }

        /// <summary>
        /// Ends the play only when entry is complete for the own penalties and the enforcement is
        /// the succeeding or the other spot. A null spot or any other spot keeps the play open.
        /// </summary>
        public bool EndsPlay(TeamId playTeam)
        {
            return _penalties.All(x => x.IsEntryComplete()) &&
                   EnforcementSpot.In(PenaltyEnforcementSpot.SucceedingSpot, PenaltyEnforcementSpot.OtherSpot);
        }
        /// <summary>
        /// Sets every own penalty's YardCorrection back to 0. Penalties moved in from elsewhere are
        /// not touched.
        /// </summary>
        public void ResetYardCorrections()
        {
            foreach (var penalty in _penalties)
            {
                penalty.YardCorrection = 0;
            }
        }
    }

    /// <summary>
    /// One flag. Reason, Decision and TeamId stay null until the scorer fills them in, and
    /// OffenseTeamId is fixed at construction.
    /// </summary>
    public class Penalty
    {
        public Guid Id { get; set; }
        public TeamId OffenseTeamId { get; set; }
        public TeamId? TeamId { get; set; }
        public long? CommittedByPlayerId { get; set; }
        public PenaltyDecision? Decision { get; set; }
        public bool NoPlayer { get; set; }
        public PenaltyReason? Reason { get; set; }
        public int YardCorrection { get; set; }
        public int AppliedYards { get; set; }
        public bool PlayerDisqualified { get; set; }
        public PlayType? TransferredTo { get; set; }

        /// <summary>
        /// Requires the team, reason and decision. The committing player is optional.
        /// </summary>
        public bool IsEntryComplete()
        {
            return TeamId.HasValue && Reason.HasValue && Decision.HasValue;
        }

        public bool IsEntryComplete(PenaltyDecision penaltyDecision)
        {
            // Decision.Value is safe here because the left side of && has already checked that it
            // has a value.
            return IsEntryComplete() && Decision.Value == penaltyDecision;
        }

        public bool IsAccepted()
        {
            // A null decision counts as not accepted.
            return Decision == PenaltyDecision.Accepted;
        }

        public Penalty(Guid id, TeamId offenseTeamId)
        {
            Id = id;
            OffenseTeamId = offenseTeamId;
        }
    }
}

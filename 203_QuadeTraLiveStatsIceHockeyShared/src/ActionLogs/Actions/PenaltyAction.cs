/*
 * Records a penalty as an array of fouls, with an optional video review and a link to a penalty
 * shot. It is finished once at least one foul exists and each foul names either the penalized
 * player or the serving player. Its participants are those players across all fouls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Penalties;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.ActionLogs.Actions.Interfaces;

namespace QuadeTra.LiveStats.IceHockey.SharedAggregators.ActionLogs.Actions
{
    public class PenaltyAction : GameAction, IReviewableGameAction, IParticipationGameAction
    {
        public PenaltyAction(Guid id, Guid periodId, TimeSpan gameClock, int periodSequenceNumber, int periodNumber, PeriodType periodType, int actionNumber) :
            base(id, ActionType.Penalty, periodId, gameClock, periodSequenceNumber, periodNumber, periodType, actionNumber)
        {
        }

        public Foul[] Fouls { get; set; }

        public Guid? VideoReviewActionId { get; set; }

        public VideoReviewOutcome? VideoReviewOutcome { get; set; }

        public Guid? LinkedPenaltyShotId { get; set; }

        /// <summary>
        /// A null or empty Fouls array leaves the action unfinished rather than throwing.
        /// </summary>
        public override bool IsWorkflowFinished => Fouls?.Any() == true && Fouls.All(x => x.PlayerId.HasValue || x.ServedByPlayerId.HasValue);

        public IEnumerable<Guid> ParticipatingPlayerIds
        {
            get
            {
                if (Fouls != null)
                {
                    // For each foul the penalized player is yielded before the server. A player
                    // who is both, or who appears in several fouls, is yielded more than once.
                    foreach (var foul in Fouls)
                    {
                        if (foul.PlayerId.HasValue)
                        {
                            yield return foul.PlayerId.Value;
                        }

                        if (foul.ServedByPlayerId.HasValue)
                        {
                            yield return foul.ServedByPlayerId.Value;
                        }
                    }
                }
            }
        }
    }
}

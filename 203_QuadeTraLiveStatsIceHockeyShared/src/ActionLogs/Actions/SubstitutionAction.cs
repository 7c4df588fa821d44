/*
 * Records a substitution for one team in a period, holding its type and the optional outgoing and
 * incoming players, who form its participants.
 */
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.ActionLogs.Actions.Interfaces;
using System;
using System.Collections.Generic;

namespace QuadeTra.LiveStats.IceHockey.SharedAggregators.ActionLogs.Actions
{
    public class SubstitutionAction : GameAction, IParticipationGameAction
    {
        public SubstitutionAction(Guid id, Guid periodId, TimeSpan gameClock, TeamId teamId, int periodSequenceNumber, int periodNumber, PeriodType periodType, int actionNumber)
            : base(id, ActionType.Substitution, periodId, gameClock, periodSequenceNumber, periodNumber, periodType, actionNumber)
        {
            TeamId = teamId;
        }

        public TeamId TeamId { get; set; }
        public SubstitutionType SubstitutionType { get; set; }
        public Guid? PlayerOut { get; set; }
        public Guid? PlayerIn { get; set; }

        /// <summary>
        /// Yields the outgoing player before the incoming one and skips an unset side, so a
        /// half-entered substitution gives one id or none.
        /// </summary>
        public IEnumerable<Guid> ParticipatingPlayerIds
        {
            get
            {
                if (PlayerOut.HasValue)
                {
                    yield return PlayerOut.Value;
                }

                if (PlayerIn.HasValue)
                {
                    yield return PlayerIn.Value;
                }
            }
        }
    }
}

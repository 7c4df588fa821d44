/*
 * One player's fouls that have not yet Ended, as returned per team by
 * PowerPlayValue.GetPenaltyBoxPlayers.
 */
using System;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;

namespace QuadeTra.LiveStats.IceHockey.SharedAggregators.PowerPlay.Models
{
    public class PenaltyBoxPlayer
    {
        public Guid PlayerId { get; set; }

        public TeamId TeamId { get; set; }

        public PenaltyBoxPlayerFoul[] Fouls { get; set; }
    }
}

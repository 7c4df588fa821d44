using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.ActionLogs.Actions;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.PowerPlay.Models;
using Foul = QuadeTra.LiveStats.IceHockey.SharedAggregators.PowerPlay.Models.Foul;

namespace QuadeTra.LiveStats.IceHockey.SharedAggregators.PowerPlay
{
    public partial class PowerPlayValue
    {
        /// <summary>
        /// Schedules the fouls of a replayed penalty for the player who serves them (or, without
        /// one, who committed them); a foul naming neither is not placed. A foul starts at the
        /// penalty's clock, or where the player's last unended foul is scheduled to end. A
        /// power-play foul of a team that already has two other players serving power-play fouls
        /// waits: it is scheduled only when its serve start is replayed.
        /// </summary>
        private void HandlePenaltyAction(PenaltyAction penaltyAction)
        {
            foreach (var penaltyFoul in penaltyAction.Fouls ?? Array.Empty<Domain.Shared.Penalties.Foul>())
            {
                var playerId = penaltyFoul.ServedByPlayerId ?? penaltyFoul.PlayerId;
                if (playerId == null)
                {
                    continue;
                }

                var teamFouls = penaltyFoul.TeamId == Domain.Shared.Enums.TeamId.TeamOne ? TeamOnePlayerFouls : TeamTwoPlayerFouls;
                var teamWaitingFouls = penaltyFoul.TeamId == Domain.Shared.Enums.TeamId.TeamOne ? TeamOneWaitingPlayerFouls : TeamTwoWaitingPlayerFouls;

                var foul = new Foul
                {
                    FoulServeStartId = penaltyFoul.FoulServeStartId,
                    FoulServeEndId = penaltyFoul.FoulServeEndId,
                    PenaltyId = penaltyAction.Id,
                    PlayerId = playerId.Value,
                    TeamId = penaltyFoul.TeamId,
                    PenaltyType = penaltyFoul.PenaltyType,
                    FoulType = penaltyFoul.FoulType,
                    FoulStatus = FoulStatus.Scheduled,
                    StartsPowerPlay = penaltyFoul.StartsPowerPlay,
                    IsInserted = penaltyFoul.IsInserted,
                    FoulStartGameClock = penaltyAction.GameClock,
                    FoulStartPeriodSequenceNumber = penaltyAction.PeriodSequenceNumber
                };

                var playerFouls = teamFouls.TryGetValue(foul.PlayerId, out var fouls) ? fouls : null;
                var lastUnendedFoul = playerFouls?
                    .Where(x => x.FoulStatus != FoulStatus.Ended)
                    .OrderBy(x => x.ScheduledFoulEndPeriodSequenceNumber)
                    .ThenByDescending(x => x.ScheduledFoulEndGameClock)
                    .LastOrDefault();

                var otherPlayersServing = teamFouls.Count(x => x.Key != foul.PlayerId
                    && x.Value.Any(y => y.FoulStatus != FoulStatus.Ended && y.StartsPowerPlay));

                if (lastUnendedFoul == null && foul.StartsPowerPlay && otherPlayersServing >= 2)
                {
                    if (!teamWaitingFouls.ContainsKey(foul.PlayerId))
                    {
                        teamWaitingFouls.Add(foul.PlayerId, new List<Foul>());
                    }

                    teamWaitingFouls[foul.PlayerId].Add(foul);
                    continue;
                }

                if (lastUnendedFoul != null)
                {
                    foul.FoulStartGameClock = lastUnendedFoul.ScheduledFoulEndGameClock;
                    foul.FoulStartPeriodSequenceNumber = lastUnendedFoul.ScheduledFoulEndPeriodSequenceNumber;
                }

                // Clock counts down: a 2-minute foul starting at 14:00 is scheduled to end at 12:00.
                foul.ScheduledFoulEndGameClock = foul.FoulStartGameClock - GetPenaltyDurationByPenaltyType(foul.PenaltyType);
                foul.ScheduledFoulEndPeriodSequenceNumber = foul.FoulStartPeriodSequenceNumber;
                CalculateFoulPeriods(foul);

                if (playerFouls == null)
                {
                    teamFouls.Add(foul.PlayerId, new List<Foul> { foul });
                }
                else
                {
                    playerFouls.Add(foul);
                }
            }
        }
    }
}

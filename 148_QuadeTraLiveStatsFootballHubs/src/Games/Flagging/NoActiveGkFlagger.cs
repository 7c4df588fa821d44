/*
 * Flags goalkeeper saves from shots and penalties made when the defending team had no active
 * goalkeeper. It returns the ids of containers whose flag was added or removed. Shots and
 * penalties that are not saves lose any such flag, while saves are checked against the
 * players-on-pitch calculator at the moment of the action. It reruns only for a full
 * recalculation, or when a shot, penalty, goalkeeper change or booking container was updated.
 */
using System.Collections.Generic;
using QuadeTra.LiveStats.Football.Aggregators.PlayersOnPitchCalculator;
using QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Actions;
using QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Containers;
using QuadeTra.LiveStats.Football.Hubs.Games.Translators;
using QuadeTra.LiveStats.Football.Hubs.Extensions;

namespace QuadeTra.LiveStats.Football.Hubs.Games.Flagging
{
    public class NoActiveGkFlagger : IActionContainerFlagger
    {
        private static ActionContainerFlag ContainerFlag => ActionContainerFlag.NoActiveGk;
        private readonly IPlayersOnPitchCalculator playersOnPitchCalculator;

        public NoActiveGkFlagger(IPlayersOnPitchCalculator playersOnPitchCalculator)
        {
            this.playersOnPitchCalculator = playersOnPitchCalculator;
        }

        public ICollection<int> UpdateContainerFlags(GameContext gameContext)
        {
            HashSet<int> containerIds = new HashSet<int>();
            if (!ShouldReFlag(gameContext)) return containerIds;

            var shots = gameContext.ActionLog.GetContainers<ShotContainer>();
            var penalties = gameContext.ActionLog.GetContainers<PenaltyContainer>();
            foreach (var shot in shots)
            {
                // A null shot also lands here, because the null-conditional result is not
                // GoalKeeperSave.
                if (shot?.Shot.Save is not ShotSave.GoalKeeperSave)
                {
                    if (shot?.HasFlag(ContainerFlag) == true)
                    {
                        containerIds.Add(shot.Id);
                        shot?.RemoveFlag(ContainerFlag);
                    }

                    continue;
                }

                // The goalkeeper looked up belongs to the opponent of the shooting team, the side
                // that made the save.
                CheckFlag(shot, containerIds, gameContext.FixtureId, shot.Shot.TeamId.Opponent(), shot.Shot.Id.Value);
            }

            foreach (PenaltyContainer penalty in penalties)
            {
                // A WasSaved of null or false is treated as not saved.
                if (penalty?.Penalty.WasSaved != true)
                {
                    if (penalty?.HasFlag(ContainerFlag) == true)
                    {
                        containerIds.Add(penalty.Id);
                        penalty?.RemoveFlag(ContainerFlag);
                    }

                    continue;
                }

                CheckFlag(penalty, containerIds, gameContext.FixtureId, penalty.Penalty.TeamId.Opponent(),
                    penalty.Penalty.Id.Value);
            }

            return containerIds;
        }

        private void CheckFlag(GameActionContainer container, HashSet<int> containerIds, string fixtureId, TeamId oppositionTeam, int gameActionId)
        {
            int? activeGoalKeeper = playersOnPitchCalculator.GetActiveGoalKeeper(fixtureId, EventTranslator.Translate(oppositionTeam), gameActionId);

            // The flag is added only when missing, so an already flagged container is not reported
            // again; the flag carries no team member.
            if (!activeGoalKeeper.HasValue && container.HasFlag(ContainerFlag) == false)
            {
                containerIds.Add(container.Id);
                container.AddFlag(new FlagMessage(ContainerFlag, null));
                return;
            }

            // A goalkeeper was present, so a stale flag is removed; an unflagged container with a
            // goalkeeper is left alone and not reported.
            if (activeGoalKeeper.HasValue && container.HasFlag(ContainerFlag))
            {
                containerIds.Add(container.Id);
                container.RemoveFlag(ContainerFlag);
            }
        }

        private bool ShouldReFlag(GameContext gameContext)
        {
            ActionContainer? container = gameContext.UpdatedContainer;
            return container == null
                   || container is ShotContainer
                   || container is PenaltyContainer
                   || container is GoalKeeperChangeContainer
                   || container is BookingContainer;
        }
    }
}

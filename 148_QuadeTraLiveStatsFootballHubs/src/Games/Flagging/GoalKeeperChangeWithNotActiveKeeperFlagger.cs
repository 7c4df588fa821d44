/*
 * Flags goalkeeper changes whose leaving player was not the team's keeper on the pitch just before
 * that action. For each change, the injected calculator is asked for the players on the pitch
 * before the action's id. The team id is translated before the goalkeeper lookup. Every goalkeeper
 * change in the log is rechecked when the updated container is unknown, a goalkeeper change, a
 * substitution or a booking.
 */
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Football.Aggregators.PlayersOnPitchCalculator;
using QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Containers;
using QuadeTra.LiveStats.Football.Hubs.Games.Models;
using QuadeTra.LiveStats.Football.Hubs.Games.Translators;
using System.Collections.Generic;
using System.Linq;

namespace QuadeTra.LiveStats.Football.Hubs.Games.Flagging
{
    public class GoalKeeperChangeWithNotActiveKeeperFlagger : ActionContainerFlaggerBase
    {
        private readonly IPlayersOnPitchCalculator playersOnPitchCalculator;

        public GoalKeeperChangeWithNotActiveKeeperFlagger(IPlayersOnPitchCalculator playersOnPitchCalculator)
        {
            this.playersOnPitchCalculator = playersOnPitchCalculator;
        }

        protected override ActionContainerFlag ContainerFlag => ActionContainerFlag.GoalKeeperChangeWithNotActiveKeeper;

        public override ICollection<int> UpdateContainerFlags(GameContext gameContext)
        {
            var containersWithUpdatedFlags = new HashSet<int>();

            if (!ShouldReFlag(gameContext))
            {
                return containersWithUpdatedFlags;
            }

            foreach (var container in gameContext.ActionLog.GetContainers().OfType<GoalKeeperChangeContainer>())
            {
                HandleContainer(container);
            }

            return containersWithUpdatedFlags;

            void HandleContainer(GoalKeeperChangeContainer container)
            {
                var action = container.GoalKeeperChange;

                var actionId = action?.Id;
                // Changes without an action or an action id are skipped and keep whatever flags
                // they had.
                if (actionId is null)
                {
                    return;
                }

                var activeKeeperId = playersOnPitchCalculator.GetPlayersOnPitchBeforeAction(gameContext.FixtureId, actionId.Value)
                                                             .GetTeamGoalkeeper(EventTranslator.Translate(action.TeamId));

                // If the ids match, any earlier flag is removed. If they differ, the flag names
                // the leaving player. Example: keeper 7 is on the pitch but the change says 12
                // leaves, so 12 is flagged.
                if (activeKeeperId == action.PlayerLeavingId)
                {
                    var flagsUpdated = UnFlagContainer(container).Length > 0;
                    if (flagsUpdated)
                    {
                        containersWithUpdatedFlags.Add(container.Id);
                    }
                }
                else
                {
                    OverwriteFlagContainer(container, new[] { GetFlagMessage(TeamMemberRef.Player(action.PlayerLeavingId, action.TeamId)) });
                    containersWithUpdatedFlags.Add(container.Id);
                }
            }

            static bool ShouldReFlag(GameContext gameContext)
            {
                return gameContext.UpdatedContainer is null
                    or GoalKeeperChangeContainer
                    or SubstitutionContainer
                    or BookingContainer;
            }

            FlagMessage GetFlagMessage(TeamMemberRef teamMember) => new FlagMessage(ContainerFlag, teamMember);
        }
    }
}

/*
 * Checks each player named on a game action container against the lineup just before that
 * container's first action, as given by the players-on-pitch calculator. It flags players who
 * should be on the pitch but are not, or are on it but should not be. The updated container sets
 * the scope. A substitution or shootout players change re-checks the containers enumerated from
 * that one, any other game action re-checks only itself, and null re-checks the whole log. Returns
 * the ids of containers whose flags changed.
 */
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Football.Aggregators.PlayersOnPitchCalculator;
using QuadeTra.LiveStats.Football.Aggregators.PlayersOnPitchCalculator.Model;
using QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Containers;
using QuadeTra.LiveStats.Football.Hubs.Games.Models;

namespace QuadeTra.LiveStats.Football.Hubs.Games.Flagging
{
    public class PlayerNotOnPitchFlagger : IActionContainerFlagger
    {
        private readonly IPlayersOnPitchCalculator playersOnPitchCalculator;

        public PlayerNotOnPitchFlagger(IPlayersOnPitchCalculator playersOnPitchCalculator)
        {
            this.playersOnPitchCalculator = playersOnPitchCalculator;
        }

        public ICollection<int> UpdateContainerFlags(GameContext gameContext) =>
            gameContext.UpdatedContainer switch
            {
                SubstitutionContainer or PenaltyShootoutPlayersChangeContainer => FlagAndRemoveFromContainerList(
                    gameContext.ActionLog.EnumerateFrom<GameActionContainer>(gameContext.UpdatedContainer),
                    gameContext),
                GameActionContainer container => FlagAndRemoveFromContainerList(
                    new[] {container},
                    gameContext),
                null => FlagAndRemoveFromContainerList(gameContext.ActionLog.OfType<GameActionContainer>(), gameContext),
                _ => new HashSet<int>()
            };

        bool ProcessContainer(GameContext context, GameActionContainer container)
        {
            if (container is not ITeamMemberContainer targetContainerWithTeamMembers)
            {
                return false;
            }

            // Only the first action's id is used; containers without actions are skipped.
            int? gameActionId = container.GetActions().FirstOrDefault()?.Id;
            if (gameActionId is null)
            {
                return false;
            }

            PlayersOnPitch playersOnPitch =
                playersOnPitchCalculator.GetPlayersOnPitchBeforeAction(context.FixtureId, (int) gameActionId);

            // Both flag kinds are removed before recomputing, so a mismatch that no longer holds
            // does not keep its old flag.
            ReadOnlySet<FlagMessage> previousFlags =
                container.RemoveFlags(ActionContainerFlag.PlayerNotOnPitch, ActionContainerFlag.PlayerAlreadyOnPitch)
                    .ToReadOnlySet();

            // Members whose ShouldPlayerBeOnPitchBeforeAction is null make no claim and are
            // skipped. Example: a member expected on the pitch (true) but absent from
            // playersOnPitch gives false != true and a PlayerNotOnPitch flag; one present but
            // expected off gets PlayerAlreadyOnPitch.
            ReadOnlySet<FlagMessage> currentFlags = targetContainerWithTeamMembers
                .GetTeamMembers()
                .Select(
                    teamMember => new
                    {
                        teamMember,
                        shouldPlayerBeOnCourt =
                            targetContainerWithTeamMembers.ShouldPlayerBeOnPitchBeforeAction(
                                teamMember.Id)
                    })
                .Where(a => a.shouldPlayerBeOnCourt.HasValue)
                .Select(a => new
                {
                    isPlayerOnPitch = playersOnPitch.Contains(a.teamMember.Id),
                    v = a
                })
                .Where(a => a.isPlayerOnPitch != a.v.shouldPlayerBeOnCourt)
                .Select(a => CreateFlag(a.isPlayerOnPitch, a.v.teamMember))
                .Where(flag => container.AddFlag(flag))
                .ToReadOnlySet();

            // The container counts as changed when the removed and re-added flag sets compare
            // unequal.
            return previousFlags != currentFlags;
        }

        private static FlagMessage CreateFlag(bool isPlayerOnPitch, TeamMemberRef teamMemberRef)
        {
            return new FlagMessage(isPlayerOnPitch
                ? ActionContainerFlag.PlayerAlreadyOnPitch
                : ActionContainerFlag.PlayerNotOnPitch, teamMemberRef);
        }

        private HashSet<int> FlagAndRemoveFromContainerList(IEnumerable<GameActionContainer> containers,
            GameContext context)
        {
            return containers.Where(container => ProcessContainer(context, container)).Select(container => container.Id)
                .ToHashSet();
        }
    }
}

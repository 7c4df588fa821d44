/*
 * Replays the whole action log on every call, tracking which players are injured off the pitch. It
 * flags containers that still name such a player, and recoveries for someone who is not in the
 * injured set. The injured set is state passed along the containers in log order, so
 * ProcessContainer must see them in sequence. UpdatedContainer is never consulted.
 */
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Containers;
using QuadeTra.LiveStats.Football.Hubs.Games.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace QuadeTra.LiveStats.Football.Hubs.Games.Flagging
{
    public class InjuryOffPitchFlagger : IActionContainerFlagger
    {
        public ICollection<int> UpdateContainerFlags(GameContext gameContext)
        {
            var injuredPlayers = new HashSet<int>();

            // ToList forces the filter over every container in order. The predicate both updates
            // the injured set and rewrites flags, and only containers whose flags changed are
            // returned.
            return gameContext.ActionLog.Where(c => ProcessContainer(c, injuredPlayers))
                              .Select(c => c.Id)
                              .ToList();
        }

        static bool ProcessContainer(ActionContainer container, ISet<int> injuredPlayers)
        {
            IReadOnlyList<FlagMessage> flags;

            IReadOnlyList<FlagMessage> GetInjuredPlayerOffPitchFlags(ITeamMemberContainer teamMemberContainer, Func<TeamMemberRef, bool> predicate)
            {
                return teamMemberContainer
                      .GetTeamMembers()
                      .Where(predicate)
                      .Select(p => new FlagMessage(ActionContainerFlag.InjuredPlayerOffPitch, p))
                      .ToArray();
            }

            bool InjuredPlayerFilter(TeamMemberRef teamMemberRef) => !teamMemberRef.IsStaff &&
                                                                     injuredPlayers.Contains(teamMemberRef.Id);

            switch (container)
            {
                case RecoveryContainer recoveryContainer:
                    // A recovery clears the player. A recovery for someone not in the set flags
                    // the first team member as not found.
                    flags = injuredPlayers.Remove(recoveryContainer.Recovery.PlayerId)
                                ? Array.Empty<FlagMessage>()
                                : new[] {new FlagMessage(ActionContainerFlag.InjuredPlayerNotFound, recoveryContainer.GetTeamMembers().First())};

                    break;

                case GoalKeeperChangeContainer goalKeeperChangeContainer:
                    // The keeper leaving the pitch is exempt, so replacing an injured keeper is
                    // not flagged. Substitutions exempt the outgoing player the same way.
                    flags = GetInjuredPlayerOffPitchFlags(goalKeeperChangeContainer,
                                                          p => InjuredPlayerFilter(p) &&
                                                               p.Id != goalKeeperChangeContainer.GoalKeeperChange?.PlayerLeavingId);

                    break;

                case SubstitutionContainer substitutionContainer:
                    flags = GetInjuredPlayerOffPitchFlags(substitutionContainer,
                                                          p => InjuredPlayerFilter(p) &&
                                                               p.Id != substitutionContainer.Substitution?.OutPlayerId);

                    break;

                case ITeamMemberContainer defaultTeamMemberContainer:
                    flags = GetInjuredPlayerOffPitchFlags(defaultTeamMemberContainer, InjuredPlayerFilter);

                    break;

                default:
                    // Containers without team members are skipped and keep their flags.
                    return false;
            }

            // The injury is recorded after this container's flags are computed, so an injury
            // container never flags its own player.
            if (container is InjuryContainer {Injury.IsOffPitch: true} injuryContainer)
            {
                if (injuryContainer.Injury.PlayerId.HasValue)
                {
                    injuredPlayers.Add(injuryContainer.Injury.PlayerId.Value);
                }
            }

            return ApplyFlags(container, flags);
        }

        static bool ApplyFlags(ActionContainer container, IEnumerable<FlagMessage> flags)
        {
            // Both injury flags are removed before new ones are added, so stale flags disappear.
            // Only flags that AddFlag accepts end up in the new set.
            var oldEntities = container.RemoveFlags(ActionContainerFlag.InjuredPlayerOffPitch, ActionContainerFlag.InjuredPlayerNotFound)
                                       .ToReadOnlySet();
            var newEntities = flags.Where(container.AddFlag)
                                   .ToReadOnlySet();

            return oldEntities != newEntities;
        }
    }
}

/*
 * Flags substitution containers in which a player comes back after leaving or is substituted more
 * than once. When the update is an undo (null) or a substitution, it replays every
 * SubstitutionContainer in log order and builds per-player in/out counts in a dictionary that the
 * local function shares. It rewrites each container's flags from the state reached at that point.
 * Other updates return an empty set and leave all flags untouched. The returned ids are those for
 * which OverwriteFlagContainer reports true.
 */
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Actions;
using QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Containers;
using QuadeTra.LiveStats.Football.Hubs.Games.Models;

namespace QuadeTra.LiveStats.Football.Hubs.Games.Flagging
{
    public class ReturnSubstitutionFlagger : ActionContainerFlaggerBase
    {
        protected override ActionContainerFlag ContainerFlag => ActionContainerFlag.ReturnSubstitution;

        public override ICollection<int> UpdateContainerFlags(GameContext gameContext)
        {
            var result = new HashSet<int>();
            var playerSubs = new Dictionary<int, PlayerSubstitutionDetails>();
            
            // we only need to check this if the container is a null (meaning an undo) or a substitution
            if (gameContext.UpdatedContainer == null || gameContext.UpdatedContainer is SubstitutionContainer)
            {
                foreach (var container in gameContext.ActionLog.GetContainers<SubstitutionContainer>())
                {
                    // Counts are updated before the check, so the current substitution counts
                    // toward its own flag. If player 7 goes out in container A and comes in at B,
                    // A is not flagged and B is. Any later container naming 7 is also flagged,
                    // because ShouldBeFlagged is never reset.
                    AssessPlayerSubStatus(container);
                    // Staff members are skipped, and each flagged player yields one message naming
                    // that team member.
                    var sent = container.GetTeamMembers()
                        .Where(teamMember => !teamMember.IsStaff && playerSubs.TryGetValue(teamMember.Id, out var playerSubStatus) && playerSubStatus.ShouldBeFlagged)
                        .Select(teamMember => new FlagMessage(ContainerFlag, teamMember))
                        .ToArray();
                    
                    if (OverwriteFlagContainer(container, sent))
                        result.Add(container.Id);
                }
            }
            return result;
            
            void AssessPlayerSubStatus(SubstitutionContainer container)
            {
                var action = container.Substitution;
                if (action.InPlayerId != null)
                {
                    if (!playerSubs.ContainsKey((int)action.InPlayerId))
                        playerSubs[(int)action.InPlayerId] = new PlayerSubstitutionDetails();

                    playerSubs[(int) action.InPlayerId].SubIn();
                }

                if (action.OutPlayerId != null)
                {
                    if (!playerSubs.ContainsKey((int)action.OutPlayerId))
                        playerSubs[(int)action.OutPlayerId] = new PlayerSubstitutionDetails();

                    playerSubs[(int) action.OutPlayerId].SubOut();
                }
            }
        }

        /// <summary>
        /// ShouldBeFlagged is set when a player comes in after any earlier in or out, or goes out
        /// after an earlier out. A first in followed by a first out raises no flag.
        /// </summary>
        private class PlayerSubstitutionDetails
        {
            public bool ShouldBeFlagged { get; private set; }
            
            public void SubIn()
            {
                if (WasSubbedOut > 0 || WasSubbedIn > 0)
                {
                    ShouldBeFlagged = true;
                }

                WasSubbedIn++;
            }

            public void SubOut()
            {
                if (WasSubbedOut > 0)
                {
                    ShouldBeFlagged = true;
                }

                WasSubbedOut++;
            }

            private int WasSubbedIn { get; set; }
            private int WasSubbedOut { get; set; }
        }
    }
}

/*
 * Flags each team's substitutions beyond the rule limit and unflags those within it, returning the
 * ids of containers whose flags changed. Every substitution container in the log counts, confirmed
 * or not. The order in which the log returns them decides which ones exceed the limit.
 */
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Containers;

namespace QuadeTra.LiveStats.Football.Hubs.Games.Flagging
{
    public class LimitOfSubstitutionsFlagger : ActionContainerFlaggerBase
    {
        protected override ActionContainerFlag ContainerFlag => ActionContainerFlag.LimitOfSubstitutions;
        
        public override ICollection<int> UpdateContainerFlags(GameContext gameContext)
        {
            HashSet<int> containersWithUpdatedFlags = new();
            // Only a full recalculation (null) or a changed substitution triggers the work.
            if (gameContext.UpdatedContainer != null && !(gameContext.UpdatedContainer is SubstitutionContainer))
            {
                return containersWithUpdatedFlags;
            }

            SubstitutionContainer[] substitutionContainers = gameContext.ActionLog.GetContainers<SubstitutionContainer>();

            // Each team is handled separately against the same limit; containers with any other
            // team id are left untouched.
            HandleFlagsForTeam(
                substitutionContainers
                    .Where(s => s.Substitution.TeamId == TeamId.TeamOne)
                    .ToArray(), 
                gameContext.Rules.NumberOfSubstitutions,
                containersWithUpdatedFlags);
            
            HandleFlagsForTeam(
                substitutionContainers
                    .Where(s => s.Substitution.TeamId == TeamId.TeamTwo)
                    .ToArray(), 
                gameContext.Rules.NumberOfSubstitutions,
                containersWithUpdatedFlags);
            
            return containersWithUpdatedFlags;
        }

        private void HandleFlagsForTeam(IReadOnlyList<SubstitutionContainer> substitutions, int numberOfSubstitutions, HashSet<int> containersWithUpdatedFlags)
        {
            for (int index = 0; index < substitutions.Count; index++)
            {
                // Example: with NumberOfSubstitutions 5 and seven substitutions, indices 0 to 4
                // are unflagged and 5 and 6 are flagged; a limit of 0 flags all of them.
                bool shouldContainerHaveFlag = index >= numberOfSubstitutions;
                SubstitutionContainer substitutionContainer = substitutions[index];
                if (shouldContainerHaveFlag)
                {
                    if (FlagContainer(substitutionContainer))
                    {
                        containersWithUpdatedFlags.Add(substitutionContainer.Id);
                    }
                    
                    continue;
                }

                // Substitutions inside the limit are unflagged on every run, so one that moves
                // back under the limit after an earlier substitution disappears is cleared.
                if (UnFlagContainer(substitutionContainer).Length > 0)
                {
                    containersWithUpdatedFlags.Add(substitutionContainer.Id);
                }
            }
        }
    }
}

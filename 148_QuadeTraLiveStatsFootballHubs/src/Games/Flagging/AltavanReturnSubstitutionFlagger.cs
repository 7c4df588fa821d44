/*
 * Flags confirmed substitutions whose incoming player re-enters against the re-entry limits, and
 * returns the ids of substitution containers whose flags changed. Each run replays every confirmed
 * substitution in the order the action log returns them. As it goes, it builds per-player,
 * per-phase leave counts in a dictionary that lives only for that run. For each substitution it
 * first records the outgoing player's leave, and only then checks the incoming player against the
 * counts gathered so far. The team goalkeeper on the pitch before that action decides whether the
 * leaving player counts as a field player.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Football.Aggregators.PlayersOnPitchCalculator;
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Containers;
using QuadeTra.LiveStats.Football.Hubs.Games.Models;
using QuadeTra.LiveStats.Football.Hubs.Games.Models.Phases;
using QuadeTra.LiveStats.Football.Hubs.Games.Translators;
using QuadeTra.LiveStats.Utils.Extensions;

namespace QuadeTra.LiveStats.Football.Hubs.Games.Flagging
{
    public class AltavanReturnSubstitutionFlagger : ActionContainerFlaggerBase
    {
        /// <summary>
        /// Per-player tally for one run; a player never seen leaving gets a fresh instance whose
        /// counts are all zero.
        /// </summary>
        private class PlayerLeaveDetails
        {
            private readonly Dictionary<Phase, int> leaveCountPerPeriod = new();

            /// <summary>
            /// The first leave in a phase stores 1 and later ones add 1; lookups rely on Phase
            /// equality, so a leave in phase 1 does not count against entry in phase 2.
            /// </summary>
            public void IncreaseLeaveCountInPhase(Phase phase) => leaveCountPerPeriod
                .AddOrUpdate(phase, _ => 1, (_, count) => count + 1);

            public int GetLeaveCountInPhase(Phase phase)
            {
                // TryGetValue leaves the count at 0 when the phase has no recorded leave.
                leaveCountPerPeriod.TryGetValue(phase, out int leaves);

                return leaves;
            }

            /// <summary>
            /// Overwritten on every leave, so it reflects only the player's latest exit; it stays
            /// false for players who never left, which sends them down the goalkeeper check.
            /// </summary>
            public bool PlayedPreviouslyAsFieldPlayer { get; set; }
        }

        /// <summary>
        /// Field players may come back only in the regular second phase.
        /// </summary>
        private static readonly Phase[] PhasesPlayerCanReenterAsFieldPlayer = {new Phase(2, PhaseType.Regular)};
        private const int MaxReenterCount = 1;
        private readonly IPlayersOnPitchCalculator playersOnPitchAggregator;

        public AltavanReturnSubstitutionFlagger(IPlayersOnPitchCalculator playersOnPitchAggregator)
        {
            this.playersOnPitchAggregator = playersOnPitchAggregator;
        }

        protected override ActionContainerFlag ContainerFlag => ActionContainerFlag.ReturnSubstitution;

        public override ICollection<int> UpdateContainerFlags(GameContext gameContext)
        {
            if (!ShouldReFlag(gameContext.UpdatedContainer))
            {
                return Array.Empty<int>();
            }

            HashSet<int> containersWithUpdatedFlags = new();
            Dictionary<int, PlayerLeaveDetails> leaveCountsPerPlayer = new();
            SubstitutionContainer[] substitutionsContainers = gameContext.ActionLog
                .GetContainers<SubstitutionContainer>()
                .Where(s => s.Substitution.IsConfirmed)
                .ToArray();

            foreach (SubstitutionContainer substitutionContainer in substitutionsContainers)
            {
                // Substitutions missing either player or the action id are neither counted nor
                // re-flagged, so their existing flags stay as they are.
                if (!substitutionContainer.Substitution.InPlayerId.HasValue
                    || !substitutionContainer.Substitution.OutPlayerId.HasValue
                    || !substitutionContainer.Substitution.Id.HasValue)
                {
                    continue;
                }   
                
                int outPlayerId = substitutionContainer.Substitution.OutPlayerId.Value;
                int inPlayerId = substitutionContainer.Substitution.InPlayerId.Value;
                int actionId = substitutionContainer.Substitution.Id.Value;
                QuadeTra.LiveStats.Football.Domain.Events.TeamId teamId = EventTranslator.Translate(substitutionContainer.Substitution.TeamId);
                Phase phase = substitutionContainer.Substitution.GameTime.Phase;

                // The goalkeeper is read from the lineup before this substitution, i.e. at the
                // moment the out player leaves.
                int? activeGoalkeeperId = playersOnPitchAggregator
                    .GetPlayersOnPitchBeforeAction(gameContext.FixtureId, actionId)
                    .GetTeamGoalkeeper(teamId);

                // If the team had no goalkeeper (null), the out player is treated as a field
                // player.
                bool playerPlayedPreviouslyAsFieldPlayer = activeGoalkeeperId != outPlayerId;
                PlayerLeaveDetails outPlayerDetails = leaveCountsPerPlayer
                    .GetOrAdd(outPlayerId, _ => new PlayerLeaveDetails());

                outPlayerDetails.IncreaseLeaveCountInPhase(phase);
                outPlayerDetails.PlayedPreviouslyAsFieldPlayer = playerPlayedPreviouslyAsFieldPlayer;

                PlayerLeaveDetails inPlayerDetails = leaveCountsPerPlayer.GetOrAdd(inPlayerId, _ => new PlayerLeaveDetails());
                List<FlagMessage> flags = new(1); 
                // Example: a field player who left once in the second regular phase and returns in
                // it has count 1, and 1 <= 1 in an allowed phase, so there is no flag; the same in
                // phase 1 is flagged because phase 1 is not allowed.
                if (!CanPlayerEnter(inPlayerDetails, phase))
                {
                    flags.Add(CreateFlag(inPlayerId, substitutionContainer.Substitution.TeamId));
                }

                // The list is passed even when empty, so allowed substitutions are written too,
                // not just flagged ones.
                if (OverwriteFlagContainer(substitutionContainer, flags))
                {
                    containersWithUpdatedFlags.Add(substitutionContainer.Id);
                }
            }

            return containersWithUpdatedFlags;
        }

        private FlagMessage CreateFlag(int playerId, TeamId teamId)
        {
            return new FlagMessage(ContainerFlag, TeamMemberRef.Player(playerId, teamId));
        }

        private static bool CanPlayerEnter(PlayerLeaveDetails playerLeaveDetails, Phase enterInPhase)
        {
            if (!playerLeaveDetails.PlayedPreviouslyAsFieldPlayer)
            {
                return CanPlayerEnterAsGoalkeeper(playerLeaveDetails, enterInPhase);
            }

            return CanPlayerEnterAsFieldPlayer(playerLeaveDetails, enterInPhase);
        }

        private static bool CanPlayerEnterAsFieldPlayer(PlayerLeaveDetails playerLeaveDetails, Phase enterInPhase)
        {
            int leaveCountInPhase = playerLeaveDetails.GetLeaveCountInPhase(enterInPhase);
            if (leaveCountInPhase == 0)
            {
                return true;
            }

            // A second leave in the same phase gives 2, over MaxReenterCount, so it is flagged
            // even in the allowed phase.
            return leaveCountInPhase <= MaxReenterCount && PhasesPlayerCanReenterAsFieldPlayer.Contains(enterInPhase);
        }

        private static bool CanPlayerEnterAsGoalkeeper(PlayerLeaveDetails playerLeaveDetails, Phase enterInPhase)
        {
            int leaveCountInPhase = playerLeaveDetails.GetLeaveCountInPhase(enterInPhase);
            // Goalkeepers may re-enter in any phase as long as they left it at most once.
            return leaveCountInPhase <= MaxReenterCount;
        }

        private static bool ShouldReFlag(ActionContainer? updatedContainer)
        {
            // A null updated container means a full recalculation; any other changed container
            // except a substitution leaves the flags alone.
            return updatedContainer == null || updatedContainer is SubstitutionContainer;
        }
    }
}

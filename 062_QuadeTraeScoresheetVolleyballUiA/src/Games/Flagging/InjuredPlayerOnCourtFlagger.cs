/*
 * Flags lineups, substitutions, sanctions and medical assistance that bring back a player still
 * recorded as injured. After a finished action of one of these types changes, it replays every
 * such action in list order across all sets. It keeps a running list of injured players: medical
 * timeouts add to it, each action's RecoveredPlayers remove from it, and each action is then
 * checked against what remains. Flags are set or cleared per action, and only actions for which
 * TryUpdateFlag returns true are yielded.
 */
using System.Collections.Generic;
using System.Linq;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.Providers;
using QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models;
using QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.ActionLogging;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Flagging
{
    public class InjuredPlayerOnCourtFlagger : IGameActionFlagger
    {
        private readonly GameFeaturesProvider _gameFeaturesProvider;
        public FlagType FlaggerFlagType => FlagType.InjuredPlayerOnCourt;
        public bool IsCurrentGamesetFlagger => false;

        public InjuredPlayerOnCourtFlagger(GameFeaturesProvider gameFeaturesProvider)
        {
            _gameFeaturesProvider = gameFeaturesProvider;
        }

        public IEnumerable<GameAction> UpdateGameActionFlags(string fixtureId, GameAction modifiedGameAction, GameAction[] actions)
        {
            var actionTypes = new[] { ActionType.MedicalAssistance, ActionType.Sanction, ActionType.Substitution, ActionType.Lineup };
            // Only runs when the modified action is itself one of these types, and only after
            // its workflow has finished.
            if (_gameFeaturesProvider.IsMedicalAssistanceEnabled && modifiedGameAction.Type.In(actionTypes))
            {
                if (!modifiedGameAction.IsWorkflowFinished)
                {
                    yield break;
                }

                var relevantActions = actions.Where(x => x.Type.In(actionTypes)).ToList();
                // The injured list is rebuilt on every call, so the result depends only on the
                // actions passed in and their order.
                List<TeamPlayer> injuredPlayers = new();
                foreach (var action in relevantActions)
                {
                    // Each handler applies recoveries before checking, so a player recovered in
                    // the same action no longer counts as injured. Any other action in the list
                    // falls to false and is unflagged.
                    var shouldBeFlagged = action switch
                    {
                        LineupAction lineupAction => HandleLineup(lineupAction, injuredPlayers),
                        SubstitutionAction substitutionAction => HandleSubstitution(substitutionAction, injuredPlayers),
                        SanctionAction sanctionAction => HandledSanction(sanctionAction, injuredPlayers),
                        MedicalTimeoutAction medicalTimeoutAction => HandledMedicalAssistance(medicalTimeoutAction, injuredPlayers),
                        _ => false
                    };

                    if (action.TryUpdateFlag(shouldBeFlagged, FlaggerFlagType))
                    {
                        yield return action;
                    }
                }
            }
        }

        private bool HandleLineup(LineupAction lineup, List<TeamPlayer> injuredPlayers)
        {
            UpdateInjuredPlayers(lineup.RecoveredPlayers, injuredPlayers);
            return (ShouldBeFlagged(lineup.TeamOneLineup, injuredPlayers)) || (ShouldBeFlagged(lineup.TeamTwoLineup, injuredPlayers));
        }

        private bool HandleSubstitution(SubstitutionAction substitution, List<TeamPlayer> injuredPlayers)
        {
            UpdateInjuredPlayers(substitution.RecoveredPlayers, injuredPlayers);
            return ShouldBeFlagged(substitution.Substitutions, injuredPlayers);
        }

        private bool HandledSanction(SanctionAction sanction, List<TeamPlayer> injuredPlayers)
        {
            UpdateInjuredPlayers(sanction.RecoveredPlayers, injuredPlayers);
            // Unlike the other checks, this one matches on both team id and player id.
            return injuredPlayers.FirstOrDefault(x => x.TeamId == sanction.SanctionedTeamId && x.PlayerId == sanction.SubstitutedInPlayerId) != null;
        }

        private bool HandledMedicalAssistance(MedicalTimeoutAction medicalTimeout, List<TeamPlayer> injuredPlayers)
        {
            // Each injury entry adds its outgoing player first, so a recovery listed in the same
            // action can cancel that injury before the check.
            foreach (var subsitution in medicalTimeout.Injuries)
            {
                injuredPlayers.Add(new TeamPlayer(subsitution.TeamId, subsitution.PlayerOutId));
            }

            UpdateInjuredPlayers(medicalTimeout.RecoveredPlayers, injuredPlayers);

            return ShouldBeFlagged(medicalTimeout.Injuries, injuredPlayers);
        }

        private bool ShouldBeFlagged(PlayerCourtPosition[] lineups, List<TeamPlayer> injuredPlayers)
        {
            // Matches on player id only, ignoring the team, and returns true when any lineup
            // position holds an injured player.
            return lineups.Select(playerCourtPosition => injuredPlayers.FirstOrDefault(x => x.PlayerId == playerCourtPosition.PlayerId)).Any(subIn => subIn != null);
        }

        private bool ShouldBeFlagged(List<SubstitutionItem> substitutionItems, List<TeamPlayer> injuredPlayers)
        {
            // Only the incoming player of each substitution is checked; an item with no PlayerInId
            // never matches.
            return substitutionItems.Select(subItem => injuredPlayers.FirstOrDefault(x => x.PlayerId == subItem.PlayerInId)).Any(subIn => subIn != null);
        }

        private void UpdateInjuredPlayers(List<TeamPlayer> recoveredPlayers, List<TeamPlayer> injuredPlayers)
        {
            foreach (var teamPlayer in recoveredPlayers)
            {
                // Removes only the first entry with a matching player id, so a player added twice
                // by injuries needs two recoveries to leave the list.
                var foundPlayer = injuredPlayers.FirstOrDefault(x => x.PlayerId == teamPlayer.PlayerId);
                if (foundPlayer != null)
                {
                    injuredPlayers.Remove(foundPlayer);
                }
            }
        }
    }
}

/*
 * Builds three pre-match messages (setup, teams and officials) from game-setup updates. Each
 * update edits a cached message that is created on first use. A copy of that message is queued
 * only when the game state has left NotStarted and the message counts as ready.
 * SendPreMatchMessages queues every ready message without checking the game state, and Clear drops
 * all three caches so the next updates start from empty messages.
 */
using System;
using System.Linq;
using QuadeTra.eScoresheet.Volleyball.StatsEngine.LiveStream.Aggregation.Models;
using QuadeTra.eScoresheet.Volleyball.StatsEngine.LiveStream.DataContracts;
using QuadeTra.eScoresheet.Volleyball.StatsEngine.LiveStream.Translators;

namespace QuadeTra.eScoresheet.Volleyball.StatsEngine.LiveStream.Aggregation.Handlers
{
    using QuadeTra.LiveStats.DataWarehouse.LiveStream.DataContracts;

    public class PreMatchHandler : BaseMessageHandler
    {
        private OfficialsMessage _officialsMessage;

        private SetupMessage _setupMessage;

        private TeamsMessage _teamsMessage;

        /// <summary>
        /// Both teams need players and details, and each team needs at least one starter. For
        /// example, if team two's players are loaded but none is a starter, no teams message goes
        /// out.
        /// </summary>
        private bool IsTeamsReady =>
            _teamsMessage != null
            && _teamsMessage.Teams.All(x => x.Players != null && x.Details != null)
            && _teamsMessage.Teams.All(x => x.Players.Any(p => p.IsStarter));

        /// <summary>
        /// Ready as soon as the first officials update creates it, even when no official is
        /// selected.
        /// </summary>
        private bool IsOfficialsReady => _officialsMessage != null;

        /// <summary>
        /// True after the first game-details or ruleset update, because both create the setup
        /// message.
        /// </summary>
        public bool IsSetupReady => _setupMessage != null;

        /// <summary>
        /// Before the game state leaves NotStarted, updates only accumulate; SendPreMatchMessages then
        /// sends whatever is ready.
        /// </summary>
        public bool IsGameSetupConfirmed => Context.GameState != Domain.Shared.GameState.NotStarted;

        public PreMatchHandler(LiveStreamContext context)
            : base(context)
        {
        }

        public override void Clear()
        {
            _setupMessage = null;
            _teamsMessage = null;
            _officialsMessage = null;
        }

        public void UpdateGameDetails(bool? isNeutralVenue, bool? isConferenceGame)
        {
            // The assignment inside the argument creates the cached message if needed before the
            // lambda edits it, so the later checks see it.
            UpdateMessage(x =>
            {
                x.AtNeutralVenue = isNeutralVenue;
                x.InConference = isConferenceGame;
            }, _setupMessage = _setupMessage ?? new SetupMessage());

            if (IsGameSetupConfirmed && IsSetupReady)
            {
                AddSequenceMessage(_setupMessage.Copy());
            }
        }

        public void UpdateRuleset(Domain.Shared.Common.Ruleset.Ruleset ruleset)
        {
            UpdateMessage(x =>
            {
                x.PointsToWinSet = ruleset.Point.PointsToWinNormalSet;
                x.PointsToWinDeciderSet = ruleset.Point.PointsToWinTiebreak;
                // Ruleset values replace earlier ones, while game details set separately stay on
                // the same cached message.
                x.Periods.Number = ruleset.NumberOfSets;
            }, _setupMessage = _setupMessage ?? new SetupMessage());

            if (IsGameSetupConfirmed && IsSetupReady)
            {
                AddSequenceMessage(_setupMessage.Copy());
            }
        }

        public void UpdateTeamDetails(
            Domain.Shared.GameSetup.TeamDetails teamOne,
            Domain.Shared.GameSetup.TeamDetails teamTwo)
        {
            UpdateTeamsMessage(m =>
            {
                // Teams[0] and Teams[1] are the teams numbered 1 and 2 when the message was
                // created, so the order of the arguments matters.
                UpdateTeamDetails(m.Teams[0], teamOne);
                UpdateTeamDetails(m.Teams[1], teamTwo);
            });
        }

        internal static void UpdateTeamDetails(Team target, Domain.Shared.GameSetup.TeamDetails details)
        {
            // Overall wins and losses go to CompetitionStatistics, and conference wins and losses
            // go to ConferenceStatistics.
            target.Details = GameSetupTranslator.TranslateTeamDetails(details);
            target.CompetitionStatistics =
                GameSetupTranslator.TranslateTeamStatistics(details.OverallWins, details.OverallLosses);

            target.ConferenceStatistics =
                GameSetupTranslator.TranslateTeamStatistics(details.ConferenceWins, details.ConferenceLosses);

            target.TeamOfficials = GameSetupTranslator.TranslateTeamOfficials(details.Staff);
        }

        public void UpdatePlayers(
            Domain.Shared.GameSetup.Player[] teamOnePlayers,
            Domain.Shared.GameSetup.Player[] teamTwoPlayers)
        {
            UpdateTeamsMessage(message =>
            {
                // Players are replaced wholesale on each call, and readiness then depends on this
                // new list holding a starter.
                message.Teams[0].Players = GameSetupTranslator.TranslateTeamPlayers(teamOnePlayers);
                message.Teams[1].Players = GameSetupTranslator.TranslateTeamPlayers(teamTwoPlayers);
            });
        }

        public void UpdateOfficials(System.Collections.Generic.List<Domain.Shared.GameSetup.Official> officials)
        {
            UpdateMessage(x =>
            {
                // Only officials marked IsSelected are translated; unselected ones are left out of
                // the message.
                var selectedOfficials = officials.Where(official => official.IsSelected).ToList();
                x.MatchOfficials = GameSetupTranslator.TranslateOfficials(selectedOfficials);
            }, _officialsMessage = _officialsMessage ?? new OfficialsMessage());

            if (IsGameSetupConfirmed && IsOfficialsReady)
            {
                AddSequenceMessage(_officialsMessage.Copy());
            }
        }

        /// <summary>
        /// The first call creates the message with exactly two teams, numbered 1 and 2. That is why
        /// the All checks in IsTeamsReady never run over an empty list.
        /// </summary>
        public void UpdateTeamsMessage(Action<TeamsMessage> update)
        {
            _teamsMessage = _teamsMessage ?? new TeamsMessage
            {
                Teams = new System.Collections.Generic.List<Team>
                {
                    new Team { TeamNumber = 1 },
                    new Team { TeamNumber = 2 }
                }
            };

            update(_teamsMessage);
            if (IsGameSetupConfirmed && IsTeamsReady)
            {
                AddSequenceMessage(_teamsMessage.Copy());
            }
        }

        /// <summary>
        /// Sends each ready message regardless of IsGameSetupConfirmed, which lets updates gathered
        /// before confirmation go out together.
        /// </summary>
        public void SendPreMatchMessages()
        {
            if (IsSetupReady)
            {
                AddSequenceMessage(_setupMessage.Copy());
            }

            if (IsTeamsReady)
            {
                AddSequenceMessage(_teamsMessage.Copy());
            }

            if (IsOfficialsReady)
            {
                AddSequenceMessage(_officialsMessage.Copy());
            }
        }

        /// <summary>
        /// Only applies the update to the given message; the constraint limits it to message types.
        /// </summary>
        private void UpdateMessage<T>(Action<T> update, T message)
            where T : IdMessageBase, IMessage<T>
        {
            update(message);
        }
    }
}

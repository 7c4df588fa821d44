using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Basketball.Aggregators.Common.FoulTracking;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.Hubs.Extensions;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.Assist;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.Foul;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.Participation;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.Substitution;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.Turnover;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ContainerViewModels;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match.Flagging.Flags
{
    /// <summary>
    /// Represents a flag for ejected players.
    /// </summary>
    public sealed class EjectedPlayerFlag : FlagBase, IFlag
    {
        /// <summary>
        /// Flags the containers based on player ejections.
        /// </summary>
        /// <param name="flagsChangeFrom">The flag change from container.</param>
        /// <param name="matchContext">The match context.</param>
        /// <param name="updatedContainerIds">The set of updated container IDs.</param>
        public void FlagContainers(
            ActionContainerViewModel flagsChangeFrom,
            MatchContext matchContext,
            ISet<int> updatedContainerIds
        )
        {
            // Ejection state is rebuilt from scratch on every call, so the whole log is replayed
            // from the start rather than from flagsChangeFrom; fouls before the changed container
            // still decide who is ejected.
            Dictionary<long, PlayerEjectionModel> teamOnePlayerEjections = new Dictionary<long, PlayerEjectionModel>();
            Dictionary<long, PlayerEjectionModel> teamTwoPlayerEjections = new Dictionary<long, PlayerEjectionModel>();

            // Actions are visited in log order, and that order matters: an action is judged
            // against the fouls seen before it, plus the foul itself when it is a foul.
            foreach (ActionViewModel action in matchContext
                .ActionsLog.Enumerate()
                .OfType<GameActionContainerViewModel>()
                .SelectMany((c) => c.GetActions()))
            {
                HandleActionFlagging(
                    action,
                    teamOnePlayerEjections,
                    teamTwoPlayerEjections,
                    matchContext,
                    updatedContainerIds
                );
            }
        }

        /// <summary>
        /// Handles the action flagging based on the action type.
        /// </summary>
        /// <param name="action">The action.</param>
        /// <param name="teamOnePlayerEjections">The team one player ejections.</param>
        /// <param name="teamTwoPlayerEjections">The team two player ejections.</param>
        /// <param name="matchContext">The match context.</param>
        /// <param name="updatedContainerIds">The set of updated container IDs.</param>
        private static void HandleActionFlagging(
            ActionViewModel action,
            Dictionary<long, PlayerEjectionModel> teamOnePlayerEjections,
            Dictionary<long, PlayerEjectionModel> teamTwoPlayerEjections,
            MatchContext matchContext,
            ISet<int> updatedContainerIds
        )
        {
            // Participation actions list many players of both teams, so they get a set of
            // per-player flags instead of a single toggled flag.
            if (action is ParticipationViewModel participation)
            {
                HandleParticipationFlagging(
                    participation,
                    teamOnePlayerEjections,
                    teamTwoPlayerEjections,
                    matchContext,
                    updatedContainerIds
                );
            }
            else
            {
                // Any TeamId other than TeamOne, including Unknown, is treated as team two.
                var playerEjections = action.TeamId == TeamIdDto.Team1
                    ? teamOnePlayerEjections
                    : teamTwoPlayerEjections;

                var team = action.TeamId == TeamIdDto.Team1 ? matchContext.TeamOne : matchContext.TeamTwo;

                // The flag decision is made before this foul is recorded, so a foul is judged on
                // the player's earlier fouls only; the ejecting foul itself is then handled
                // through IsLastFoulEjecting on later passes.
                var shouldFlag = ShouldFlagAction(action, playerEjections, team);

                ToggleActionFlags(
                    action,
                    shouldFlag,
                    FlagViewModel.EjectedPlayer(action.Player?.ShirtNumber, action.Player?.FullName),
                    updatedContainerIds
                );

                // Only fouls feed the ejection tracking; other action types never change who is
                // ejected.
                if (action is FoulViewModel { } foul)
                {
                    TryUpdatePlayerFouls(matchContext.FixtureId, playerEjections, foul, matchContext.PlayerEjectionCalculator);
                }
            }
        }

        /// <summary>
        /// Handles the participation flagging.
        /// </summary>
        /// <param name="participation">The participation view model.</param>
        /// <param name="teamOnePlayerEjections">The team one player ejections.</param>
        /// <param name="teamTwoPlayerEjections">The team two player ejections.</param>
        /// <param name="matchContext">The match context.</param>
        /// <param name="updatedContainerIds">The set of updated container IDs.</param>
        private static void HandleParticipationFlagging(
            ParticipationViewModel participation,
            IReadOnlyDictionary<long, PlayerEjectionModel> teamOnePlayerEjections,
            IReadOnlyDictionary<long, PlayerEjectionModel> teamTwoPlayerEjections,
            MatchContext matchContext,
            ISet<int> updatedContainerIds
        )
        {
            // Flags from both teams are collected into one list so that SetActionFlagsOfType
            // replaces all ejected-player flags on the action in a single step.
            List<FlagViewModel> ejectedPlayerFlags = new List<FlagViewModel>();

            PrepareFlagsForTeam(
                participation.GetTeamParticipatingPlayers(TeamIdDto.Team1),
                teamOnePlayerEjections,
                matchContext.TeamOne.Players,
                ejectedPlayerFlags
            );

            PrepareFlagsForTeam(
                participation.GetTeamParticipatingPlayers(TeamIdDto.Team2),
                teamTwoPlayerEjections,
                matchContext.TeamTwo.Players,
                ejectedPlayerFlags
            );

            SetActionFlagsOfType(
                participation,
                GameActionFlagDto.EjectedPlayer,
                ejectedPlayerFlags,
                updatedContainerIds
            );
        }

        /// <summary>
        /// Prepares flags for a specific team.
        /// </summary>
        /// <param name="participatingPlayers">The set of participating players.</param>
        /// <param name="teamPlayerEjections">The team player ejections.</param>
        /// <param name="players">The list of players.</param>
        /// <param name="ejectedPlayerFlags">The list of ejected player flags.</param>
        private static void PrepareFlagsForTeam(
            IReadOnlySet<long> participatingPlayers,
            IReadOnlyDictionary<long, PlayerEjectionModel> teamPlayerEjections,
            List<PlayerViewModel> players,
            List<FlagViewModel> ejectedPlayerFlags
        )
        {
            foreach (long playerId in participatingPlayers)
            {
                if (teamPlayerEjections.TryGetValue(playerId, out PlayerEjectionModel playerEjection) &&
                    playerEjection.Ejected)
                {
                    // A participating player missing from the roster is skipped silently rather
                    // than flagged without a name.
                    PlayerViewModel? player = players.Find((p) => p.Id == playerId);

                    if (player != null)
                    {
                        ejectedPlayerFlags.Add(FlagViewModel.EjectedPlayer(player.ShirtNumber, player.FullName));
                    }
                }
            }
        }

        /// <summary>
        /// Tries to update player fouls.
        /// </summary>
        /// <param name="fixtureId">The fixture ID.</param>
        /// <param name="ejectedPlayers">The ejected players.</param>
        /// <param name="foul">The foul.</param>
        /// <param name="playerEjectionCalculator">The player ejection calculator.</param>
        private static void TryUpdatePlayerFouls(string fixtureId, IDictionary<long, PlayerEjectionModel> ejectedPlayers, FoulViewModel foul, IPlayerEjectionCalculator playerEjectionCalculator)
        {
            // Fouls with no player, such as team or bench fouls, are never tracked per player.
            if (foul.Player?.Id is not { } playerId)
                return;

            if (!ejectedPlayers.TryGetValue(playerId, out var playerEjection))
            {
                // Tracking entries are created lazily on a player's first foul, so a player with
                // no fouls never has an entry and is never flagged.
                playerEjection = new PlayerEjectionModel(playerId, playerEjectionCalculator);
                ejectedPlayers.Add(playerId, playerEjection);
            }

            playerEjection.AddFoul(fixtureId, foul);
        }

        /// <summary>
        /// Determines whether a given action should be flagged as an ejected player action.
        /// </summary>
        /// <param name="action">The action to check.</param>
        /// <param name="ejectedPlayers">Dictionary of ejected players, keyed by the player's ID.</param>
        /// <param name="actionTeam">The team to which the action belongs</param>
        /// <returns>True if the action should be flagged as an ejected player action; otherwise, false.</returns>
        private static bool ShouldFlagAction(
            ActionViewModel action,
            IReadOnlyDictionary<long, PlayerEjectionModel> ejectedPlayers,
            Team actionTeam
        )
        {
            if (action.Player == null)
            {
                return false;
            }

            // flag all the substitutions of an ejected player, except the 'out' substitution
            if (action is SubstitutionViewModel { IsOut: true })
            {
                return false;
            }

            if (!ejectedPlayers.TryGetValue(action.Player.Id, out var playerEjection))
            {
                return false;
            }

            // a disqualifying foul is not flagged when the player's ejection was not caused by a disqualifying foul
            if (playerEjection.IsLastFoulEjecting())
            {
                if (action is FoulViewModel foulViewModel)
                {
                    bool actualEjectionWasDisqualifying = playerEjection.EjectingFoul is { } &&
                        playerEjection.EjectingFoul.IsDisqualifying();
                    bool displayedFoulIsDisqualifying = foulViewModel.IsDisqualifying();

                    if (displayedFoulIsDisqualifying && !actualEjectionWasDisqualifying)
                    {
                        return false;
                    }
                }
            }

            // A turnover inside a foul container follows that container's foul: it is flagged only
            // when the foul itself carries the ejected-player flag.
            if (action is TurnoverViewModel && action.Container is FoulContainerViewModel { } foulContainer &&
                !foulContainer.HasFlags(GameActionFlagDto.EjectedPlayer))
            {
                return false;
            }

            // edge case where the 'foul on' is the ejecting foul itself or part of a throw-in sequence
            // the flag shouldn't be displayed on the 'foul on' as the purpose of flags is to show the reason for the ejection
            // and not to indicate chronologically when was the ejection
            if (action is FoulOnViewModel && action.Container is FoulContainerViewModel { } foulOnContainer &&
                (playerEjection.EjectingFoul?.Id == foulOnContainer.Foul.Id ||
                    (foulOnContainer.LinkedFoul != null && playerEjection.ContainsFoul(foulOnContainer.LinkedFoul)) ||
                    (foulOnContainer.CompensationFoul != null && playerEjection.ContainsFoul(foulOnContainer.CompensationFoul))))
            {
                return false;
            }

            // The query is deferred and is only evaluated by the assist check below.
            var onCourtPlayerIds = actionTeam.Players.Where((p) => p.IsOnCourt).Select((p) => p.Id);

            // An assist on a free throw by an ejected player is not flagged when the player is no
            // longer on court.
            if (action is AssistViewModel { Container: FreeThrowContainerViewModel } &&
                !onCourtPlayerIds.Contains(action.Player.Id))
            {
                return false;
            }

            return playerEjection.Ejected;
        }

        /// <summary>
        /// Represents a model for player ejections.
        /// </summary>
        private class PlayerEjectionModel
        {
            /// <summary>
            /// The player's ID.
            /// </summary>
            private readonly long _playerId;

            /// <summary>
            /// The player ejection calculator.
            /// </summary>
            private readonly IPlayerEjectionCalculator _ejectionCalculator;

            /// <summary>
            /// The list of fouls.
            /// </summary>
            private readonly List<Foul> _fouls;

            /// <summary>
            /// Initializes a new instance of the <see cref="PlayerEjectionModel"/> class.
            /// </summary>
            /// <param name="playerId">The player ID.</param>
            /// <param name="ejectionCalculator">The player ejection calculator.</param>
            public PlayerEjectionModel(long playerId, IPlayerEjectionCalculator ejectionCalculator)
            {
                _playerId = playerId;
                _ejectionCalculator = ejectionCalculator;
                _fouls = new List<Foul>();
            }

            /// <summary>
            /// Gets the ejecting foul.
            /// </summary>
            public Foul? EjectingFoul { get; private set; }

            /// <summary>
            /// Gets a value indicating whether the player is ejected.
            /// </summary>
            public bool Ejected => EjectingFoul is { };

            /// <summary>
            /// Checks if the last added foul is the ejecting foul.
            /// </summary>
            /// <returns>True if the last foul is the ejecting foul; otherwise, false.</returns>
            public bool IsLastFoulEjecting() => EjectingFoul == _fouls.LastOrDefault();

            /// <summary>
            /// Determines whether the specified foulViewModel contains any foul in the collection.
            /// </summary>
            /// <param name="foulViewModel">The foulViewModel to be evaluated.</param>
            /// <returns>
            /// True if any foul is found in the collection; otherwise, false.
            /// </returns>
            public bool ContainsFoul(FoulViewModel foulViewModel)
            {
                return _fouls.Any((f) => f.Id == foulViewModel.Id);
            }

            /// <summary>
            /// Adds a foul to the player ejection model.
            /// </summary>
            /// <param name="fixtureId">The fixture ID.</param>
            /// <param name="foulViewModel">The foul.</param>
            public void AddFoul(string fixtureId, FoulViewModel foulViewModel)
            {
                // TeamId is set to Unknown because only the player reference is used to find the
                // ejection reason.
                var foul = new Foul
                {
                    FixtureId = fixtureId,
                    Id = foulViewModel.Id,
                    TeamId = TeamIdDto.Unspecified,
                    Type = foulViewModel.Subtype.ToEventActionSubtype(),
                    PersonReference = PersonReference.FromPlayer(_playerId),
                };

                _fouls.Add(foul);

                // Once ejected, the ejecting foul stays fixed at the first foul that caused it;
                // later fouls are recorded but never move it.
                if (Ejected)
                {
                    return;
                }

                // The calculator gets every foul recorded so far, so a reason such as an
                // accumulated foul count is judged on the whole history.
                var reason = _ejectionCalculator.FindEjectionReason(fixtureId, _playerId, _fouls.ToArray());
                if (reason != EjectionReason.None)
                {
                    EjectingFoul = foul;
                }
            }
        }
    }
}

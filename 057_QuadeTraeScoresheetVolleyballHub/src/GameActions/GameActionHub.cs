/*
 * Receives live scoresheet actions from SignalR clients and turns each one into a domain command
 * for one fixture. Almost every method makes a single SendCommand call on the game lifecycle
 * manager, passing the fixture id, the request metadata, and a lambda that fills the command from
 * client models converted with Translate. The Task from that call is returned directly. Protest,
 * medical assistance and challenge start and set calls first pass through DoIfFeatureIsEnabled,
 * which throws a HubException when the feature is off. The matching edit methods are not gated.
 * StartSanction is the only method that reads aggregated game state before it sends, using it to
 * link a new sanction to the previous one.
 */
using QuadeTra.eScoresheet.Volleyball.Domain.Commands.Common.GameNote;
using QuadeTra.eScoresheet.Volleyball.Domain.Commands.Common.Interruption;
using QuadeTra.eScoresheet.Volleyball.Domain.Commands.Common.ScoreReliability;
using QuadeTra.LiveStats.Hubs;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.Providers;
using QuadeTra.eScoresheet.Volleyball.UiAggregation.Games;
using QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.ActionLogging;
using QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.Containers;
using QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.Setup;
using QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Translators;
using QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.Rally;
using Microsoft.AspNetCore.SignalR;
using PlayerCourtPositionDto = QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.PlayerCourtPosition;
using PlayerCourtPositionDom = QuadeTra.eScoresheet.Volleyball.Domain.Shared.PlayerCourtPosition;
using QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.Common;
using QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models;
using QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.CoinToss;
using QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.Gamesets;
using QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.Match;
using QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.Sanction;
using QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.Substitution;
using QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.Timeout;
using QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.CourtSwitch;
using QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.Protest;
using QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.MedicalAssistance;
using QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.StartingLineups;
using QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.Challenge;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions.Interfaces;

namespace QuadeTra.eScoresheet.Volleyball.Hubs.GameActions
{    
        /// <summary>
        /// SignalR invokes each public method here at a client's request and binds arguments by
        /// position, so a method's parameter order is part of its contract with clients. The hub
        /// keeps no state of its own beyond the injected services. SignalR creates a hub instance
        /// for each invocation, so any value stored in a field would not survive between calls.
        /// </summary>
        public class GameActionHub : Hub<IGameActionHubClient>
        {
            /// <summary>
            /// Every command leaves the hub through this manager. Each method passes the fixture id
            /// and request metadata through unchanged, so the manager can tell which game the
            /// command belongs to.
            /// </summary>
            private readonly IGameLifecycleManager _gameLifecycleManager;
            /// <summary>
            /// Only StartSanction reads this. It uses it to inspect the fixture's action log, score
            /// and current gameset before it decides whether to link a new sanction.
            /// </summary>
            private readonly ISharedActionAggregator _sharedActionAggregator;
            /// <summary>
            /// Supplies the protest, medical assistance and challenge flags that
            /// DoIfFeatureIsEnabled checks.
            /// </summary>
            private readonly GameFeaturesProvider _gameFeaturesProvider;

            /// <summary>
            /// The services come from dependency injection and are stored without checks. A null
            /// service would only show itself at the first call that uses it.
            /// </summary>
            public GameActionHub(IGameLifecycleManager gameLifecycleManager, ISharedActionAggregator sharedActionAggregator, GameFeaturesProvider gameFeaturesProvider)
            {
                _gameLifecycleManager = gameLifecycleManager;
                _sharedActionAggregator = sharedActionAggregator;
                _gameFeaturesProvider = gameFeaturesProvider;
            }

            /// <summary>
            /// The interruption type is nullable and is translated to the nullable domain type, so
            /// this method places no restriction on null. Any rule about a null value lies with the
            /// translation or the command.
            /// </summary>
            public Task SetInterruption(RequestMetadata requestMetadata, string fixtureId, InterruptionType? interruptionType)
            {
                // The generic argument selects the command type, and the lambda sets its
                // properties. The returned Task goes straight back to SignalR, so any exception
                // from sending reaches the calling client as an invocation error.
                return _gameLifecycleManager.SendCommand<SetInterruptionCommand>(
                    fixtureId,
                    requestMetadata,
                    c =>
                    {
                        // Client enums and models are never put on commands directly. Each value
                        // goes through Translate into the domain type of the same name, which
                        // keeps the UI aggregation models apart from the domain commands.
                        c.InterruptionType = interruptionType.Translate<Domain.Shared.Common.InterruptionType?>();
                    }
                );
            }

            /// <summary>
            /// Unlike SetInterruption, the reliability type is not nullable, so a client must
            /// always supply a value.
            /// </summary>
            public Task SetScoreReliability(RequestMetadata requestMetadata, string fixtureId, ScoreReliabilityType scoreReliabilityType)
            {
                return _gameLifecycleManager.SendCommand<SetScoreReliabilityCommand>(
                    fixtureId,
                    requestMetadata,
                    c =>
                    {
                        c.ScoreReliabilityType = scoreReliabilityType.Translate<Domain.Shared.Common.ScoreReliabilityType>();
                    }
                );
            }

            /// <summary>
            /// The flag is checked when the hub method is called, before the delegate runs, so a
            /// disabled feature never builds or sends a command. The exception is thrown
            /// synchronously rather than returned as a faulted Task. SignalR reports either one to
            /// the caller. HubException is the exception type whose message SignalR passes on to
            /// the client instead of a generic error text.
            /// </summary>
            private static Task DoIfFeatureIsEnabled(bool isFeatureEnabled, Func<Task> action)
            {
                if (!isFeatureEnabled)
                {
                    throw new HubException("This feature is not enabled.");
                }
                // When the flag is on, the delegate's Task is returned unchanged. The caller then
                // sees the same result as if SendCommand had been called without the guard.
                return action();
            }

            #region Common actions
            /// <summary>
            /// Only the action id is sent and no action kind. The command therefore has nothing but
            /// the id to find the action it cancels and deletes.
            /// </summary>
            public Task CancelAndDeleteAction(RequestMetadata requestMetadata, string fixtureId, Guid actionId)
            {
                return _gameLifecycleManager.SendCommand<CancelAndDeleteActionCommand>(
                    fixtureId,
                    requestMetadata,
                    c =>
                    {
                        c.ActionId = actionId;
                    }
                );
            }

            /// <summary>
            /// Flags by id alone. The edit and insert methods further down also carry an
            /// IsUserFlagged value, taken from the client's container, alongside their other data.
            /// </summary>
            public Task FlagAction(RequestMetadata requestMetadata, string fixtureId, Guid actionId)
            {
                return _gameLifecycleManager.SendCommand<FlagActionCommand>(
                    fixtureId,
                    requestMetadata,
                    c =>
                    {
                        c.ActionId = actionId;
                    }
                );
            }

            /// <summary>
            /// The data URL is forwarded exactly as received, and nothing here checks its format or
            /// size. The pair of action id and signature type names the signature slot being
            /// filled.
            /// </summary>
            public Task SetSignature(RequestMetadata requestMetadata, string fixtureId, Guid actionId, SignatureType signatureType, string signatureDataUrl)
            {
                return _gameLifecycleManager.SendCommand<SetSignatureCommand>(
                    fixtureId,
                    requestMetadata,
                    c =>
                    {
                        c.ActionId = actionId;
                        c.SignatureType = signatureType.Translate<Domain.Shared.GameActions.Signature.SignatureType>();
                        c.SignatureDataUrl = signatureDataUrl;
                    }
                );
            }

            /// <summary>
            /// Addresses the same slot as SetSignature, using the action id and the translated
            /// signature type, but sends no data.
            /// </summary>
            public Task IgnoreSignature(RequestMetadata requestMetadata, string fixtureId, Guid actionId, SignatureType signatureType)
            {
                return _gameLifecycleManager.SendCommand<IgnoreSignatureCommand>(
                    fixtureId,
                    requestMetadata,
                    c =>
                    {
                        c.ActionId = actionId;
                        c.SignatureType = signatureType.Translate<Domain.Shared.GameActions.Signature.SignatureType>();
                    }
                );
            }

            /// <summary>
            /// Confirmation carries only the action id, like FlagAction and CancelAndDeleteAction.
            /// </summary>
            public Task ConfirmAction(RequestMetadata requestMetadata, string fixtureId, Guid actionId)
            {
                return _gameLifecycleManager.SendCommand<ConfirmActionCommand>(
                    fixtureId,
                    requestMetadata,
                    c =>
                    {
                        c.ActionId = actionId;
                    }
                );
            }
            #endregion

            #region Starting Lineups actions
            /// <summary>
            /// Each lineup is optional, and the two are handled independently. A null list stays
            /// null in the container, while a non-null list has every court position translated, in
            /// order, into a new list. For example, six positions for team one and null for team
            /// two produce a container with six domain positions for team one and no lineup for
            /// team two.
            /// </summary>
            public Task SetStartingLineups(
                RequestMetadata requestMetadata, 
                string fixtureId, 
                Guid lineupsId, 
                List<PlayerCourtPositionDto>? teamOneLineup, 
                List<PlayerCourtPositionDto>? teamTwoLineup)
            {
                return _gameLifecycleManager.SendCommand<SetStartingLineupsCommand>(
                    fixtureId,
                    requestMetadata,
                    c =>
                    {
                        // The lineup id comes from the client. This method does not generate one.
                        c.StartingLineupId = lineupsId;
                        c.StartingLineup = new Domain.Shared.Containers.StartingLineupContainer
                        {
                            TeamOneLineup = teamOneLineup?.Select(l => l.Translate<PlayerCourtPositionDom>()).ToList(),
                            TeamTwoLineup = teamTwoLineup?.Select(l => l.Translate<PlayerCourtPositionDom>()).ToList()
                        };
                    }
                );
            }

            /// <summary>
            /// Uses the same per-team mapping as SetStartingLineups, but the lists and the user
            /// flag come from a LineupContainer, and the target is an existing action id. The
            /// container itself is read directly, so it must not be null; only the two lists inside
            /// it may be null.
            /// </summary>
            public Task EditLineupsAction(
                 RequestMetadata requestMetadata,
                 string fixtureId,
                 Guid actionId,
                 LineupContainer lineup)
            {
                return _gameLifecycleManager.SendCommand<EditStartingLineupsCommand>(
                    fixtureId,
                    requestMetadata,
                    c =>
                    {
                        c.ActionId = actionId;
                        c.IsUserFlagged = lineup.IsUserFlagged;
                        c.StartingLineup = new Domain.Shared.Containers.StartingLineupContainer
                        {
                            TeamOneLineup = lineup.TeamOneLineup?.Select(l => l.Translate<PlayerCourtPositionDom>()).ToList(),
                            TeamTwoLineup = lineup.TeamTwoLineup?.Select(l => l.Translate<PlayerCourtPositionDom>()).ToList()
                        };
                    }
                );
            }
            #endregion

            #region Coin Toss actions
            /// <summary>
            /// Records the winner for the coin toss named by coinTossId. The winner's team id is
            /// translated to the domain team id.
            /// </summary>
            public Task SetCoinTossWinnerTeam(RequestMetadata requestMetadata, string fixtureId, Guid coinTossId, TeamId winnerTeamId)
            {
                return _gameLifecycleManager.SendCommand<SetCoinTossWinnerCommand>(
                    fixtureId,
                    requestMetadata,
                    c =>
                    {
                        c.CoinTossId = coinTossId;
                        c.WinnerTeamId = winnerTeamId.Translate<Domain.Shared.TeamId>();
                    }
                );
            }

            /// <summary>
            /// Each call carries one team's choice, together with that team's id. Recording the
            /// choices of both teams therefore takes two calls with the same coin toss id.
            /// </summary>
            public Task SetCoinTossTeamChoice(RequestMetadata requestMetadata, string fixtureId, Guid coinTossId,
                TeamId teamId, CoinTossOption teamChoice)
            {
                return _gameLifecycleManager.SendCommand<SetCoinTossTeamChoiceCommand>(
                    fixtureId,
                    requestMetadata,
                    c =>
                    {
                        c.CoinTossId = coinTossId;
                        c.TeamId = teamId.Translate<Domain.Shared.TeamId>();
                        c.TeamChoice = teamChoice.Translate<Domain.Shared.GameActions.CoinToss.CoinTossOption>();
                    }
                );
            }

            /// <summary>
            /// The captain is sent as a team plus an int player id. UnsetCoinTossCaptain sends the
            /// same coin toss and team without a player.
            /// </summary>
            public Task SetCoinTossCaptain(RequestMetadata requestMetadata, string fixtureId, Guid coinTossId, TeamId teamId, int playerId)
            {
                return _gameLifecycleManager.SendCommand<SetCoinTossCaptainCommand>(
                    fixtureId,
                    requestMetadata,
                    c =>
                    {
                        c.CoinTossId = coinTossId;
                        c.TeamId = teamId.Translate<Domain.Shared.TeamId>();
                        c.PlayerId = playerId;
                    }
                );
            }

            public Task UnsetCoinTossCaptain(RequestMetadata requestMetadata, string fixtureId, Guid coinTossId, TeamId teamId)
            {
                return _gameLifecycleManager.SendCommand<UnsetCoinTossCaptainCommand>(
                    fixtureId,
                    requestMetadata,
                    c =>
                    {
                        c.CoinTossId = coinTossId;
                        c.TeamId = teamId.Translate<Domain.Shared.TeamId>();
                    }
                );
            }

            /// <summary>
            /// Rebuilds the whole coin toss from the container rather than changing single fields.
            /// The winner, both choices, both captain ids and all signatures are sent together.
            /// Signatures is projected with Select and no null check, so the container must hold a
            /// list. An empty list gives an empty signature list, while a null one makes Select
            /// throw ArgumentNullException inside the configuring lambda.
            /// </summary>
            public Task EditCoinTossAction(
                RequestMetadata requestMetadata,
                string fixtureId,
                Guid actionId,
                CoinTossContainer coinToss)
            {
                return _gameLifecycleManager.SendCommand<EditCoinTossCommand>(
                    fixtureId,
                    requestMetadata,
                    c =>
                    {
                        c.ActionId = actionId;
                        c.IsUserFlagged = coinToss.IsUserFlagged;
                        c.CoinToss = new Domain.Shared.Containers.CoinTossContainer
                        {
                            WinnerTeamId = coinToss.WinnerTeamId.Translate<Domain.Shared.TeamId>(),
                            TeamOneChoice = coinToss.TeamOneChoice.Translate<Domain.Shared.GameActions.CoinToss.CoinTossOption>(),
                            TeamTwoChoice = coinToss.TeamTwoChoice.Translate<Domain.Shared.GameActions.CoinToss.CoinTossOption>(),
                            TeamOneCaptainId = coinToss.TeamOneCaptainId,
                            TeamTwoCaptainId = coinToss.TeamTwoCaptainId,
                            Signatures = coinToss.Signatures.Select(s => s.Translate<Domain.Shared.Containers.SignatureContainer>()).ToList()
                        };
                    }
                );
            }
            #endregion

            #region Rally actions
            /// <summary>
            /// Sends the serving team, the server's player id and the server's court position. No
            /// rally id is passed in or returned here, so the id that AddPointAndCloseRally needs
            /// is not produced by this hub.
            /// </summary>
            public Task ServeBallAndStartRally(
                RequestMetadata requestMetadata,
                string fixtureId,
                TeamId teamId,
                int serverId,
                int serverPosition)
            {
                return _gameLifecycleManager.SendCommand<ServeAndStartRallyCommand>(
                    fixtureId,
                    requestMetadata,
                    c =>
                    {
                        c.TeamId = teamId.Translate<Domain.Shared.TeamId>();
                        c.ServerId = serverId;
                        c.ServerPosition = serverPosition;
                    }
                );
            }

            /// <summary>
            /// Names the rally to close by its id and sends the winning team, translated to the
            /// domain team id.
            /// </summary>
            public Task AddPointAndCloseRally(
                RequestMetadata requestMetadata,
                string fixtureId,
                Guid rallyId,
                TeamId winnerTeam)
            {
                return _gameLifecycleManager.SendCommand<AddPointAndCloseRallyCommand>(
                    fixtureId,
                    requestMetadata,
                    c =>
                    {
                        c.RallyId = rallyId;
                        c.WinnerTeamId = winnerTeam.Translate<Domain.Shared.TeamId>();
                    }
                );
            }

            /// <summary>
            /// Only the server id, the winner and the user flag of an existing rally are forwarded.
            /// The container's serving team and server position are not sent, so changes the client
            /// makes to them have no effect through this method.
            /// </summary>
            public Task EditRallyAction(
                RequestMetadata requestMetadata,
                string fixtureId,
                Guid actionId,
                RallyContainer rally)
            {
                return _gameLifecycleManager.SendCommand<EditRallyCommand>(
                    fixtureId,
                    requestMetadata,
                    c =>
                    {
                        c.ActionId = actionId;
                        c.ServerId = rally.ServerId;
                        c.WinnerTeamId = rally.WinnerTeamId.Translate<Domain.Shared.TeamId>();
                        c.IsUserFlagged = rally.IsUserFlagged;
                    }
                );
            }

            /// <summary>
            /// Unlike EditRallyAction, an insert sends a complete rally: serving team, server id,
            /// server position and winner. The rally is placed after afterActionId within
            /// gamesetNumber.
            /// </summary>
            public Task InsertRally(
                RequestMetadata requestMetadata,
                string fixtureId,
                Guid afterActionId,
                int gamesetNumber,
                RallyContainer rally)
            {
                return _gameLifecycleManager.SendCommand<InsertRallyCommand>(
                    fixtureId,
                    requestMetadata,
                    c =>
                    {
                        c.AfterActionId = afterActionId;
                        c.GamesetNumber = gamesetNumber;
                        c.IsUserFlagged = rally.IsUserFlagged;
                        // The domain RallyContainer is built with a positional constructor. The
                        // argument order here (serving team, server id, server position, winner)
                        // must match that constructor's parameter order.
                        c.Rally = new Domain.Shared.Containers.RallyContainer(
                            rally.ServingTeam.Translate<Domain.Shared.TeamId>(),
                            rally.ServerId,
                            rally.ServerPosition,
                            rally.WinnerTeamId.Translate<Domain.Shared.TeamId>()
                            );
                    }
                );
            }
            #endregion

            #region Substitution actions
            /// <summary>
            /// Uses the SendCommand overload with no configuring lambda, so the command carries
            /// only the fixture and the metadata. The substitution id that the follow-up calls need
            /// is not created here.
            /// </summary>
            public Task StartSubstitution(RequestMetadata requestMetadata, string fixtureId)
            {
                return _gameLifecycleManager.SendCommand<AddSubstitutionCommand>(
                   fixtureId,
                   requestMetadata
                );
            }

            /// <summary>
            /// The substitution item id is required here, whereas SetSubstitutedOutPlayer accepts
            /// null. Setting the incoming player therefore needs an item id the client already
            /// holds. The player id is a long, assigned to the command's PlayerId.
            /// </summary>
            public Task SetSubstitutedInPlayer(
                RequestMetadata requestMetadata,
                string fixtureId,
                Guid substitutionId,
                TeamId teamId,
                Guid substitutionItemId,
                long playerInId)
            {
                return _gameLifecycleManager.SendCommand<SetSubstitutedInPlayerCommand>(
                    fixtureId,
                    requestMetadata,
                    c =>
                    {
                        c.SubstitutionId = substitutionId;
                        c.TeamId = teamId.Translate<Domain.Shared.TeamId>();
                        c.SubstitutionItemId = substitutionItemId;
                        c.PlayerId = playerInId;
                    }
                );
            }

            public Task SetSubstitutedOutPlayer(
                RequestMetadata requestMetadata,
                string fixtureId,
                Guid substitutionId,
                TeamId teamId,
                Guid? substitutionItemId,
                long playerOutId)
            {

                    // The nullable item id is passed through unchanged, so a null reaches the
                    // command as null. SetMedicalTimeoutSubstitutedOutPlayer, by contrast,
                    // replaces a null id with a new Guid.
                    return _gameLifecycleManager.SendCommand<SetSubstitutedOutPlayerCommand>(
                        fixtureId,
                        requestMetadata,
                        c =>
                        {
                            c.SubstitutionId = substitutionId;
                            c.TeamId = teamId.Translate<Domain.Shared.TeamId>();
                            c.SubstitutionItemId = substitutionItemId;
                            c.PlayerId = playerOutId;
                        }
                    );

            }

            /// <summary>
            /// Sends the container's substitution items, each translated to a domain
            /// SubstitutionItem, for an existing action. Substitutions is projected with Select, so
            /// it must not be null. An empty list sends an empty item list.
            /// </summary>
            public Task EditSubstitution(RequestMetadata requestMetadata,
                string fixtureId,
                Guid actionId,
                SubstitutionContainer substitution)
            {
                return _gameLifecycleManager.SendCommand<EditSubstitutionCommand>(
                   fixtureId,
                   requestMetadata,
                   c =>
                   {
                       c.ActionId = actionId;
                       c.IsUserFlagged = substitution.IsUserFlagged;
                       c.SubstitutionItems = substitution.Substitutions.Select(s => s.Translate<Domain.Shared.GameActions.Substitution.SubstitutionItem>()).ToList();
                   }
                );
            }
            /// <summary>
            /// Uses the same item mapping as EditSubstitution, placed after afterActionId within
            /// gamesetNumber. Here and in InsertRally, afterActionId comes before gamesetNumber.
            /// InsertSanction, InsertTimeout and InsertCourtSwitch take the two in the opposite
            /// order. Because SignalR binds arguments by position, clients must follow each
            /// signature exactly.
            /// </summary>
            public Task InsertSubstitution(
                RequestMetadata requestMetadata,
                string fixtureId,
                Guid afterActionId,
                int gamesetNumber,
                SubstitutionContainer substitution)
            {
                return _gameLifecycleManager.SendCommand<InsertSubstitutionCommand>(
                    fixtureId,
                    requestMetadata,
                    c =>
                    {
                        c.AfterActionId = afterActionId;
                        c.GamesetNumber = gamesetNumber;
                        c.IsUserFlagged = substitution.IsUserFlagged;
                        c.SubstitutionItems = substitution.Substitutions.Select(s => s.Translate<Domain.Shared.GameActions.Substitution.SubstitutionItem>()).ToList();
                    }
                );
            }
            #endregion

            #region Gamesets, Match actions
            /// <summary>
            /// This method is to start a gameset
            /// </summary>
            public Task StartGameset(RequestMetadata requestMetadata,
                string fixtureId)
            {
                // The client sends nothing beyond the fixture, so it does not choose which gameset
                // starts.
                return _gameLifecycleManager.SendCommand<StartGamesetCommand>(
                    fixtureId,
                    requestMetadata
                );
            }

            /// <summary>
            ///  This method is to end a gameset or a match
            /// </summary>
            public Task EndGamesetOrMatch(
                RequestMetadata requestMetadata,
                string fixtureId,
                TeamId? winner,
                EndOf endOf,
                ReasonOfEnding reason)
            {
               // Only EndOf.Gameset selects EndGamesetCommand; every other EndOf value falls to
               // the discard arm and sends EndMatchCommand. Both arms fill the same winner and
               // reason. For example, endOf Gameset with a null winner sends EndGamesetCommand
               // with a null winner. The same arguments with any other endOf send EndMatchCommand
               // instead.
               return  endOf switch
                {
                    EndOf.Gameset => _gameLifecycleManager.SendCommand<EndGamesetCommand>(
                        fixtureId,
                        requestMetadata,
                        c =>
                        {
                            // The winner is nullable and translated to a nullable domain team id,
                            // so an end without a winner is passed on rather than rejected here.
                            c.Winner = winner.Translate<Domain.Shared.TeamId?>();
                            c.Reason = reason.Translate<Domain.Shared.ReasonOfEnding>();
                        }
                    ),
                    _ => _gameLifecycleManager.SendCommand<EndMatchCommand>(
                        fixtureId,
                        requestMetadata,
                        c =>
                        {
                            c.Winner = winner.Translate<Domain.Shared.TeamId?>();
                            c.Reason = reason.Translate<Domain.Shared.ReasonOfEnding>();
                        }
                    )
                };
            }

            /// <summary>
            ///  This method is to confirm a gameset
            /// </summary>
            public Task ConfirmGamesetEnd(
                RequestMetadata requestMetadata,
                string fixtureId)
            {
                // This command has no payload; only the fixture and the metadata identify what is
                // being confirmed.
                return _gameLifecycleManager.SendCommand<ConfirmGamesetCommand>(
                    fixtureId,
                    requestMetadata
                );
            }

            /// <summary>
            ///  This method is to confirm a match
            /// </summary>
            public Task ConfirmMatchEnd(
                RequestMetadata requestMetadata,
                string fixtureId)
            {
                // This is the match counterpart of ConfirmGamesetEnd and also carries no payload.
                return _gameLifecycleManager.SendCommand<ConfirmMatchCommand>(
                    fixtureId,
                    requestMetadata
                );
            }

            #endregion

            #region Sanction Actions
            /// <summary>
            /// Decides whether the new sanction extends the previous one, and only then sends the
            /// command. The decision reads the aggregated state for the fixture at the moment the
            /// call arrives. It reflects whatever the aggregator holds at that point, not any
            /// command still on its way.
            /// </summary>
            public Task StartSanction(
                RequestMetadata requestMetadata,
                string fixtureId,
                TeamId teamId,
                SanctionOutcome? outcome)
            {
                var sharedState = _sharedActionAggregator.GetSharedValue(fixtureId);
                // The last logged action may be null. A null value fails the SanctionAction type
                // test below, so it never leads to a link.
                SharedAggregators.ActionLogs.Actions.GameAction? lastAction = sharedState.ActionLog.Actions.Last;

                // Both conditions must hold: the current gameset is already finished by score, and
                // the most recent action is itself a sanction. For example, if the set has reached
                // its final score and a sanction was just logged, the new sanction's
                // LinkedSanctionId is that sanction's id. If the last action was anything else, or
                // the set is still in play, the link is null.
                bool isExtendedSanction =
                    sharedState.GameScore.Scoreboard.Score.IsFinishedByScore(sharedState.Gameset.CurrentGamesetNumber)
                    && lastAction is SharedAggregators.ActionLogs.Actions.SanctionAction;

                return _gameLifecycleManager.SendCommand<AddSanctionCommand>(
                    fixtureId,
                    requestMetadata,
                    c => {
                        c.SanctionedTeamId = teamId.Translate<Domain.Shared.TeamId>();
                        c.SanctionOutcome = outcome.Translate<Domain.Shared.GameActions.Sanction.SanctionOutcome?>();
                        // On the true branch, lastAction has already passed the SanctionAction
                        // type test, so it is not null there. The null-conditional operator only
                        // satisfies the nullable type.
                        c.LinkedSanctionId = isExtendedSanction
                            ? lastAction?.Id
                            : null;
                    }
                );
            }

            /// <summary>
            /// The player id is nullable, so a receiver without a player can be sent. SanctionFor
            /// is translated to the domain enum.
            /// </summary>
            public Task SetSanctionReceiver(
                RequestMetadata requestMetadata,
                string fixtureId,
                Guid sanctionId,
                SanctionFor sanctionFor,
                long? playerId)
            {
                return _gameLifecycleManager.SendCommand<SetSanctionReceiverCommand>(
                    fixtureId,
                    requestMetadata,
                    c =>
                    {
                        c.SanctionId = sanctionId;
                        c.SanctionFor = sanctionFor.Translate<Domain.Shared.GameActions.Sanction.SanctionFor>();
                        c.SanctionedPlayerId = playerId;
                    }
                );
            }

            /// <summary>
            /// Sets only the sanction type on the sanction named by sanctionId.
            /// </summary>
            public Task SetTeamSanctionType(
                RequestMetadata requestMetadata,
                string fixtureId,
                Guid sanctionId,
                SanctionType type)
            {
                return _gameLifecycleManager.SendCommand<SetSanctionTypeCommand>(
                    fixtureId,
                    requestMetadata,
                    c =>
                    {
                        c.SanctionId = sanctionId;
                        c.SanctionType = type.Translate<Domain.Shared.GameActions.Sanction.SanctionType>();
                    }
                );
            }

            /// <summary>
            /// A shortcut that sends the same SetSanctionReceiverCommand as SetSanctionReceiver,
            /// with SanctionFor fixed to Player. The required int player id goes into the same
            /// property that SetSanctionReceiver fills with a nullable long.
            /// </summary>
            public Task SetSanctionPlayer(
                RequestMetadata requestMetadata,
                string fixtureId,
                Guid sanctionId,
                int playerId)
            {
                return _gameLifecycleManager.SendCommand<SetSanctionReceiverCommand>(
                    fixtureId,
                    requestMetadata,
                    c =>
                    {
                        c.SanctionId = sanctionId;
                        c.SanctionFor = SanctionFor.Player.Translate<Domain.Shared.GameActions.Sanction.SanctionFor>();
                        c.SanctionedPlayerId = playerId;
                    }
                );
            }

            /// <summary>
            /// The outcome is nullable and translated to the nullable domain enum, so this method
            /// accepts null.
            /// </summary>
            public Task SetSanctionOutcome(
                RequestMetadata requestMetadata,
                string fixtureId,
                Guid sanctionId,
                SanctionOutcome? outcome)
            {
                return _gameLifecycleManager.SendCommand<SetSanctionOutcomeCommand>(fixtureId,
                    requestMetadata,
                    c =>
                    {
                        c.SanctionId = sanctionId;
                        c.SanctionOutcome = outcome.Translate<Domain.Shared.GameActions.Sanction.SanctionOutcome?>();
                    }
                );
            }

            /// <summary>
            /// The nullable id of the player brought in is forwarded as received, with no
            /// translation.
            /// </summary>
            public Task SetSanctionSubstitutedInPlayer(
                RequestMetadata requestMetadata,
                string fixtureId,
                Guid sanctionId,
                long? substitutedInPlayerId)
            {
                return _gameLifecycleManager.SendCommand<SetSanctionSubstitutedInPlayerCommand>(
                    fixtureId,
                    requestMetadata,
                    c =>
                    {
                        c.SanctionId = sanctionId;
                        c.SubstitutedInPlayerId = substitutedInPlayerId;
                    }
                );
            }

            /// <summary>
            /// Only the id of the last sanction is passed; no other sanction ids are sent.
            /// </summary>
            public Task CancelAndDeleteLastSanctions(
                RequestMetadata requestMetadata,
                string fixtureId,
                Guid lastSanctionId)
            {
                return _gameLifecycleManager.SendCommand<CancelAndDeleteLastSanctionsCommand>(
                    fixtureId,
                    requestMetadata,
                    c =>
                    {
                        c.LastSanctionId = lastSanctionId;
                    }
                );
            }

            /// <summary>
            /// Rebuilds the whole sanction from the container: team, receiver kind, player, type,
            /// outcome and substituted-in player. Type and outcome translate to nullable domain
            /// enums, while team and SanctionFor translate to non-nullable ones.
            /// </summary>
            public Task EditSanction(
                RequestMetadata requestMetadata,
                string fixtureId,
                Guid actionId,
                SanctionContainer sanction)
            {
                return _gameLifecycleManager.SendCommand<EditSanctionCommand>(
                    fixtureId,
                    requestMetadata,
                    c =>
                    {
                        c.ActionId = actionId;
                        c.Sanction = new Domain.Shared.Containers.SanctionContainer
                        {
                            SanctionedTeamId = sanction.SanctionedTeamId.Translate<Domain.Shared.TeamId>(),
                            SanctionFor = sanction.SanctionFor.Translate<Domain.Shared.GameActions.Sanction.SanctionFor>(),
                            SanctionedPlayerId = sanction.SanctionedPlayerId,
                            SanctionType = sanction.SanctionType.Translate<Domain.Shared.GameActions.Sanction.SanctionType?>(),
                            SanctionOutcome = sanction.SanctionOutcome.Translate<Domain.Shared.GameActions.Sanction.SanctionOutcome?>(),
                            SubstitutedInPlayerId = sanction.SubstitutedInPlayerId,
                        };
                        c.IsUserFlagged = sanction.IsUserFlagged;
                    }
                );
            }

            public Task InsertSanction(
                RequestMetadata requestMetadata,
                string fixtureId,
                int gamesetNumber,
                Guid afterActionId,
                SanctionContainer sanction)
            {
                // Uses the same sanction mapping as EditSanction, plus the gameset and the id of
                // the preceding action. The mapping is written out in both methods, so a new
                // sanction field has to be added to both.
                return _gameLifecycleManager.SendCommand<InsertSanctionCommand>(
                    fixtureId,
                    requestMetadata,
                    c =>
                    {
                        c.AfterActionId = afterActionId;
                        c.GamesetNumber = gamesetNumber;
                        c.Sanction = new Domain.Shared.Containers.SanctionContainer
                        {
                            SanctionedTeamId = sanction.SanctionedTeamId.Translate<Domain.Shared.TeamId>(),
                            SanctionFor = sanction.SanctionFor.Translate<Domain.Shared.GameActions.Sanction.SanctionFor>(),
                            SanctionedPlayerId = sanction.SanctionedPlayerId,
                            SanctionType = sanction.SanctionType.Translate<Domain.Shared.GameActions.Sanction.SanctionType?>(),
                            SanctionOutcome = sanction.SanctionOutcome.Translate<Domain.Shared.GameActions.Sanction.SanctionOutcome?>(),
                            SubstitutedInPlayerId = sanction.SubstitutedInPlayerId,
                        };
                        c.IsUserFlagged = sanction.IsUserFlagged;
                    }
                );
            }
            #endregion

            #region Timeout Actions
            /// <summary>
            /// Adds a timeout to a gameset without a preceding action id. Unlike EditTimeout and
            /// InsertTimeout, it does not forward the container's IsUserFlagged value.
            /// </summary>
            public Task AddTimeout(
                RequestMetadata requestMetadata,
                string fixtureId,
                int gamesetNumber,
                TimeoutContainer timeout)
            {
                return _gameLifecycleManager.SendCommand<AddTimeoutCommand>(
                    fixtureId,
                    requestMetadata,
                    c =>
                    {
                        c.GamesetNumber = gamesetNumber;
                        // The constructor is positional: team (translated to a nullable team id),
                        // type, subtype, duration and count. This order is repeated in EditTimeout
                        // and InsertTimeout and must match the domain TimeoutContainer
                        // constructor.
                        c.Timeout = new Domain.Shared.Containers.TimeoutContainer(
                            timeout.TeamId.Translate<Domain.Shared.TeamId?>(),
                            timeout.Type.Translate<Domain.Shared.GameActions.Timeout.TimeoutType>(),
                            timeout.Subtype.Translate<Domain.Shared.GameActions.Timeout.TimeoutSubtype>(),
                            timeout.Duration,
                            timeout.Count
                            );
                    }
                );
            }

            /// <summary>
            /// Builds the same container as AddTimeout and adds the target action id and the user
            /// flag.
            /// </summary>
            public Task EditTimeout(
                RequestMetadata requestMetadata,
                string fixtureId,
                Guid actionId,
                TimeoutContainer timeout)
            {
                return _gameLifecycleManager.SendCommand<EditTimeoutCommand>(
                    fixtureId,
                    requestMetadata,
                    c =>
                    {
                        c.ActionId = actionId;
                        c.Timeout = new Domain.Shared.Containers.TimeoutContainer(
                            timeout.TeamId.Translate<Domain.Shared.TeamId?>(),
                            timeout.Type.Translate<Domain.Shared.GameActions.Timeout.TimeoutType>(),
                            timeout.Subtype.Translate<Domain.Shared.GameActions.Timeout.TimeoutSubtype>(),
                            timeout.Duration,
                            timeout.Count
                            );
                        c.IsUserFlagged = timeout.IsUserFlagged;
                    }
                );
            }

            /// <summary>
            /// Places the timeout after afterActionId within gamesetNumber and carries the user
            /// flag, which AddTimeout leaves out.
            /// </summary>
            public Task InsertTimeout(
                RequestMetadata requestMetadata,
                string fixtureId,
                int gamesetNumber,
                Guid afterActionId,
                TimeoutContainer timeout)
            {
                return _gameLifecycleManager.SendCommand<InsertTimeoutCommand>(
                    fixtureId,
                    requestMetadata,
                    c =>
                    {
                        c.AfterActionId = afterActionId;
                        c.GamesetNumber = gamesetNumber;
                        c.Timeout = new Domain.Shared.Containers.TimeoutContainer(
                            timeout.TeamId.Translate<Domain.Shared.TeamId?>(),
                            timeout.Type.Translate<Domain.Shared.GameActions.Timeout.TimeoutType>(),
                            timeout.Subtype.Translate<Domain.Shared.GameActions.Timeout.TimeoutSubtype>(),
                            timeout.Duration,
                            timeout.Count
                            );
                        c.IsUserFlagged = timeout.IsUserFlagged;
                    }
                );
            }
            #endregion

            #region Court Switch Actions
            /// <summary>
            /// This is the only insert without a container. The client sends just the team on the
            /// left, along with the position in the log.
            /// </summary>
            public Task InsertCourtSwitch(
                RequestMetadata requestMetadata,
                string fixtureId,
                int gamesetNumber,
                Guid afterActionId,
                TeamId teamOnLeft)
            {
                return _gameLifecycleManager.SendCommand<InsertCourtSwitchCommand>(
                    fixtureId,
                    requestMetadata,
                    c =>
                    {
                        c.AfterActionId = afterActionId;
                        c.GamesetNumber = gamesetNumber;
                        // The flag is fixed to false, so a court switch inserted through this hub
                        // is never sent flagged, whatever the client wants.
                        c.IsUserFlagged = false;
                        c.TeamOnLeft = teamOnLeft.Translate<Domain.Shared.TeamId>();
                    }
                );
            }
            #endregion

            #region GameNote actions
            /// <summary>
            /// No note id is sent when adding a note; the comment and position are copied as
            /// received. Editing and deleting a note later need the id it ended up with, which this
            /// method does not return.
            /// </summary>
            public Task AddGameNote(
                RequestMetadata requestMetadata,
                string fixtureId,
                GameNoteContainer gameNote)
            {
                return _gameLifecycleManager.SendCommand<AddGameNoteCommand>(
                    fixtureId,
                    requestMetadata,
                    c =>
                    {
                        c.Comment = gameNote.Comment;
                        c.Position = gameNote.Position;
                    }
                );
            }

            public Task EditGameNote(
                RequestMetadata requestMetadata,
                string fixtureId,
                Guid gameNoteId,
                GameNoteContainer gameNote)
            {
                return _gameLifecycleManager.SendCommand<EditGameNoteCommand>(
                    fixtureId,
                    requestMetadata,
                    c =>
                    {
                        // The note id comes from the separate gameNoteId parameter and not from
                        // the container. Only the comment and position are taken from the
                        // container.
                        c.GameNote = new Domain.Shared.Common.GameNote(
                            gameNoteId, 
                            gameNote.Comment, 
                            gameNote.Position
                            );
                    }
                );
            }

            public Task DeleteGameNote(
                RequestMetadata requestMetadata,
                string fixtureId,
                Guid gameNoteId)
            {
                // Deletion carries only the note id.
                return _gameLifecycleManager.SendCommand<DeleteGameNoteCommand>(
                    fixtureId,
                    requestMetadata,
                    c =>
                    {
                        c.GameNoteId = gameNoteId;
                    }
                );
            }
            #endregion

            #region Protest actions
            public Task StartProtest(
                RequestMetadata requestMetadata,
                string fixtureId,
                Guid protestedActionId)
            {
                // Protest start, caller and outcome all pass through the protest flag. When the
                // flag is off, the client receives the HubException and no AddProtestCommand is
                // built.
                return DoIfFeatureIsEnabled(_gameFeaturesProvider.IsProtestEnabled,
                    () =>
                        _gameLifecycleManager.SendCommand<AddProtestCommand>(
                            fixtureId,
                            requestMetadata,
                            c =>
                            {
                                c.ProtestedActionId = protestedActionId;
                            }
                        )
                );
            }

            public Task SetProtestCallerTeamId(
                RequestMetadata requestMetadata,
                string fixtureId,
                Guid protestId,
                TeamId protestCallerTeamId)
            {
                // The caller team is translated to the domain team id inside the gated delegate.
                return DoIfFeatureIsEnabled(_gameFeaturesProvider.IsProtestEnabled,
                    () =>
                        _gameLifecycleManager.SendCommand<SetProtestCallerCommand>(
                            fixtureId,
                            requestMetadata,
                            c =>
                            {
                                c.ProtestId = protestId;
                                c.ProtestCallerId = protestCallerTeamId.Translate<Domain.Shared.TeamId>();
                            }
                        )
                );
            }

            public Task SetProtestOutcome(
                RequestMetadata requestMetadata,
                string fixtureId,
                Guid protestId,
                ProtestOutcome outcome)
            {
                // The outcome is translated to the domain protest outcome, and only when protests
                // are enabled.
                return DoIfFeatureIsEnabled(_gameFeaturesProvider.IsProtestEnabled,
                    () =>
                        _gameLifecycleManager.SendCommand<SetProtestOutcomeCommand>(
                            fixtureId,
                            requestMetadata,
                            c =>
                            {
                                c.ProtestId = protestId;
                                c.ProtestOutcome = outcome.Translate<Domain.Shared.GameActions.Protest.ProtestOutcome>();
                            }
                        )
                );
            }

            /// <summary>
            /// Unlike the other protest methods, the edit is not wrapped in DoIfFeatureIsEnabled,
            /// so it sends its command even when protests are disabled. Caller, outcome and user
            /// flag are sent together.
            /// </summary>
            public Task EditProtest(
                RequestMetadata requestMetadata,
                string fixtureId,
                Guid actionId,
                ProtestContainer protest)
            {
                return _gameLifecycleManager.SendCommand<EditProtestCommand>(
                    fixtureId,
                    requestMetadata,
                    c =>
                    {
                        c.ActionId = actionId;
                        c.Protest = new Domain.Shared.Containers.ProtestContainer(
                            protest.ProtestCallerTeamId.Translate<Domain.Shared.TeamId>(),
                            protest.ProtestOutcome.Translate<Domain.Shared.GameActions.Protest.ProtestOutcome>()
                        );
                        c.IsUserFlagged = protest.IsUserFlagged;
                    }
                );
            }
            #endregion

            #region Medical Assistance actions
            public Task StartMedicalAssistance(
                RequestMetadata requestMetadata,
                string fixtureId,
                TeamId teamId,
                MedicalAssistanceType? type)
            {
                // The assistance type may be null at start, since it is translated to a nullable
                // domain type. SetMedicalAssistanceType sends a non-nullable type for the same
                // assistance id.
                return DoIfFeatureIsEnabled(_gameFeaturesProvider.IsMedicalAssistanceEnabled,
                    () =>
                        _gameLifecycleManager.SendCommand<AddMedicalAssistanceCommand>(
                            fixtureId,
                            requestMetadata,
                            c =>
                            {
                                c.MedicalAssistanceType = type.Translate<Domain.Shared.GameActions.MedicalAssistance.MedicalAssistanceType?>();
                                c.TeamId = teamId.Translate<Domain.Shared.TeamId>();
                            }
                        )
                );
            }
            public Task SetMedicalAssistanceType(
                RequestMetadata requestMetadata,
                string fixtureId,
                Guid medicalAssistanceId,
                MedicalAssistanceType type)
            {
                // Gated by the medical assistance flag, like every start and set method in this
                // region.
                return DoIfFeatureIsEnabled(_gameFeaturesProvider.IsMedicalAssistanceEnabled,
                    () =>
                        _gameLifecycleManager.SendCommand<SetMedicalAssistanceTypeCommand>(
                            fixtureId,
                            requestMetadata,
                            c =>
                            {
                                c.MedicalAssistanceId = medicalAssistanceId;
                                c.MedicalAssistanceType = type.Translate<Domain.Shared.GameActions.MedicalAssistance.MedicalAssistanceType>();
                            }
                        )
                );
            }

            public Task SetMedicalTimeoutSubstitutedOutPlayer(
                RequestMetadata requestMetadata,
                string fixtureId,
                Guid medicalAssistanceId,
                TeamId teamId,
                int playerOutId,
                Guid? substitutionItemId)
            {
                // Gated by the medical assistance flag. It sends the outgoing player for the
                // medical timeout named by medicalAssistanceId.
                return DoIfFeatureIsEnabled(_gameFeaturesProvider.IsMedicalAssistanceEnabled,
                    () =>
                        _gameLifecycleManager.SendCommand<SetMedicalTimeoutSubstitutedOutPlayerCommand>(
                            fixtureId,
                            requestMetadata,
                            c =>
                            {
                                // The team and player id are combined into one domain TeamPlayer.
                                // SetMedicalTimeoutSubstitutedInPlayer and
                                // SetRecoveryInterruptionPlayer use the same shape.
                                var player = new Domain.Shared.TeamPlayer
                                {
                                    TeamId = teamId.Translate<Domain.Shared.TeamId>(),
                                    PlayerId = playerOutId
                                };

                                c.MedicalAssistanceId = medicalAssistanceId;
                                // A null item id is replaced by a fresh Guid, so two calls without
                                // an id produce two different item ids. The in-player method
                                // requires a non-null item id, so the id actually used here is the
                                // one it must receive.
                                c.SubstitutionPlayer = new Domain.Shared.GameActions.Substitution.SubstitutionPlayer
                                {
                                    TeamPlayer = player,
                                    SubstitutionItemId = substitutionItemId ?? Guid.NewGuid()
                                };
                            }
                        )
                );
            }

            public Task ConfirmMedicalTimeoutPlayers(
                RequestMetadata requestMetadata,
                string fixtureId,
                Guid medicalAssistanceId)
            {
                // Confirmation carries only the medical assistance id.
                return DoIfFeatureIsEnabled(_gameFeaturesProvider.IsMedicalAssistanceEnabled,
                    () =>
                        _gameLifecycleManager.SendCommand<ConfirmMedicalTimeoutPlayersCommand>(
                            fixtureId,
                            requestMetadata,
                            c =>
                            {
                                c.MedicalAssistanceId = medicalAssistanceId;
                            }
                        )
                );
            }

            /// <summary>
            /// Mirrors the out-player method, but the item id is required and forwarded without a
            /// fallback Guid.
            /// </summary>
            public Task SetMedicalTimeoutSubstitutedInPlayer(
                RequestMetadata requestMetadata,
                string fixtureId,
                Guid medicalAssistanceId,
                TeamId teamId,
                Guid substitutionItemId,
                int playerInId)
            {
                return DoIfFeatureIsEnabled(_gameFeaturesProvider.IsMedicalAssistanceEnabled,
                    () =>
                        _gameLifecycleManager.SendCommand<SetMedicalTimeoutSubstitutedInPlayerCommand>(
                            fixtureId,
                            requestMetadata,
                            c =>
                            {
                                var player = new Domain.Shared.TeamPlayer
                                {
                                    TeamId = teamId.Translate<Domain.Shared.TeamId>(),
                                    PlayerId = playerInId
                                };

                                c.MedicalAssistanceId = medicalAssistanceId;
                                c.SubstitutionPlayer = new Domain.Shared.GameActions.Substitution.SubstitutionPlayer
                                {
                                    TeamPlayer = player,
                                    SubstitutionItemId = substitutionItemId
                                };
                            }
                        )
                );
            }

            public Task SetRecoveryInterruptionPlayer(
                RequestMetadata requestMetadata,
                string fixtureId,
                Guid medicalAssistanceId,
                TeamId teamId,
                int playerId)
            {
                // Sends the player as a domain TeamPlayer built from the team and the int player
                // id.
                return DoIfFeatureIsEnabled(_gameFeaturesProvider.IsMedicalAssistanceEnabled,
                    () =>
                        _gameLifecycleManager.SendCommand<SetRecoveryInterruptionPlayerCommand>(
                            fixtureId,
                            requestMetadata,
                            c =>
                            {
                                c.MedicalAssistanceId = medicalAssistanceId;
                                c.Player = new Domain.Shared.TeamPlayer
                                {
                                    TeamId = teamId.Translate<Domain.Shared.TeamId>(),
                                    PlayerId = playerId
                                };
                            }
                        )
                );
            }

            public Task ConfirmRecoveryInterruptionPlayer(
                RequestMetadata requestMetadata,
                string fixtureId,
                Guid medicalAssistanceId)
            {
                // Confirmation carries only the medical assistance id.
                return DoIfFeatureIsEnabled(_gameFeaturesProvider.IsMedicalAssistanceEnabled,
                    () =>
                        _gameLifecycleManager.SendCommand<ConfirmRecoveryInterruptionPlayerCommand>(
                            fixtureId,
                            requestMetadata,
                            c =>
                            {
                                c.MedicalAssistanceId = medicalAssistanceId;
                            }
                        )
                );
            }

            public Task SetRecoveryInterruptionOutcome(
                RequestMetadata requestMetadata,
                string fixtureId,
                Guid medicalAssistanceId,
                RecoveryInterruptionOutcome outcome)
            {
                // The outcome is translated to the domain RecoveryInterruptionOutcome, and only
                // when the feature is enabled.
                return DoIfFeatureIsEnabled(_gameFeaturesProvider.IsMedicalAssistanceEnabled,
                    () =>
                        _gameLifecycleManager.SendCommand<SetRecoveryInterruptionOutcomeCommand>(
                            fixtureId,
                            requestMetadata,
                            c =>
                            {
                                c.MedicalAssistanceId = medicalAssistanceId;
                                c.Outcome = outcome.Translate<Domain.Shared.GameActions.MedicalAssistance.RecoveryInterruptionOutcome>();
                            }
                        )
                );
            }

            public Task SetRecoveryInterruptionReason(
                RequestMetadata requestMetadata,
                string fixtureId,
                Guid medicalAssistanceId,
                RecoveryInterruptionReason reason)
            {
                // The reason is translated to the domain RecoveryInterruptionReason, and only when
                // the feature is enabled.
                return DoIfFeatureIsEnabled(_gameFeaturesProvider.IsMedicalAssistanceEnabled,
                    () =>
                        _gameLifecycleManager.SendCommand<SetRecoveryInterruptionReasonCommand>(
                            fixtureId,
                            requestMetadata,
                            c =>
                            {
                                c.MedicalAssistanceId = medicalAssistanceId;
                                c.Reason = reason.Translate<Domain.Shared.GameActions.MedicalAssistance.RecoveryInterruptionReason>();
                            }
                        )
                );
            }

            /// <summary>
            /// Not feature-gated, so it sends even when medical assistance is disabled. Injuries
            /// are translated to SubstitutionItem, the same item type the substitution edits use,
            /// and the list must be non-null for Select.
            /// </summary>
            public Task EditMedicalTimeout(
                RequestMetadata requestMetadata,
                string fixtureId,
                Guid actionId,
                MedicalTimeoutContainer medicalTimeout)
            {
                return _gameLifecycleManager.SendCommand<EditMedicalTimeoutCommand>(
                    fixtureId,
                    requestMetadata,
                    c =>
                    {
                        c.ActionId = actionId;
                        c.MedicalTimeout = new Domain.Shared.Containers.MedicalTimeoutContainer(
                            medicalTimeout.Injuries.Select(s => s.Translate<Domain.Shared.GameActions.Substitution.SubstitutionItem>()).ToList()
                            );
                        c.IsUserFlagged = medicalTimeout.IsUserFlagged;
                    }
                );
            }

            /// <summary>
            /// Not feature-gated. The player, outcome and reason go into a positional constructor,
            /// and the player is translated as a whole TeamPlayer rather than field by field.
            /// </summary>
            public Task EditRecoveryInterruption(
                RequestMetadata requestMetadata,
                string fixtureId,
                Guid actionId,
                RecoveryInterruptionContainer recoveryInterruption)
            {
                return _gameLifecycleManager.SendCommand<EditRecoveryInterruptionCommand>(
                    fixtureId,
                    requestMetadata,
                    c =>
                    {
                        c.ActionId = actionId;
                        c.RecoveryInterruption = new Domain.Shared.Containers.RecoveryInterruptionContainer(
                            recoveryInterruption.Player.Translate<Domain.Shared.TeamPlayer>(),
                            recoveryInterruption.Outcome.Translate<Domain.Shared.GameActions.MedicalAssistance.RecoveryInterruptionOutcome>(),
                            recoveryInterruption.Reason.Translate<Domain.Shared.GameActions.MedicalAssistance.RecoveryInterruptionReason>()
                            );
                        c.IsUserFlagged = recoveryInterruption.IsUserFlagged;
                    }
                );
            }

            #endregion

            #region Challenge actions
            public Task StartChallenge(
                RequestMetadata requestMetadata,
                string fixtureId,
                Guid challengedActionId,
                ChallengeCaller? caller)
            {
                // Challenges an existing action. The caller is nullable at start and translated to
                // a nullable domain value, while SetChallengeCaller requires a non-null caller.
                return DoIfFeatureIsEnabled(_gameFeaturesProvider.IsChallengeEnabled,
                    () => _gameLifecycleManager.SendCommand<AddChallengeCommand>(
                        fixtureId,
                        requestMetadata,
                        c =>
                        {
                            c.ChallengedActionId = challengedActionId;
                            c.Caller = caller.Translate<Domain.Shared.GameActions.Challenge.ChallengeCaller?>();
                        }
                    )
                );
            }

            public Task SetChallengeCaller(
                RequestMetadata requestMetadata,
                string fixtureId,
                Guid challengeId,
                ChallengeCaller caller)
            {
                // Gated by the challenge flag, as are the reason, outcome and point outcome
                // setters that follow.
                return DoIfFeatureIsEnabled(_gameFeaturesProvider.IsChallengeEnabled,
                    () => _gameLifecycleManager.SendCommand<SetChallengeCallerCommand>(
                        fixtureId,
                        requestMetadata,
                        c =>
                        {
                            c.ChallengeId = challengeId;
                            c.Caller = caller.Translate<Domain.Shared.GameActions.Challenge.ChallengeCaller>();
                        }
                    )
                );
            }

            public Task SetChallengeReason(RequestMetadata requestMetadata,
                string fixtureId,
                Guid challengeId,
                ChallengeReason reason)
            {
                // Sets the reason alone on the challenge named by challengeId.
                return DoIfFeatureIsEnabled(_gameFeaturesProvider.IsChallengeEnabled,
                    () => _gameLifecycleManager.SendCommand<SetChallengeReasonCommand>(
                        fixtureId,
                        requestMetadata,
                        c =>
                        {
                            c.ChallengeId = challengeId;
                            c.Reason = reason.Translate<Domain.Shared.GameActions.Challenge.ChallengeReason>();
                        }
                    )
                );
            }

            public Task SetChallengeOutcome(RequestMetadata requestMetadata,
                string fixtureId,
                Guid challengeId,
                ChallengeOutcome outcome)
            {
                // The outcome is translated to the domain ChallengeOutcome and sent only when
                // challenges are enabled.
                return DoIfFeatureIsEnabled(_gameFeaturesProvider.IsChallengeEnabled,
                    () => _gameLifecycleManager.SendCommand<SetChallengeOutcomeCommand>(
                        fixtureId,
                        requestMetadata,
                        c =>
                        {
                            c.ChallengeId = challengeId;
                            c.Outcome = outcome.Translate<Domain.Shared.GameActions.Challenge.ChallengeOutcome>();
                        }
                    )
                );
            }

            public Task SetChallengePointOutcome(RequestMetadata requestMetadata,
                string fixtureId,
                Guid challengeId,
                ChallengePointOutcome pointOutcome)
            {
                // The point outcome is a separate value from the outcome and is sent by its own
                // command.
                return DoIfFeatureIsEnabled(_gameFeaturesProvider.IsChallengeEnabled,
                    () => _gameLifecycleManager.SendCommand<SetChallengePointOutcomeCommand>(
                        fixtureId,
                        requestMetadata,
                        c =>
                        {
                            c.ChallengeId = challengeId;
                            c.PointOutcome = pointOutcome.Translate<Domain.Shared.GameActions.Challenge.ChallengePointOutcome>();
                        }
                    )
                );
            }

            /// <summary>
            /// Not feature-gated. Caller, reason, outcome and point outcome are rebuilt together
            /// with a positional constructor, whose argument order must match the domain
            /// ChallengeContainer, and the user flag is sent alongside.
            /// </summary>
            public Task EditChallenge(
                RequestMetadata requestMetadata,
                string fixtureId,
                Guid actionId,
                ChallengeContainer challenge)
            {
                return _gameLifecycleManager.SendCommand<EditChallengeCommand>(
                    fixtureId,
                    requestMetadata,
                    c =>
                    {
                        c.ActionId = actionId;
                        c.Challenge = new Domain.Shared.Containers.ChallengeContainer(
                            challenge.Caller.Translate<Domain.Shared.GameActions.Challenge.ChallengeCaller>(),
                            challenge.Reason.Translate<Domain.Shared.GameActions.Challenge.ChallengeReason>(),
                            challenge.Outcome.Translate<Domain.Shared.GameActions.Challenge.ChallengeOutcome>(),
                            challenge.PointOutcome.Translate<Domain.Shared.GameActions.Challenge.ChallengePointOutcome>()
                            );
                        c.IsUserFlagged = challenge.IsUserFlagged;
                    }
                );
            }
            #endregion
        }
}

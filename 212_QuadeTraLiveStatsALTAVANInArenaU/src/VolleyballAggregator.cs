/*
 * Builds a running volleyball game model from live feed messages and republishes it in every
 * output format in use after each change. The constructor subscribes to the feed client's events.
 * Each reconnection replaces the game with a fresh one. The game field is set only there, so
 * messages that arrive before the first reconnection fail inside their handler and are only
 * logged. Each message type is routed to a handler that copies its data through GameDataMapper
 * into the game or into shared fields (current set, set-up settings, home team number). Every
 * handler then calls PublishIfReady, which renders and publishes content only once the second team
 * has a name.
 */
using System;
using System.Linq;
using QuadeTra.Logging;
using QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Domain;
using QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Domain.OutputConnections;
using QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Infrastructure;
using QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Services.FeedClients;
using QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Services.Publishing;
using QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Volleyball.Feed;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Volleyball.Feed.DataContracts;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Volleyball.Feed.DataContracts.Messages;
using QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Volleyball.Publishing;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Volleyball.Publishing.DataContracts;
using QuadeTra.LiveStats.InVenueFeed.DataContracts;

namespace QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Volleyball
{
    public class VolleyballAggregator
        : ISportAggregator
    {
        private static readonly ILogger Logger = LoggerManager.GetLogger<VolleyballAggregator>();
        private readonly IFileNameDecorator fileNameDecorator;
        private readonly IOutputContentBuilderProvider outputContentBuilderProvider;
        private readonly IApplicationInformation applicationInformation;

        /// <summary>
        /// Replaced from each status message and passed into play-by-play mapping.
        /// </summary>
        private int currentGameSet = 1;
        /// <summary>
        /// Holds these defaults until a setup message replaces the whole settings object. Its
        /// pointsForWin is used when mapping status, box score and play-by-play messages.
        /// </summary>
        private SetupMessageSettings gameSetSetup = GetDefaultGameSetup();
        private Game game;
        /// <summary>
        /// Set from the team mapping result and passed into play-by-play mapping.
        /// </summary>
        private int homeTeamNumber = 1;

        public VolleyballAggregator(
            IFeedClient feedClient,
            IPublishingService publishingService,
            IFileNameDecorator fileNameDecorator,
            IOutputContentBuilderProvider outputContentBuilderProvider,
            IApplicationInformation applicationInformation)
        {
            this.fileNameDecorator = fileNameDecorator;
            this.outputContentBuilderProvider = outputContentBuilderProvider;
            this.applicationInformation = applicationInformation;
            FeedClient = feedClient;
            PublishingService = publishingService;

            // Both subscriptions are made only here, in the constructor.
            feedClient.MessageReceived += HandleFeedMessage;
            feedClient.ConnectedToFeed += HandleReconnection;
        }

        public SportType SportType => SportType.Volleyball;

        public IFeedClient FeedClient { get; }

        public IPublishingService PublishingService { get; }

        private static SetupMessageSettings GetDefaultGameSetup()
        {
            return new SetupMessageSettings
            {
                Timeouts = 2,
                Substitutions = 3,
                Challenges = 2,
                numberOfGameSet = 5,
                pointsForWin = 25,
                pointsForWinTieBreak = 15
            };
        }

        private void HandleFeedMessage(
            object sender,
            MessageBase message)
        {
            // Any exception from a handler, including the team-count check, is logged with the
            // message type and then swallowed, so the event raiser never sees it. Message types
            // with no matching case are ignored and publish nothing.
            try
            {
                switch (message)
                {
                    case TeamsMessage teamsMessage:
                        HandleTeamsMessage(teamsMessage);
                        break;
                    case OfficialsMessage officialsMessage:
                        HandleOfficialsMessage(officialsMessage);
                        break;
                    case SetupMessage setupMessage:
                        HandleSetupMessage(setupMessage);
                        break;
                    case StatusMessage statusMessage:
                        HandleStatusMessage(statusMessage);
                        break;
                    case MatchInformationMessage matchInformationMessage:
                        HandleMatchInformationMessage(matchInformationMessage);
                        break;
                    case PlayByPlayMessage playByPlayMessage:
                        HandlePlayByPlayMessage(playByPlayMessage);
                        break;
                        case BoxScoreMessage boxScoreMessage:
                            HandleBoxScoreMessage(boxScoreMessage);
                            break;
                        case SummaryMessage summaryMessage:
                            HandleSummaryMessage(summaryMessage);
                            break;
                }
            }
            catch (Exception e)
            {
                Logger.Error(e, $"Error when handling feed message of type: {message.Type}.");
            }
        }

        private void HandleReconnection(
            object sender,
            EventArgs e)
        {
            // Only the game object is replaced. currentGameSet, gameSetSetup and homeTeamNumber
            // keep the values they had before the reconnection.
            CreateGame();
        }

        private void HandleTeamsMessage(
            TeamsMessage message)
        {
            // Exactly two teams are required. The exception skips all mapping and publishing for
            // this message and is logged by HandleFeedMessage.
            if (message.Teams.Length != 2)
            {
                throw new ArgumentException("Team array size not equals 2.");
            }

            var venue = game.Venue;
            GameDataMapper.MapVenue(message, venue);
            // MapTeams also returns the home team number, which later play-by-play mapping depends
            // on.
            homeTeamNumber = GameDataMapper.MapTeams(message, game.Teams);
            GameDataMapper.MapTeamOnCourtList(game.Teams, game);

            PublishIfReady();
        }

        private void HandleOfficialsMessage(
            OfficialsMessage message)
        {
            GameDataMapper.MapVenue(message, game.Venue);
            PublishIfReady();
        }

        private void HandleSetupMessage(
            SetupMessage message)
        {
            // From here on, the incoming settings replace the defaults for every later status, box
            // score and play mapping.
            gameSetSetup = message.Settings;
            game.Venue.Rules = GameDataMapper.MapRules(message);
            PublishIfReady();
        }

        private void HandleStatusMessage(
            StatusMessage message)
        {
            // The set number is derived from the message's game set together with the configured
            // win points.
            currentGameSet = GameDataMapper.GetPeriodNumber(message.GameSet, gameSetSetup.pointsForWin);
            GameDataMapper.MapStatus(message, game.Status, gameSetSetup.pointsForWin);
            GameDataMapper.UpdateLineScores(message, game.Teams);
            PublishIfReady();
        }

        private void HandleMatchInformationMessage(
            MatchInformationMessage message)
        {
            GameDataMapper.MapVenue(message, game.Venue);
            if (message.Match != null)
            {
                fileNameDecorator.ExternalId = message.Match.ExternalId;
                // A negative match number becomes null, while 0 is kept. For MatchId, 0 and
                // negatives become null. For example, MatchNumber 0 with MatchId 0 gives
                // GameNumber 0 and MatchId null.
                fileNameDecorator.GameNumber = message.Match.MatchNumber < 0 ? default(int?) : message.Match.MatchNumber;
                fileNameDecorator.MatchId = message.Match.MatchId <= 0 ? default(int?) : message.Match.MatchId;
            }
            else
            {
                // A message without match data clears all three values, so identifiers from an
                // earlier match are not carried into later file names.
                fileNameDecorator.ExternalId = null;
                fileNameDecorator.GameNumber = null;
                fileNameDecorator.MatchId = null;
            }

            PublishIfReady();
        }

        private void HandleBoxScoreMessage(
            BoxScoreMessage message)
        {
            GameDataMapper.MapTeams(message, game.Teams, gameSetSetup.pointsForWin);
            GameDataMapper.MapBreakDowns(message, game, gameSetSetup.pointsForWin);
            PublishIfReady();
        }

        private void HandlePlayByPlayMessage(
            PlayByPlayMessage message)
        {
            GameDataMapper.MapPlays(message, game, homeTeamNumber, currentGameSet, gameSetSetup);
            GameDataMapper.MapLeadChanges(message, game);
            PublishIfReady();
        }

        private void HandleSummaryMessage(
        SummaryMessage message)
        {
            GameDataMapper.MapVenue(message, game.Venue);
            PublishIfReady();
        }

        private void PublishIfReady()
        {
            // Publishing waits until a game exists, it has at least two teams, and the second team
            // has a name. Teams created by CreateGame have no names, so nothing goes out until a
            // mapping fills in team two's name.
            if (game?.Teams == null || game.Teams.Length < 2 || string.IsNullOrEmpty(game.Teams[1].Name))
            {
                return;
            }

            // The generation stamp uses local time and is refreshed on every publish.
            game.Generated = GameDataMapper.MapGenerated(DateTime.Now);

            // Produces one entry per format in use, keyed by format, with that format's bytes. If
            // the injected provider or a builder throws, nothing is published for this message,
            // and the exception reaches the handler's catch.
            var outputContentDictionary = PublishingService.GetUsedFormats().ToDictionary(f => f, CreateOutputContent);
            PublishingService.Publish(fileNameDecorator, outputContentDictionary);
        }

        private byte[] CreateOutputContent(OutputFormat outputFormat)
        {
            return outputContentBuilderProvider.GetOutputContentBuilder(outputFormat).BuildOutputContent(game);
        }

        private void CreateGame()
        {
            // The new game starts with exactly two teams numbered 1 and 2 and an empty summary
            // play list. The teams message handler's check and PublishIfReady both rely on this
            // shape.
            game = new Game
            {
                Source = "Volleyball LiveStats In-Arena Tool",
                ToolVersion = applicationInformation.VersionInfo.FullVersion,
                Version = "1.1.1",
                Status = new Status(),
                Venue = new Venue(),
                Teams = new[] { new Team { TeamNumber = 1 }, new Team { TeamNumber = 2 } },
                Plays = new Plays
                {
                    Format = "summary",
                    GameSet = new GameSet[0]
                },
                Analysis = ""
            };
        }
    }
}

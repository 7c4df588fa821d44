/*
 * Keeps one Game model up to date from the messages of a feed client and republishes it in every
 * output format after each message. The constructor subscribes to the feed's MessageReceived and
 * ConnectedToFeed events. Each connection replaces the game with a fresh one, and each message
 * type is routed to a handler that maps its contents into that game through GameDataMapper. The
 * handlers share currentPeriod, periodsSetup and homeTeamNumber: status, setup and teams messages
 * set these, and later box score and play-by-play mapping read them. Publishing waits until the
 * second team has a name, then builds one byte array per used format and hands them, with the file
 * name decorator, to the publishing service.
 */
using System;
using System.Linq;
using QuadeTra.LiveStats.InVenueFeed.DataContracts;
using QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Basketball.Feed;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Basketball.Feed.DataContracts;
using QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Basketball.Publishing;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Basketball.Publishing.DataContracts;
using QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Domain;
using QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Domain.OutputConnections;
using QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Infrastructure;
using QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Services.FeedClients;
using QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Services.Publishing;
using QuadeTra.Logging;

namespace QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Basketball
{
    public class BasketballAggregator : ISportAggregator
    {
        private static readonly ILogger Logger = LoggerManager.GetLogger<BasketballAggregator>();

        private readonly IApplicationInformation applicationInformation;
        private readonly IFileNameDecorator fileNameDecorator;
        private readonly IOutputContentBuilderProvider outputContentBuilderProvider;

        /// <summary>
        /// Period setup used until a SetupMessage arrives: 2 periods of length 20, 1 extra time of
        /// length 10 and a half-time break of 15. A new instance is built on each call, so this
        /// default is never shared with mapper code.
        /// </summary>
        private static SetupMessagePeriods GetDefaultPeriodSetup() =>
            new()
            {
                Number = 2,
                Length = 20,
                ExtraTime = 1,
                ExtraTimeLength = 10,
                BreakPeriod = 0,
                BreakHalfTime = 15
            };

        public BasketballAggregator(IFeedClient feedClient, IPublishingService publishingService, IFileNameDecorator fileNameDecorator, IOutputContentBuilderProvider outputContentBuilderProvider, IApplicationInformation applicationInformation)
        {
            this.fileNameDecorator = fileNameDecorator;
            this.outputContentBuilderProvider = outputContentBuilderProvider;
            this.applicationInformation = applicationInformation;
            FeedClient = feedClient;
            PublishingService = publishingService;
            // The game stays null until ConnectedToFeed fires. Any message that arrives earlier
            // throws when its handler dereferences the game, and HandleFeedMessage logs that
            // exception.
            feedClient.MessageReceived += HandleFeedMessage;
            feedClient.ConnectedToFeed += HandleReconnection;
        }

        public SportType SportType => SportType.Basketball;
        public IFeedClient FeedClient { get; }
        public IPublishingService PublishingService { get; }

        private Game game;
        /// <summary>
        /// CreateGame does not reset this field, periodsSetup or homeTeamNumber, so their values
        /// carry over a reconnection until new status, setup or teams messages replace them.
        /// </summary>
        private int currentPeriod = 1;
        private SetupMessagePeriods periodsSetup = GetDefaultPeriodSetup();
        private int homeTeamNumber = 1; // indicates which team (team 1 or team 2) is the home team

        /// <summary>
        /// An exception from a handler is logged with the message type and swallowed, so later
        /// messages are still processed. A message of any other type, or a null one, matches no
        /// case and is ignored without publishing.
        /// </summary>
        private void HandleFeedMessage(object sender, MessageBase message)
        {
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
            catch (Exception ex)
            {
                Logger.Error(ex, "Error when handling feed message of type: {0}.", message.Type);
            }
        }

        /// <summary>
        /// Runs on every ConnectedToFeed event and discards the previous game with everything
        /// mapped into it.
        /// </summary>
        public void HandleReconnection(object sender, EventArgs e)
        {
            CreateGame();
        }

        /// <summary>
        /// A message that does not have exactly two teams is rejected before anything is mapped.
        /// MapTeams returns the number of the home team, and FlipTeamIndicator runs only when that
        /// number differs from the previous one. For example, the previous value is 1, the message
        /// makes team 2 home, and the indicators get flipped once.
        /// </summary>
        private void HandleTeamsMessage(TeamsMessage message)
        {
            if (message.Teams.Length != 2)
            {
                throw new ArgumentException("Team array size not equals 2.");
            }

            GameDataMapper.MapVenue(message, game.Venue);
            var homeTeamNumberBeforeMapping = homeTeamNumber;
            homeTeamNumber = GameDataMapper.MapTeams(message, game.Teams);
            if (homeTeamNumberBeforeMapping != homeTeamNumber)
            {
                GameDataMapper.FlipTeamIndicator(game);
            }

            GameDataMapper.UpdatePlayTeam(game);
            PublishIfReady();
        }

        private void HandleOfficialsMessage(OfficialsMessage message)
        {
            GameDataMapper.MapVenue(message, game.Venue);
            PublishIfReady();
        }

        private void HandleSetupMessage(SetupMessage message)
        {
            periodsSetup = message.Periods;
            game.Venue.Rules = GameDataMapper.MapRules(message);
            PublishIfReady();
        }

        private void HandleStatusMessage(StatusMessage message)
        {
            // GetPeriodNumber turns the status period into a number using the configured period
            // count. The result is kept so that play-by-play mapping can use it later.
            currentPeriod = GameDataMapper.GetPeriodNumber(message.Period, periodsSetup.Number);
            GameDataMapper.MapStatus(message, game.Status, periodsSetup.Number);
            PublishIfReady();
        }

        /// <summary>
        /// Match and game numbers of zero or less are stored as null, so MatchNumber 0 leaves
        /// GameNumber unset. A message without a Match clears all three decorator values.
        /// </summary>
        private void HandleMatchInformationMessage(MatchInformationMessage message)
        {
            GameDataMapper.MapVenue(message, game.Venue);
            if (message.Match != null)
            {
                fileNameDecorator.ExternalId = message.Match.ExternalId;
                fileNameDecorator.GameNumber = message.Match.MatchNumber <= 0 ? null : message.Match.MatchNumber;
                fileNameDecorator.MatchId = message.Match.MatchId <= 0 ? null : message.Match.MatchId;
            }
            else
            {
                fileNameDecorator.ExternalId = null;
                fileNameDecorator.GameNumber = null;
                fileNameDecorator.MatchId = null;
            }

            PublishIfReady();
        }

        private void HandleBoxScoreMessage(BoxScoreMessage message)
        {
            GameDataMapper.MapTeams(message, game.Teams, periodsSetup.Number);
            GameDataMapper.MapPlaysBoxScore(message, game.Plays, homeTeamNumber, periodsSetup.Number);
            PublishIfReady();
        }

        private void HandlePlayByPlayMessage(PlayByPlayMessage message)
        {
            GameDataMapper.MapPlays(message, game, homeTeamNumber, currentPeriod, periodsSetup);
            PublishIfReady();
        }

        private void HandleSummaryMessage(SummaryMessage message)
        {
            GameDataMapper.MapVenue(message, game.Venue);
            PublishIfReady();
        }

        private void PublishIfReady()
        {
            // The second team's name is set only by team mapping, so an empty name means the game
            // still has the placeholder teams that CreateGame made.
            if (game?.Teams is null || game.Teams.Length < 2 || string.IsNullOrEmpty(game.Teams[1].Name))
            {
                //At least HandleTeamsMessage must be processed to publish data.
                return;
            }

            // Generated is stamped from local time on every publish. ToDictionary builds one entry
            // per used format and throws if GetUsedFormats returns the same format twice.
            game.Generated = GameDataMapper.MapGenerated(DateTime.Now);
            var outputContent = PublishingService.GetUsedFormats()
                .ToDictionary(f => f, CreateOutputContent);

            PublishingService.Publish(fileNameDecorator, outputContent);
        }

        private byte[] CreateOutputContent(OutputFormat outputFormat) =>
            outputContentBuilderProvider.GetOutputContentBuilder(outputFormat)
                .BuildOutputContent(game);

        /// <summary>
        /// Starts with two placeholder teams numbered 1 and 2 and no periods. The second team has
        /// no name yet, so PublishIfReady publishes nothing until a teams message is mapped.
        /// </summary>
        private void CreateGame()
        {
            game = new Game
            {
                Source = "Basketball LiveStats In-Arena Tool",
                ToolVersion = applicationInformation.VersionInfo.FullVersion,
                Version = "1.1.1",
                Status = new Status(),
                Venue = new Venue(),
                Teams = new[] { new Team { TeamNumber = 1 }, new Team { TeamNumber = 2 } },
                Plays = new Plays { Format = "tokens", Period = Array.Empty<Period>() }
            };
        }
    }
}

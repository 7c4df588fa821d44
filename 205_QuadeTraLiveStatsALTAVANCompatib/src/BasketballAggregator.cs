/*
 * Turns typed feed messages into one in-memory basketball game and republishes it in every used
 * output format after each message. HandleFeedMessage dispatches each message to a handler that
 * updates the shared game through GameDataMapper and then calls PublishIfReady. The game is only
 * built in HandleReconnection, so a message arriving before the feed client's first
 * ConnectedToFeed finds it null; the resulting exception is logged and the message is dropped. The
 * handlers share state through fields: a SetupMessage sets the period setup, a StatusMessage sets
 * the current period, and a TeamsMessage sets the home team number, and later box score and
 * play-by-play mapping read all three.
 */
using System;
using System.Linq;
using QuadeTra.LiveStats.InVenueFeed.DataContracts;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Basketball.Feed;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Basketball.Feed.DataContracts;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Basketball.Publishing;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Infrastructure;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Basketball.Publishing.DataContracts;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Shared;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Shared.Feed;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Shared.Output;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Shared.Publishing;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Services.FeedClients;
using Game = QuadeTra.LiveStats.ALTAVAN.Compatibility.Basketball.Publishing.DataContracts.Game;
using QuadeTra.Logging;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Basketball
{
    public class BasketballAggregator : ISportAggregator
    {
        private static readonly ILogger Logger = LoggerManager.GetLogger<BasketballAggregator>();
        private readonly IFileNameDecorator fileNameDecorator;
        private readonly IOutputContentBuilderProvider outputContentBuilderProvider;
        private readonly IApplicationInformation applicationInformation;
        /// <summary>
        /// Starts at 1 and is replaced by each StatusMessage; play-by-play mapping attributes plays
        /// to this period.
        /// </summary>
        private int currentPeriod = 1;
        private Game game;
        /// <summary>
        /// Holds these defaults until a SetupMessage arrives, and its Number is passed to mapping
        /// as the regulation period count.
        /// </summary>
        private SetupMessagePeriods periodsSetup = GetDefaultPeriodSetup();
        /// <summary>
        /// Matches the TeamNumber 1 given to the first team in CreateGame; updated by each
        /// TeamsMessage and passed to box score and play-by-play mapping.
        /// </summary>
        private int homeTeamNumber = 1;

        private static SetupMessagePeriods GetDefaultPeriodSetup()
        {
            // The defaults are two periods of 20, one extra time of 10, no break between periods,
            // and a half-time break of 15.
            return new SetupMessagePeriods { Number = 2, Length = 20, ExtraTime = 1, ExtraTimeLength = 10, BreakPeriod = 0, BreakHalfTime = 15 };
        }

        public SportType SportType => SportType.Basketball;
        public IFeedClient FeedClient { get; }
        public IPublishingService PublishingService { get; }

        public BasketballAggregator(
            IFeedClient feedClient,
            IFeedClientMessageRetriever messageRetriever,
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

            // The retriever delivers the messages, while the feed client's connection event resets
            // the game, so the two subscriptions come from different sources.
            messageRetriever.MessageReceived += HandleFeedMessage;
            feedClient.ConnectedToFeed += HandleReconnection;
        }

        private void HandleFeedMessage(object sender, MessageBase message)
        {
            try
            {
                switch (message)
                {
                    case TeamsMessage teamsMessage: HandleTeamsMessage(teamsMessage); break;
                    case OfficialsMessage officialsMessage: HandleOfficialsMessage(officialsMessage); break;
                    case SetupMessage setupMessage: HandleSetupMessage(setupMessage); break;
                    case StatusMessage statusMessage: HandleStatusMessage(statusMessage); break;
                    case MatchInformationMessage matchInformationMessage: HandleMatchInformationMessage(matchInformationMessage); break;
                    case PlayByPlayMessage playByPlayMessage: HandlePlayByPlayMessage(playByPlayMessage); break;
                    case BoxScoreMessage boxScoreMessage: HandleBoxScoreMessage(boxScoreMessage); break;
                    case SummaryMessage summaryMessage: HandleSummaryMessage(summaryMessage); break;
                }
            }
            catch (Exception ex)
            {
                // Covers failures from every handler, including the team-count check and a null
                // game before the first connection; the message is skipped and nothing is
                // published for it.
                Logger.Error(ex, "Error when handling feed message of type: {0}.", message.Type);
            }
        }

        /// <summary>
        /// Each connection discards all mapped game data. The current period, period setup and home
        /// team number keep their values from before.
        /// </summary>
        public void HandleReconnection(object sender, EventArgs e)
        {
            CreateGame();
        }

        private void HandleTeamsMessage(TeamsMessage message)
        {
            // The rest of the mapping assumes exactly two teams, so any other count rejects the
            // whole message.
            if (message.Teams.Length != 2)
                throw new ArgumentException("Team array size not equals 2.");

            GameDataMapper.MapVenue(message, game.Venue);
            // MapTeams returns the home team's number. FlipTeamIndicator runs only when that
            // number changes, for example from 1 to 2, and not on every teams message.
            var oldHomeTeamNumber = homeTeamNumber;
            homeTeamNumber = GameDataMapper.MapTeams(message, game.Teams);
            if (oldHomeTeamNumber != homeTeamNumber)
                GameDataMapper.FlipTeamIndicator(game);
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
            // The period is computed before the status is mapped, and it is stored so that later
            // play-by-play messages use it.
            currentPeriod = GameDataMapper.GetPeriodNumber(message.Period, periodsSetup.Number);
            GameDataMapper.MapStatus(message, game.Status, periodsSetup.Number);
            PublishIfReady();
        }

        private void HandleMatchInformationMessage(MatchInformationMessage message)
        {
            GameDataMapper.MapVenue(message, game.Venue);

            if (message.Match != null)
            {
                fileNameDecorator.ExternalId = message.Match.ExternalId;
                // Zero or negative match numbers and ids are stored as null. For example,
                // MatchNumber 0 gives a null GameNumber.
                fileNameDecorator.GameNumber = message.Match.MatchNumber > 0 ? message.Match.MatchNumber : (int?)null;
                fileNameDecorator.MatchId = message.Match.MatchId > 0 ? message.Match.MatchId : (int?)null;
            }
            else
            {
                // Clearing all three means identifiers from an earlier match message are not kept
                // when a message carries no match.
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
            GameDataMapper.MapPlays(message, game, homeTeamNumber, currentPeriod, this.periodsSetup);
            PublishIfReady();
        }

        private void HandleSummaryMessage(SummaryMessage message)
        {
            GameDataMapper.MapVenue(message, game.Venue);
            PublishIfReady();
        }

        /// <summary>
        /// Nothing is published until a game exists with at least two teams and the second team has
        /// a name. CreateGame sets no names, so in practice the first publish waits for a
        /// TeamsMessage.
        /// </summary>
        private void PublishIfReady()
        {
            var teams = game?.Teams;
            if (teams == null || teams.Length < 2 || string.IsNullOrEmpty(teams[1].Name))
                return;

            // The timestamp uses the local clock at each publish, so every output carries the time
            // it was built.
            game.Generated = GameDataMapper.MapGenerated(DateTime.Now);
            // Builds one byte array per format the publishing service reports, keyed by format.
            // All formats are then handed over together with the file name decorator.
            var content = PublishingService.GetUsedFormats().ToDictionary(f => f, CreateOutputContent);
            PublishingService.Publish(fileNameDecorator, content);
        }

        private byte[] CreateOutputContent(OutputFormat outputFormat)
        {
            // A format the provider does not handle throws here, and that exception surfaces in
            // the catch in HandleFeedMessage.
            return outputContentBuilderProvider.GetOutputContentBuilder(outputFormat).BuildOutputContent(game);
        }

        private void CreateGame()
        {
            // Starts a fresh game with empty status and venue objects for the handlers to fill,
            // two unnamed teams numbered 1 and 2, and a play list with no periods.
            game = new Game
            {
                Source = "Basketball LiveStats In-Arena Tool",
                ToolVersion = applicationInformation.VersionInfo.FullVersion,
                Version = "1.1.1",
                Status = new Publishing.DataContracts.Status(),
                Venue = new Venue(),
                Teams = new[] { new Publishing.DataContracts.Team { TeamNumber = 1 }, new Publishing.DataContracts.Team { TeamNumber = 2 } },
                Plays = new Plays { Format = "tokens", Period = new Period[0] }
            };
        }
    }
}

/*
 * Keeps one volleyball Game model up to date from feed messages and republishes it after each
 * handled message. HandleFeedMessage routes each message type to a handler that maps it into the
 * game through GameDataMapper and then calls PublishIfReady. PublishIfReady renders every format
 * the publishing service uses with the matching content builder and publishes the results with the
 * file name decorator. The game is created only when the feed client reports a connection, and
 * each reconnection replaces it. Set rules, the current set and the home team number are kept in
 * fields shared between handlers, so setup, status and team messages shape how later box score and
 * play-by-play messages are mapped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.InVenueFeed.DataContracts;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Infrastructure;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Services.FeedClients;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Shared;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Shared.Feed;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Shared.Output;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Shared.Publishing;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Volleyball.Feed;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Volleyball.Feed.DataContracts;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Volleyball.Feed.DataContracts.Messages;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Volleyball.Publishing;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Volleyball.Publishing.DataContracts;
using QuadeTra.Logging;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Volleyball
{
  public class VolleyballAggregator : ISportAggregator
  {
    private static readonly ILogger Logger = LoggerManager.GetLogger<VolleyballAggregator>();

    private readonly IFileNameDecorator fileNameDecorator;
    private readonly IOutputContentBuilderProvider outputContentBuilderProvider;
    private readonly IApplicationInformation applicationInformation;
    /// <summary>
    /// Null until the first ConnectedToFeed event; every handler reads it, so messages arriving
    /// earlier throw and are only logged by HandleFeedMessage.
    /// </summary>
    private Game game;
    /// <summary>
    /// Taken from the latest status message and passed to play mapping; CreateGame resets neither
    /// this, gameSetSetup nor homeTeamNumber, so all three carry over a reconnection.
    /// </summary>
    private int currentGameSet = 1;
    /// <summary>
    /// These defaults apply until a setup message replaces them; pointsForWin feeds set-number,
    /// status and box score mapping, and the whole object feeds play mapping.
    /// </summary>
    private SetupMessageSettings gameSetSetup = GetDefaultGameSetup();
    private int homeTeamNumber = 1;

    public VolleyballAggregator(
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
      // These two subscriptions are the only entry points: feed messages drive updates, and each
      // connection to the feed rebuilds the game.
      messageRetriever.MessageReceived += HandleFeedMessage;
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
      catch (Exception e)
      {
        // Any exception from a handler, including mapping, content building or publishing, ends
        // here, so one bad message is logged and skipped without stopping later ones; changes made
        // before the throw are kept.
        Logger.Error(e, "Error when handling feed message of type: " + message.Type + ".");
      }
    }

    private void HandleReconnection(object sender, EventArgs e)
    {
      CreateGame();
    }

    private void HandleTeamsMessage(TeamsMessage message)
    {
      // Checked before any mapping, so a team list without exactly two entries leaves the game
      // unchanged; the exception is logged by HandleFeedMessage.
      if (message.Teams.Length != 2)
        throw new ArgumentException("Team array size not equals 2.");

      GameDataMapper.MapVenue(message, game.Venue);
      // MapTeams also reports which team is home, and this value is what HandlePlayByPlayMessage
      // later passes to play mapping.
      homeTeamNumber = GameDataMapper.MapTeams(message, game.Teams);
      GameDataMapper.MapTeamOnCourtList(game.Teams, game);

      PublishIfReady();
    }

    private void HandleOfficialsMessage(OfficialsMessage message)
    {
      GameDataMapper.MapVenue(message, game.Venue);

      PublishIfReady();
    }

    private void HandleSetupMessage(SetupMessage message)
    {
      // Stored so later status, box score and play-by-play messages are mapped with these settings
      // rather than the defaults.
      gameSetSetup = message.Settings;
      game.Venue.Rules = GameDataMapper.MapRules(message);

      PublishIfReady();
    }

    private void HandleStatusMessage(StatusMessage message)
    {
      // Kept in a field because HandlePlayByPlayMessage passes it to play mapping.
      currentGameSet = GameDataMapper.GetPeriodNumber(message.GameSet, gameSetSetup.pointsForWin);
      GameDataMapper.MapStatus(message, game.Status, gameSetSetup.pointsForWin);
      GameDataMapper.UpdateLineScores(message, game.Teams);

      PublishIfReady();
    }

    private void HandleMatchInformationMessage(MatchInformationMessage message)
    {
      GameDataMapper.MapVenue(message, game.Venue);

      if (message.Match != null)
      {
        fileNameDecorator.ExternalId = message.Match.ExternalId;
        // A match number of 0 is kept, but a match ID of 0 or below becomes null; for example,
        // MatchNumber 0 and MatchId 0 give GameNumber 0 and MatchId null, and negative values give
        // null for both.
        fileNameDecorator.GameNumber = message.Match.MatchNumber >= 0
          ? (int?) message.Match.MatchNumber
          : null;
        fileNameDecorator.MatchId = message.Match.MatchId > 0
          ? (int?) message.Match.MatchId
          : null;
      }
      else
      {
        // Clearing all three means the decorator holds no identifiers left over from an earlier
        // match information message.
        fileNameDecorator.ExternalId = null;
        fileNameDecorator.GameNumber = null;
        fileNameDecorator.MatchId = null;
      }

      PublishIfReady();
    }

    private void HandleBoxScoreMessage(BoxScoreMessage message)
    {
      GameDataMapper.MapTeams(message, game.Teams, gameSetSetup.pointsForWin);
      GameDataMapper.MapBreakDowns(message, game, gameSetSetup.pointsForWin);

      PublishIfReady();
    }

    private void HandlePlayByPlayMessage(PlayByPlayMessage message)
    {
      GameDataMapper.MapPlays(message, game, homeTeamNumber, currentGameSet, gameSetSetup);
      GameDataMapper.MapLeadChanges(message, game);

      PublishIfReady();
    }

    private void HandleSummaryMessage(SummaryMessage message)
    {
      GameDataMapper.MapVenue(message, game.Venue);

      PublishIfReady();
    }

    private void PublishIfReady()
    {
      // Publishing waits for two teams with a named second team; CreateGame leaves both names
      // unset, so after each connection nothing goes out until team mapping names the second team.
      if (game?.Teams == null || game.Teams.Length < 2 || string.IsNullOrEmpty(game.Teams[1].Name))
        return;

      // Stamped on every publish so each output carries the local time it was built.
      game.Generated = GameDataMapper.MapGenerated(DateTime.Now);

      // Builds one byte array per format the service reports; ToDictionary throws on a repeated
      // format, and a format the volleyball provider does not handle throws
      // ArgumentOutOfRangeException, both logged by HandleFeedMessage.
      Dictionary<OutputFormat, byte[]> outputContents =
        PublishingService.GetUsedFormats().ToDictionary(f => f, CreateOutputContent);

      PublishingService.Publish(fileNameDecorator, outputContents);
    }

    private byte[] CreateOutputContent(OutputFormat outputFormat)
    {
      IOutputContentBuilder outputBuilder = outputContentBuilderProvider.GetOutputContentBuilder(outputFormat);
      return outputBuilder.BuildOutputContent(game);
    }

    private void CreateGame()
    {
      // A new game discards all earlier team, venue, status and play data; the teams are numbered
      // 1 and 2 with no names, and the set list starts empty.
      game = new Game
      {
        Source = $"Volleyball LiveStats In-Arena Tool",
        ToolVersion = applicationInformation.VersionInfo.FullVersion,
        Version = "1.1.2",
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

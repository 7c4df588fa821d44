/*
 * Checks three things: the scoresheet PDF report, how a set end is translated into a remote
 * publisher message, and the JSON link from a recovery message to its injury message. The
 * constructor gives each test game details, a five-set ruleset and an initialized first set.
 * Aggregate replays the stored events into a SharedActionAggregator with the event handlers
 * registered, and both the report generator and the translator read their state from it. The class
 * joins the GameRuleset collection because it assigns the static GameRuleset.Ruleset, and xUnit
 * does not run tests of one collection in parallel.
 */
using QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.Gamesets;
using QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameSetup;
using QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.Gameset;
using QuadeTra.eScoresheet.Volleyball.Domain.GameActions.Gamesets;
using QuadeTra.eScoresheet.Volleyball.Domain.GameSetup;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.Common.Ruleset;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameSetup;
using QuadeTra.eScoresheet.Volleyball.RemoteDataPublisher.Contracts;
using QuadeTra.eScoresheet.Volleyball.RemoteDataPublisher.Translators;
using QuadeTra.eScoresheet.Volleyball.Reporting;
using QuadeTra.eScoresheet.Volleyball.Reporting.Reports.Scoresheet;
using QuadeTra.eScoresheet.Volleyball.Domain.Events.Resolvers;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Aggregators;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Aggregators.EventHandlers;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Services;
using QuadeTra.LiveStats.Aggregation.V2;
using QuadeTra.LiveStats.Reporting;
using Microsoft.Extensions.Logging.Abstractions;
using RazorLight;
using Xunit;

namespace Volleyball.Tests;

[Collection(nameof(GameRuleset))]
public class ReportingAndPublishingTests
{
    private readonly ScoresheetFixture _game = new();

    public ReportingAndPublishingTests()
    {
        // The same ruleset goes both into the static GameRuleset and into the stored game details.
        var ruleset = new Ruleset { NumberOfSets = 5, Substitution = new SubstitutionRuleset(), Challenge = new ChallengeRuleset() };
        GameRuleset.Ruleset = ruleset;
        _game.Send(r => new UpdateGameDetailsCommandHandler(r), new UpdateGameDetailsCommand
        {
            GameDetails = new GameDetails(),
            Ruleset = ruleset,
            Officials = new List<Official>()
        });
        _game.Send(r => new InitializeNextGamesetCommandHandler(r), new InitializeNextGamesetCommand());
    }

    /// <summary>
    /// The shared aggregate with the setup, game action and set handlers the host registers,
    /// bootstrapped from the events stored so far.
    /// </summary>
    private SharedActionAggregator Aggregate()
    {
        // The subscriber is given the events loaded at this moment, so Aggregate has to be called
        // after the commands it should reflect.
        var subscriber = new InMemoryEventStreamSubscriber(_game.Store.Load(ScoresheetFixture.FixtureId));
        var aggregator = new SharedActionAggregator(subscriber);
        var counts = new CountRecalculationService(aggregator);
        var medical = new MedicalAssistanceService(aggregator);
        new GameSetupEventHandler(aggregator, medical, new EventBackwardsResolver()).RegisterEvents();
        new GameActionEventHandler(aggregator, counts, new SanctionService(aggregator, medical), medical).RegisterEvents();
        new GamesetEventHandler(aggregator, counts).RegisterEvents();
        new SubstitutionEventHandler(aggregator, counts, medical).RegisterEvents();
        new ChallengeEventHandler(aggregator).RegisterEvents();
        // Constructed only for what its constructor does with the aggregator; the instance is not
        // kept.
        _ = new ScoreboardService(aggregator);
        // Bootstrap runs after every handler is registered, so each one sees the replayed events.
        subscriber.Bootstrap(ScoresheetFixture.FixtureId);
        return aggregator;
    }

    [Fact]
    public async Task The_scoresheet_is_rendered_to_a_pdf()
    {
        // The engine reads the report templates embedded in the assembly of ReportGeneratorBase
        // and caches compiled templates in memory.
        var engine = new RazorLightEngineBuilder()
            .SetOperatingAssembly(typeof(ReportGeneratorBase).Assembly)
            .UseEmbeddedResourcesProject(typeof(ReportGeneratorBase))
            .ExcludeAssemblies("System.Formats.Nrbf")
            .UseMemoryCachingProvider()
            .Build();
        // The PDF is produced by the wkhtmltopdf executable found on PATH, so this test needs that
        // tool installed.
        var generator = new ScoresheetReportGenerator(NullLogger.Instance, Aggregate(), new ReportPdfGenerator(new WkHtmlToPdfOnPath()), engine);

        var report = await generator.GenerateReport(ScoresheetFixture.FixtureId, new QuadeTra.eScoresheet.Volleyball.Reporting.ReportSettings
        {
            ReportsHeader = new ImageInfo(null, null),
            ReportsFooter = new ImageInfo(null, null),
            DefaultPrintSettings = new PrintSettings(null, 1, false, null)
        });

        // Every PDF file begins with the "%PDF" header, which is enough to show that a PDF came
        // out.
        Assert.Equal("%PDF", System.Text.Encoding.ASCII.GetString(report.Bytes, 0, 4));
    }

    /// <summary>
    /// With the default setup team one holds the away advantage, so its set win is an away win.
    /// </summary>
    [Theory]
    [InlineData(TeamId.TeamOne, ReasonOfEnding.RegularEnd, SetEndType.WinnerAway)]
    [InlineData(TeamId.TeamTwo, ReasonOfEnding.RegularEnd, SetEndType.WinnerHome)]
    [InlineData(TeamId.TeamTwo, ReasonOfEnding.Forfeit, SetEndType.WinnerHomeByRetirementOrDefault)]
    public void An_ended_set_becomes_a_set_end_message_for_the_winners_side(TeamId winner, ReasonOfEnding reason, SetEndType expected)
    {
        // This ends the first set, initialized in the constructor, and takes the GamesetEndedEvent
        // from what that command stored.
        var ended = _game.Send(r => new EndGamesetCommandHandler(r), new EndGamesetCommand { Winner = winner, Reason = reason })
            .OfType<GamesetEndedEvent>().Single();

        // One ended set must translate into exactly one message, built with the aggregated shared
        // state.
        var message = Assert.Single(new MessageTranslator().CreateMessages(ended, Aggregate().GetSharedValue(ScoresheetFixture.FixtureId)));

        var setEnd = Assert.IsType<SetEndAction>(message);
        // The set number is 1 because only the first set has been initialized.
        Assert.Equal((1, expected), (setEnd.SetNumber, setEnd.EndType));
    }

    /// <summary>
    /// A recovery message names the injury it ends by that injury message's own id.
    /// </summary>
    [Fact]
    public void A_recovery_message_reads_the_id_of_its_injury_message()
    {
        var injury = new InjuryAction
        {
            Id = Guid.NewGuid(), CorrelationId = Guid.NewGuid(), UtcTimestamp = new DateTime(2024, 5, 1, 10, 0, 0, DateTimeKind.Utc),
            SetNumber = 2, Team = Team.Home, PlayerId = 7, IsConfirmed = true
        };
        // The id is read back from the serialized injury under "id", so the recovery JSON refers
        // to it the same way the serializer writes it.
        var injuryId = (string)Newtonsoft.Json.Linq.JObject.Parse(Newtonsoft.Json.JsonConvert.SerializeObject(injury))["id"]!;
        var json = "{\"type\":\"RecoveryAction\",\"id\":\"" + Guid.NewGuid() + "\",\"correlationId\":\"" + Guid.NewGuid() +
                   "\",\"utcTimestamp\":\"2024-05-01T10:05:00.000Z\",\"sequence\":4,\"setNumber\":2,\"team\":\"Home\",\"playerId\":7," +
                   "\"injuryActionId\":\"" + injuryId + "\",\"isConfirmed\":true}";

        var recovery = Newtonsoft.Json.JsonConvert.DeserializeObject<RecoveryAction>(json)!;

        // Both ids are compared as strings, so a missing InjuryActionId fails the comparison
        // instead of throwing.
        Assert.Equal(injury.Id.ToString(), recovery.InjuryActionId?.ToString());
    }

    /// <summary>Test helper: wkhtmltopdf as found on this machine's PATH.</summary>
    private sealed class WkHtmlToPdfOnPath : IPdfGeneratorToolProvider
    {
        public string GetPdfGeneratorToolPath() => "wkhtmltopdf";
    }
}

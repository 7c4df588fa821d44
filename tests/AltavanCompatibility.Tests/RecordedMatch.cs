/*
 * Builds a small football match for the translator tests. Record drives a Fixture through setup,
 * kick-off and a few game actions, stamps the resulting transaction events with one fixture id,
 * and returns them. The constructor feeds those events to an in-memory subscriber and layers the
 * aggregators and calculators on it, each built after the ones it takes, then bootstraps the
 * subscriber once for the fixture. The public properties expose the finished read models so a test
 * can hand them straight to a translator.
 */
using QuadeTra.LiveStats.Aggregation.V2;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Football.Aggregators.ActionLog;
using QuadeTra.LiveStats.Football.Aggregators.ActivePeriod;
using QuadeTra.LiveStats.Football.Aggregators.BoxStats;
using QuadeTra.LiveStats.Football.Aggregators.GameSetup;
using QuadeTra.LiveStats.Football.Aggregators.PlayByPlay;
using QuadeTra.LiveStats.Football.Aggregators.PlayerOnPitchTimeCalculator;
using QuadeTra.LiveStats.Football.Aggregators.PlayersOnPitchCalculator;
using QuadeTra.LiveStats.Football.Aggregators.ScoreStats;
using QuadeTra.LiveStats.Football.Aggregators.Time;
using QuadeTra.LiveStats.Football.Domain;
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Domain.Events.Cards;
using QuadeTra.LiveStats.Football.Domain.Events.Setup.Models;
using QuadeTra.LiveStats.Football.Domain.Events.Shots;
using GameDetails = QuadeTra.LiveStats.Football.Domain.Setup.GameDetails;
using Player = QuadeTra.LiveStats.Football.Domain.Setup.Player;
using Rules = QuadeTra.LiveStats.Football.Domain.Setup.Rules;
using Staff = QuadeTra.LiveStats.Football.Domain.Setup.Staff;
using TeamDetails = QuadeTra.LiveStats.Football.Domain.Setup.TeamDetails;

namespace AltavanCompatibility.Tests;

/// <summary>
/// A football match recorded through the game aggregate (117) and replayed through the football
/// aggregators (107) that the ALTAVAN translators of 206 and 211 read.
/// </summary>
internal sealed class RecordedMatch
{
    public const string FixtureId = "f1";
    /// <summary>
    /// Fixed 15:00 UTC instant used as the game date, setup time and kick-off time; later actions
    /// use wall times offset from it, and the "03:00 PM" start time the tests expect comes from it.
    /// </summary>
    private static readonly DateTime Now = new(2026, 1, 1, 15, 0, 0, DateTimeKind.Utc);

    public ActionLogAggregator ActionLog { get; }
    public PhaseAggregator Phases { get; }
    public BoxStatsCalculator BoxStats { get; }
    public PlayByPlayCalculator PlayByPlay { get; }
    public GameSetupAggregator GameSetup { get; }
    public ScoreCalculator Score { get; }
    public PlayersOnPitchAggregator OnPitch { get; }
    public PlayerPlayTimeCalculator PlayTime { get; }
    public GameTimeAggregator GameTime { get; }

    // Rovers (team one, home) have players 1..12 and United (team two) 101..112; the first eleven
    // start, the first of each keeps goal.
    private static Player[] Squad(int first) => Enumerable.Range(first, 12).Select(id => new Player(id, null, null, "N" + id, "S" + id,
        null, null, null, "ENG", id.ToString(), id == first ? PlayingPosition.GoalKeeper : PlayingPosition.Midfielder, false, true, id < first + 11, null, null)).ToArray();

    /// <summary>
    /// Team details that differ only in name, short code and home or away advantage; the name fills
    /// two slots.
    /// </summary>
    private static TeamDetails Team(string name, string code, TeamAdvantage advantage) =>
        new(0, null, name, name, code, null, null, null, false, advantage, null, null);

    /// <summary>
    /// Rovers score twice (players 9 and 10), United's player 109 has a shot saved and player 105 is booked.
    /// </summary>
    private static QuadeTra.LiveStats.DataContracts.Events.Event[] Record()
    {
        // Each change below is read back through fixture.TransactionEvents: the shot id part way
        // through, and the whole stream at the end.
        var fixture = new Fixture(FixtureId);
        fixture.UpdateRules(new Rules(2, TimeSpan.FromMinutes(45), TimeSpan.FromMinutes(15), false, false, 11, 5,
            TimeSpan.FromMinutes(15), TimeSpan.Zero, TimeSpan.Zero, null, false, false), false);
        var noStaff = new ReadOnlySet<Staff>(new HashSet<Staff>());
        fixture.UpdateTeamDetails(Team("Rovers", "ROV", TeamAdvantage.Home), noStaff, Team("United", "UTD", TeamAdvantage.Away), noStaff, false);
        fixture.UpdatePlayers(Squad(1), Squad(101), false);
        fixture.UpdateGameDetails(new GameDetails(7, "League", Now, "England", "Leeds", "Park", "Pitch 1", 500, false,
            PitchCondition.None, false, 1, null, WeatherCondition.Sun, 18, TemperatureUnit.Celsius), false);
        // Setup is confirmed, the kick-off team chosen and the game kicked off, all at Now, before
        // the first goal at ten minutes.
        fixture.ConfirmGameSetup(Now, false);
        fixture.ChooseTeamForKickOff(Now, TeamId.TeamOne);
        fixture.KickOffGame(Now);

        var first = fixture.AddGoal(TimeSpan.FromMinutes(10), Now.AddMinutes(10), TeamId.TeamTwo);
        // AddGoal returns the goal's action id, which AllocateGoalToPlayer uses to credit player
        // 9; player 10 gets the second goal the same way, giving the scorer order the tests
        // expect.
        fixture.AllocateGoalToPlayer(first, TeamId.TeamOne, 9);
        var second = fixture.AddGoal(TimeSpan.FromMinutes(20), Now.AddMinutes(20), TeamId.TeamTwo);
        fixture.AllocateGoalToPlayer(second, TeamId.TeamOne, 10);
        fixture.AddShot(TimeSpan.FromMinutes(30), Now.AddMinutes(30), TeamId.TeamTwo);
        // AddShot's result is not kept, so the shot's action id comes from the ShotAddedEvent;
        // Single throws unless exactly one such event was recorded.
        var shot = fixture.TransactionEvents.OfType<ShotAddedEvent>().Single().GameActionId;
        // Player 109 is in United's squad (101..112); the shot is then marked on target and saved.
        fixture.AllocateShotToPlayer(shot, 109);
        fixture.AssignShotOutcome(shot, ShotOutcome.OnTarget);
        fixture.AssignSaveOnShot(shot, true, false);
        var card = fixture.AwardCard(TimeSpan.FromMinutes(35), Now.AddMinutes(35), TeamId.TeamTwo, CardType.Yellow);
        // The card goes to id 105, whose shirt number is also "105" because Squad uses the id as
        // the shirt number.
        fixture.AllocateCardToTeamMemberWithRecalculation(card, 105);

        // Casts the domain events to the data-contract Event type the subscriber takes; Cast
        // throws if any event is not one.
        var events = fixture.TransactionEvents.Cast<QuadeTra.LiveStats.DataContracts.Events.Event>().ToArray();
        foreach (var e in events)
        {
            // Every event carries FixtureId, which is the id the constructor bootstraps and the
            // tests query, whatever the aggregate had set.
            e.FixtureId = FixtureId;
        }

        return events;
    }

    public RecordedMatch()
    {
        // One subscriber over the recorded events is shared by every aggregator that reads the
        // stream directly; the calculators read other aggregators instead.
        var subscriber = new InMemoryEventStreamSubscriber(Record());
        GameSetup = new GameSetupAggregator(subscriber);
        ActionLog = new ActionLogAggregator(subscriber);
        PlayByPlay = new PlayByPlayCalculator(ActionLog);
        Phases = new PhaseAggregator(subscriber);
        OnPitch = new PlayersOnPitchAggregator(subscriber);
        // PlayTime needs the play-by-play, on-pitch, phase and setup models, so all four are built
        // first; Score and BoxStats below follow the same rule.
        PlayTime = new PlayerPlayTimeCalculator(PlayByPlay, OnPitch, Phases, GameSetup);
        Score = new ScoreCalculator(PlayByPlay, Phases);
        // The property is typed as BoxStatsCalculator but holds the soccer-specific subclass.
        BoxStats = new SoccerBoxStatsCalculator(PlayByPlay, OnPitch, PlayTime, GameSetup);
        GameTime = new GameTimeAggregator(ActionLog, subscriber);
        // Bootstrapping comes last, once every consumer of the subscriber exists, and uses the
        // same FixtureId that is stamped on every event.
        subscriber.Bootstrap(FixtureId);
    }
}

/*
 * Checks that both translator families turn the RecordedMatch read models into an ALTAVAN game
 * model, its XML and its pak bytes. It also checks that the football phase-to-period mapping
 * places extra time and the shootout correctly. Each test builds its own RecordedMatch, so no
 * read-model state passes between tests.
 */
using System.Text;
using System.Xml.Serialization;
using Xunit;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Soccer.Extensions;
using QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Soccer.Publishing.Model;
using QuadeTra.LiveStats.Football.Domain.Events.Phases;
using Phase = QuadeTra.LiveStats.Football.Aggregators.Phase;
using Rules = QuadeTra.LiveStats.Football.Aggregators.GameSetup.Models.Rules;
using QuadeTra.LiveStats.Core.Versioning;
using Compat = QuadeTra.LiveStats.ALTAVAN.Compatibility.Soccer.Publishing.Translations;
using InArena = QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Soccer.Publishing.Translations;

namespace AltavanCompatibility.Tests;

public class SoccerTranslationTests
{
    /// <summary>
    /// Fixed version details that only the compatibility ModelTranslator needs; the in-arena
    /// translator and both pak translators take none.
    /// </summary>
    private static readonly VersionInformation Version = new("1.0", "1.0.0", new Version(1, 0), null, null);

    /// <summary>
    /// Serializes the game model with XmlSerializer into a string so tests can search the markup.
    /// </summary>
    private static string Xml(XmlGame game)
    {
        using var writer = new StringWriter();
        new XmlSerializer(typeof(XmlGame)).Serialize(writer, game);
        return writer.ToString();
    }

    [Fact]
    public void Compatibility_translates_a_recorded_match_to_the_altavan_xml_and_pak()
    {
        var m = new RecordedMatch();
        var game = new Compat.ModelTranslator(m.ActionLog, m.Phases, m.BoxStats, m.PlayByPlay, m.GameSetup, m.Score,
            m.OnPitch, m.PlayTime, m.GameTime, Version).GetGame(RecordedMatch.FixtureId);

        Assert.Equal("Rovers", game.Venue.HomeTeamName);
        // The model keeps full names as given name then surname (N9 S9), while the XML and pak
        // text write surname, comma, given name (S9, N9).
        Assert.Equal(new[] { "N9 S9", "N10 S10" }, game.Scores.Select(s => s.ScorerFullName));
        // Assert.Single fails unless exactly one card was translated; the shirt number equals the
        // player id, as Squad sets it.
        Assert.Equal("105", Assert.Single(game.Cards).ShirtNumber);
        var xml = Xml(game);
        Assert.Contains("<sogame", xml);
        Assert.Contains("S9, N9", xml);

        var pak = new Compat.Pak.PakTranslator(m.ActionLog, m.Phases, m.BoxStats, m.PlayByPlay, m.GameSetup, m.Score,
            m.OnPitch, m.PlayTime).Translate(RecordedMatch.FixtureId);
        // Pak output is bytes, decoded as ASCII only so the test can search for the scorer's name.
        Assert.Contains("S9, N9", Encoding.ASCII.GetString(pak));
    }

    [Fact]
    public void InArena_translates_a_recorded_match_to_the_altavan_xml_and_pak()
    {
        var m = new RecordedMatch();
        var game = new InArena.ModelTranslator(m.ActionLog, m.Phases, m.BoxStats, m.PlayByPlay, m.GameSetup, m.Score,
            m.OnPitch, m.PlayTime, m.GameTime).GetGame(RecordedMatch.FixtureId);

        Assert.Equal(new[] { "N9 S9", "N10 S10" }, game.Scores.Select(s => s.ScorerFullName));
        Assert.Contains("S9, N9", Xml(game));

        var pak = new InArena.Pak.PakTranslator(m.ActionLog, m.Phases, m.BoxStats, m.PlayByPlay, m.GameSetup, m.Score,
            m.OnPitch, m.PlayTime).Translate(RecordedMatch.FixtureId);
        Assert.Contains("S9, N9", Encoding.ASCII.GetString(pak));
    }

    [Fact]
    public void Both_translators_write_an_afternoon_kick_off_with_its_pm_marker()
    {
        var m = new RecordedMatch();
        var compat = new Compat.ModelTranslator(m.ActionLog, m.Phases, m.BoxStats, m.PlayByPlay, m.GameSetup, m.Score,
            m.OnPitch, m.PlayTime, m.GameTime, Version).GetGame(RecordedMatch.FixtureId);
        var inArena = new InArena.ModelTranslator(m.ActionLog, m.Phases, m.BoxStats, m.PlayByPlay, m.GameSetup, m.Score,
            m.OnPitch, m.PlayTime, m.GameTime).GetGame(RecordedMatch.FixtureId);

        // Kick-off in RecordedMatch is 15:00 UTC, which both translators write in 12-hour form
        // with a PM marker.
        Assert.Equal("03:00 PM", compat.Venue.GameStartTime);
        Assert.Equal("03:00 PM", inArena.Venue.GameStartTime);
    }

    [Fact]
    public void Extra_time_periods_follow_regulation_and_the_shootout_takes_the_slot_after_the_last_possible_period()
    {
        var rules = new Rules { NumberOfHalves = 2, CanGameGoToExtraTime = true };

        // With two halves and extra time allowed, extra-time period 2 is numbered 2 + 2 = 4 and
        // the shootout takes 5; without extra time, the shootout follows the halves at 3.
        Assert.Equal(4, new Phase(2, PhaseType.ExtraTime).GetPeriodNumber(rules));
        Assert.Equal(5, new Phase(1, PhaseType.Shootout).GetPeriodNumber(rules));
        // The shootout's period string is "SO" rather than its number.
        Assert.Equal("SO", new Phase(1, PhaseType.Shootout).GetPeriodNumberString(rules));
        Assert.Equal(3, new Phase(1, PhaseType.Shootout).GetPeriodNumber(new Rules { NumberOfHalves = 2 }));
    }
}

/*
 * Checks the built-in FIBA and ALTAVAN rulesets and the builders behind them. It covers their
 * foul, free-throw, timeout, challenge, period and report values, how the default ruleset provider
 * applies two optional configuration flags over a base ruleset, and the checks that the
 * scoresheet-notation and disqualification builders make on their input.
 */
using QuadeTra.LiveStats.Basketball.Rulesets;
using QuadeTra.LiveStats.Basketball.Rulesets.Builders;
using QuadeTra.LiveStats.Basketball.Rulesets.Extensions;
using QuadeTra.LiveStats.Basketball.Rulesets.Models.Actions;
using QuadeTra.LiveStats.Basketball.Rulesets.Models.Reports;
using QuadeTra.LiveStats.Basketball.Rulesets.Rules.Actions.Fouls;
using QuadeTra.LiveStats.Basketball.Rulesets.Services;
using Xunit;
using Altavan = QuadeTra.LiveStats.Basketball.Rulesets.Defaults.Altavan;
using Fiba = QuadeTra.LiveStats.Basketball.Rulesets.Defaults.Fiba;

namespace Basketball.Rules.Tests;

public class RulesetTests
{
    [Fact]
    public void Fiba_live_stats_ruleset_gives_the_fiba_foul_free_throw_and_timeout_limits()
    {
        IGameRuleset fiba = new Fiba.LiveStatsRuleset();

        // The tuple groups related limits, so one failing assert shows all three values at once.
        Assert.Equal((5, 4, false), (fiba.Foul.FoulsPerPlayerPerGame.Value, fiba.Foul.FoulsPerTeamBeforeBonus.Value, fiba.Foul.IsOneAndOneFreeThrowsEnabled.Value));
        Assert.True(fiba.FreeThrow.Configuration.IsAssistEnabledForFreeThrow);
        Assert.Equal((2, 3, 1, TimeoutCountingStyle.Half),
            (fiba.Timeout.MaxTimeoutsInHalf1.Value, fiba.Timeout.MaxTimeoutsInHalf2.Value, fiba.Timeout.MaxTimeoutsInOvertime.Value, fiba.Timeout.TimeoutCountingStyle.Value));
        // Value and the Wheelchair entry of the same setting differ here, so the per-category
        // entries are not simply copies of Value.
        Assert.Equal((true, false), (fiba.HeadCoachChallenge.HeadCoachChallengeIsEnabled.Value, fiba.HeadCoachChallenge.HeadCoachChallengeIsEnabled.Wheelchair));
        Assert.Equal(ReportType.FibaBoxScore, fiba.Report.Configuration.BoxScore.DefaultBoxScoreReport);
    }

    [Fact]
    public void Fiba_scoresheet_marks_and_disqualifications_follow_the_foul_subtype()
    {
        var foul = new Fiba.LiveStatsRuleset().Foul;
        var notations = foul.ScoresheetFoulNotations.Value;

        // Notations combine with |, so a single subtype can carry several marks.
        Assert.Equal(FoulNotation.Circled | FoulNotation.Bench, notations[FoulSubtype.BenchTechnical]);
        // The reverse lookup for the combined Circled and Technical mark must yield exactly one
        // subtype.
        Assert.Equal([FoulSubtype.TechnicalCategory1], notations.GetFoulSubtypesByNotation(FoulNotation.Circled | FoulNotation.Technical));
        // Single fails unless exactly one rule has this ejection reason.
        var twoTechnicals = foul.DisqualificationRules.Value.Rules.Single(r => r.Reason == EjectionReason.TechnicalMaxCount);
        // That rule has one criterion, needing a count of two, and its notation is
        // GameDisqualification.
        Assert.Equal((2, FoulNotation.GameDisqualification), (twoTechnicals.Criteria.Single().Count, twoTechnicals.Notation));
    }

    [Fact]
    public void Altavan_ruleset_keeps_men_and_women_apart_and_falls_back_to_the_value()
    {
        IGameRuleset altavan = new Altavan.LiveStatsRuleset();
        var bonus = altavan.Foul.FoulsPerTeamBeforeBonus;

        // Per category: 9 for Men, 4 for Women, and Wheelchair matches Men at 9.
        Assert.Equal((9, 4, 9), (bonus.Men, bonus.Women, bonus.Wheelchair));
        Assert.Equal((2, 4), (altavan.Game.NumberOfPeriods.Men, altavan.Game.NumberOfPeriods.Women));
        Assert.Equal((true, TimeoutCountingStyle.Unlimited), (altavan.Foul.IsOneAndOneFreeThrowsEnabled.Value, altavan.Timeout.TimeoutCountingStyle.Value));
        Assert.False(altavan.FreeThrow.Configuration.ShouldResumeClockAfterFreeThrow);
        Assert.Equal(ReportType.StandardBoxScore, altavan.Report.Configuration.BoxScore.DefaultBoxScoreReport);
    }

    [Theory]
    [InlineData(false, true)]
    [InlineData(null, null)]
    public void Default_ruleset_provider_applies_remote_settings_and_keeps_the_default_otherwise(bool? compensationFouls, bool? emptyPeriods)
    {
        var defaults = new Fiba.LiveStatsRuleset();

        var ruleset = new DefaultGameRulesetProvider(defaults, compensationFouls, emptyPeriods).Get();

        // In the null row the expected value falls back through ?? to the defaults' own flag.
        Assert.Equal(compensationFouls ?? defaults.Foul.Configuration.UseCompensationFouls, ruleset.Foul.Configuration.UseCompensationFouls);
        Assert.Equal(emptyPeriods ?? defaults.Game.Configuration.IsEmptyPeriodInsertionEnabled, ruleset.Game.Configuration.IsEmptyPeriodInsertionEnabled);
        // Same checks reference identity, so a section the provider does not touch is shared with
        // the defaults.
        Assert.Same(defaults.Timeout, ruleset.Timeout);
        // Compensation fouls default to on, so the false in the first row is a visible change.
        Assert.True(defaults.Foul.Configuration.UseCompensationFouls);
    }

    [Fact]
    public void Scoresheet_notation_builder_refuses_a_subtype_mapped_twice_or_no_subtype()
    {
        var builder = ScoresheetFoulNotationsBuilder.Create();
        builder.FoulTypes(FoulSubtype.Personal, FoulSubtype.Shooting).HaveNotation(FoulNotation.Personal);

        // Shooting is already mapped above, so mapping it again throws, even to another notation.
        Assert.Throws<InvalidOperationException>(() => builder.FoulTypes(FoulSubtype.Shooting).HaveNotation(FoulNotation.Technical));
        // An empty subtype list is an argument error.
        Assert.Throws<ArgumentException>(() => builder.FoulTypes());
    }

    [Fact]
    public void Disqualification_builder_refuses_a_foul_type_in_two_criteria_and_counts_below_one()
    {
        var builder = DisqualificationRulesBuilder.Create();
        // Technical sits in both the FoulTypeIn and the And criteria.
        builder.FoulTypeIn([FoulSubtype.Technical]).And([FoulSubtype.Technical, FoulSubtype.Unsportsmanlike])
            .HasEjectionReason(EjectionReason.TechnicalMaxCount).DoesNotHaveSpecialNotation();

        // The overlap passes while building and is reported only at Compile.
        Assert.Throws<InvalidOperationException>(() => builder.Compile());
        // A count of 0 is refused at once, before Compile.
        Assert.Throws<ArgumentOutOfRangeException>(() => builder.FoulTypeIn([FoulSubtype.Technical], 0));
    }
}

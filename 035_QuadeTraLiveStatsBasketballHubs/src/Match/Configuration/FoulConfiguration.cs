/*
 * Holds foul subtype groupings: personal fouls, technical fouls (plain, coach, bench and team),
 * compensation fouls, and flat lists of subtypes that require or have no foul-on target. All
 * properties are get-only and are set once in the constructor.
 */
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.Foul;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match.Configuration;

public class FoulConfiguration
{
    public FoulSubtype[][] PersonalFouls { get; }
    public FoulSubtype[][] TechnicalFouls { get; }
    public FoulSubtype[][] CoachTechnicalFouls { get; }
    public FoulSubtype[][] BenchTechnicalFouls { get; }
    public FoulSubtype[][] TeamTechnicalFouls { get; }
    public FoulSubtype[] RequiredFoulOnTypes { get; }
    public FoulSubtype[] FoulsWithNoFoulOn { get; }
    /// <summary>
    /// Compensation fouls keep a grouped array for players and flat arrays for coaches and benches.
    /// </summary>
    public FoulSubtype[][] CompensationFouls { get; }
    public FoulSubtype[] CompensationCoachFouls { get; }
    public FoulSubtype[] CompensationBenchFouls { get; }
    
    /// <summary>
    /// Each array is stored as the same reference that was passed in, with no copying or null
    /// checks. A caller that later changes an array therefore changes this configuration too.
    /// </summary>
    public FoulConfiguration(
        FoulSubtype[][] personalFouls,
        FoulSubtype[][] technicalFouls,
        FoulSubtype[][] coachTechnicalFouls,
        FoulSubtype[][] benchTechnicalFouls,
        FoulSubtype[][] teamTechnicalFouls,
        FoulSubtype[] requiredFoulOnTypes,
        FoulSubtype[] foulsWithNoFoulOn,
        FoulSubtype[][] compensationFouls,
        FoulSubtype[] compensationCoachFouls,
        FoulSubtype[] compensationBenchFouls)
    {
        PersonalFouls = personalFouls;
        TechnicalFouls = technicalFouls;
        CoachTechnicalFouls = coachTechnicalFouls;
        BenchTechnicalFouls = benchTechnicalFouls;
        TeamTechnicalFouls = teamTechnicalFouls;
        RequiredFoulOnTypes = requiredFoulOnTypes;
        FoulsWithNoFoulOn = foulsWithNoFoulOn;
        CompensationFouls = compensationFouls;
        CompensationCoachFouls = compensationCoachFouls;
        CompensationBenchFouls = compensationBenchFouls;
    }
}

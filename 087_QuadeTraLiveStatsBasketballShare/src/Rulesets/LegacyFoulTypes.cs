using QuadeTra.LiveStats.Basketball.Rulesets.Models.Actions;

namespace QuadeTra.LiveStats.Basketball.SharedAggregators.Rulesets;

/// <summary>
/// Foul subtype groupings used by the rulesets. Inner arrays pair a base subtype with its shooting
/// variant, and the trailing comment on each line gives the base subtype's numeric value.
/// </summary>
internal static class LegacyFoulTypes
{
    /// <remarks>
    /// This array needs to match the enum values in 
    /// <see cref="QuadeTra.LiveStats.Basketball.DataContracts.FoulSubtype"/>
    /// </remarks>
    internal static readonly FoulSubtype[][] PersonalFouls =
    {
        new [] { FoulSubtype.Personal, FoulSubtype.Shooting },                    // 56 = Personal
        new [] { FoulSubtype.LooseBall },                                           // 57 = Loose Ball
        new [] { FoulSubtype.Double },                                              // 58 = Double
        new [] { FoulSubtype.Flagrant1, FoulSubtype.Flagrant1Shooting },            // 59 = Flagrant 1
        new [] { FoulSubtype.Flagrant2, FoulSubtype.Flagrant2Shooting },            // 60 = Flagrant 2
        new [] { FoulSubtype.Technical, FoulSubtype.TechnicalShooting },            // 24 = Technical
        new [] { FoulSubtype.Flagrant, FoulSubtype.FlagrantShooting },              // 94 = Flagrant
        new [] { FoulSubtype.TechnicalCategory1, FoulSubtype.Technical1Shooting },          // 96 = Technical1
        new [] { FoulSubtype.TechnicalCategory2, FoulSubtype.Technical2Shooting },          // 97 = Technical2
        new [] { FoulSubtype.Disruptive, FoulSubtype.DisruptiveShooting },          // 98 = Disruptive
        new [] { FoulSubtype.ContactDeadBallTechnical },                            // 72 = ContactDeadBallTechnical
    };

    /// <remarks>
    /// This array needs to match the enum values in 
    /// <see cref="QuadeTra.LiveStats.Basketball.DataContracts.FoulSubtype"/>
    /// </remarks>
    internal static readonly FoulSubtype[][] WheelchairPersonalFouls =
    {
        new [] { FoulSubtype.Personal, FoulSubtype.Shooting },                      // 56 = Personal
        new [] { FoulSubtype.LooseBall },                                           // 57 = Loose Ball
        new [] { FoulSubtype.Double },                                              // 58 = Double
        new [] { FoulSubtype.Flagrant1, FoulSubtype.Flagrant1Shooting },            // 59 = Flagrant 1
        new [] { FoulSubtype.Flagrant2, FoulSubtype.Flagrant2Shooting },            // 60 = Flagrant 2
        new [] { FoulSubtype.Technical, FoulSubtype.TechnicalShooting },            // 24 = Technical
        new [] { FoulSubtype.Flagrant, FoulSubtype.FlagrantShooting },              // 94 = Flagrant
        new [] { FoulSubtype.TechnicalCategory1, FoulSubtype.Technical1Shooting },          // 96 = Technical1
        new [] { FoulSubtype.TechnicalCategory2, FoulSubtype.Technical2Shooting },          // 97 = Technical2
        new [] { FoulSubtype.Disruptive, FoulSubtype.DisruptiveShooting },          // 98 = Disruptive
        new [] { FoulSubtype.ContactDeadBallTechnical },                            // 72 = ContactDeadBallTechnical
    };

    /// <remarks>
    /// This array needs to match the enum values in 
    /// <see cref="QuadeTra.LiveStats.Basketball.DataContracts.FoulSubtype"/>
    /// </remarks>
    internal static readonly FoulSubtype[][] CompensationFouls =
    {
        new [] { FoulSubtype.Offensive },                       // 17 = Offensive
        new [] { FoulSubtype.Unsportsmanlike, FoulSubtype.UnsportsmanlikeShooting },   // 26 = Unsportsmanlike
        new [] { FoulSubtype.Disqualifying, FoulSubtype.DisqualifyingShooting },   // 28 = Disqualifying
        new [] { FoulSubtype.Personal, FoulSubtype.Shooting },                    // 56 = Personal
        new [] { FoulSubtype.LooseBall },                                           // 57 = Loose Ball
        new [] { FoulSubtype.Double },                                              // 58 = Double
        new [] { FoulSubtype.Flagrant1, FoulSubtype.Flagrant1Shooting },            // 59 = Flagrant 1
        new [] { FoulSubtype.Flagrant2, FoulSubtype.Flagrant2Shooting },            // 60 = Flagrant 2
        new [] { FoulSubtype.DoubleTechnical },                 // 68 = DoubleTechnical
        new [] { FoulSubtype.Flagrant2Technical },              // 71 = Flagrant2Technical
        new [] { FoulSubtype.AdministrativeTechnical },         // 67 = AdministrativeTechnical
        new [] { FoulSubtype.Technical, FoulSubtype.TechnicalShooting },            // 24 = Technical
        new [] { FoulSubtype.Flagrant, FoulSubtype.FlagrantShooting },              // 94 = Flagrant
        new [] { FoulSubtype.TechnicalCategory1, FoulSubtype.Technical1Shooting },          // 96 = Technical1
        new [] { FoulSubtype.TechnicalCategory2, FoulSubtype.Technical2Shooting },          // 97 = Technical2
        new [] { FoulSubtype.Disruptive, FoulSubtype.DisruptiveShooting },          // 98 = Disruptive
        new [] { FoulSubtype.ContactDeadBallTechnical },                            // 72 = ContactDeadBallTechnical
    };

    /// <remarks>
    /// This array needs to match the enum values in 
    /// <see cref="QuadeTra.LiveStats.Basketball.DataContracts.FoulSubtype"/>
    /// </remarks>
    internal static readonly FoulSubtype[][] WheelchairCompensationFouls =
    {
        new [] { FoulSubtype.Offensive },                       // 17 = Offensive
        new [] { FoulSubtype.Unsportsmanlike, FoulSubtype.UnsportsmanlikeShooting },   // 26 = Unsportsmanlike
        new [] { FoulSubtype.Disqualifying, FoulSubtype.DisqualifyingShooting },   // 28 = Disqualifying
        new [] { FoulSubtype.Personal, FoulSubtype.Shooting },                    // 56 = Personal
        new [] { FoulSubtype.LooseBall },                                           // 57 = Loose Ball
        new [] { FoulSubtype.Double },                                              // 58 = Double
        new [] { FoulSubtype.Flagrant1, FoulSubtype.Flagrant1Shooting },            // 59 = Flagrant 1
        new [] { FoulSubtype.Flagrant2, FoulSubtype.Flagrant2Shooting },            // 60 = Flagrant 2
        new [] { FoulSubtype.DoubleTechnical },                 // 68 = DoubleTechnical
        new [] { FoulSubtype.Flagrant2Technical },              // 71 = Flagrant2Technical
        new [] { FoulSubtype.AdministrativeTechnical },         // 67 = AdministrativeTechnical
        new [] { FoulSubtype.Technical, FoulSubtype.TechnicalShooting },            // 24 = Technical
        new [] { FoulSubtype.Flagrant, FoulSubtype.FlagrantShooting },              // 94 = Flagrant
        new [] { FoulSubtype.TechnicalCategory1, FoulSubtype.Technical1Shooting },          // 96 = Technical1
        new [] { FoulSubtype.TechnicalCategory2, FoulSubtype.Technical2Shooting },          // 97 = Technical2
        new [] { FoulSubtype.Disruptive, FoulSubtype.DisruptiveShooting },          // 98 = Disruptive
        new [] { FoulSubtype.ContactDeadBallTechnical },                            // 72 = ContactDeadBallTechnical
    };

    /// <remarks>
    /// This array needs to match the enum values in 
    /// <see cref="QuadeTra.LiveStats.Basketball.DataContracts.FoulSubtype"/>
    /// </remarks>
    internal static readonly FoulSubtype[] CompensationFoulTypesNotRequiringFoulOn =
    {
        FoulSubtype.Offensive,                  // 17 = Offensive
        FoulSubtype.Unsportsmanlike,            // 26 = Unsportsmanlike
        FoulSubtype.Disqualifying,              // 28 = Disqualifying
        FoulSubtype.Flagrant1,                  // 59 = Flagrant 1
        FoulSubtype.Flagrant2,                  // 60 = Flagrant 2
        FoulSubtype.AdministrativeTechnical,    // 67 = AdministrativeTechnical
        FoulSubtype.DoubleTechnical,            // 68 = DoubleTechnical
        FoulSubtype.Flagrant2Technical,         // 71 = Flagrant2Technical
    };

    /// <remarks>
    /// This array needs to match the enum values in 
    /// <see cref="QuadeTra.LiveStats.Basketball.DataContracts.FoulSubtype"/>
    /// </remarks>
    internal static readonly FoulSubtype[] CompensationFoulTypesRequiringFoulOn =
    {
        FoulSubtype.Personal,                   // 56 = Personal
        FoulSubtype.LooseBall,                  // 57 = Loose Ball
        FoulSubtype.Double,                     // 58 = Double
        FoulSubtype.Technical,                  // 24 = Technical
        FoulSubtype.Flagrant,                   // 94 = Flagrant
        FoulSubtype.TechnicalCategory1,                 // 96 = Technical1
        FoulSubtype.TechnicalCategory2,                 // 97 = Technical2
        FoulSubtype.Disruptive,                 // 98 = Disruptive
    };

    /// <remarks>
    /// This array needs to match the enum values in 
    /// <see cref="QuadeTra.LiveStats.Basketball.DataContracts.FoulSubtype"/>
    ///
    /// In these circumstances the foul will be a Compensation foul if there have been no Free Throws *and* 
    /// </remarks>
    internal static readonly FoulSubtype[] FoulsWhichAreCompensationIfNoFreeThrows =
    {
        FoulSubtype.Personal,                     // 56 = Personal
        FoulSubtype.LooseBall,                    // 57 = Loose Ball
        FoulSubtype.Double,                       // 58 = Double
        FoulSubtype.Flagrant1,                    // 59 = Flagrant 1
        FoulSubtype.Flagrant2,                    // 60 = Flagrant 2
        FoulSubtype.Flagrant,                     // 94 = Flagrant
        FoulSubtype.Disruptive,                   // 98 = Disruptive
    };

    /// <remarks>
    /// This array needs to match the enum values in 
    /// <see cref="QuadeTra.LiveStats.Basketball.DataContracts.FoulSubtype"/>
    /// </remarks>
    internal static readonly FoulSubtype[][] CoachTechnicalFouls =
    {
        new [] { FoulSubtype.CoachTechnical },                  // 31 = CoachTechnical
        new [] { FoulSubtype.ClassACoachTechnical },            // 62 = ClassACoachTechnical
        new [] { FoulSubtype.ClassBCoachTechnical },            // 65 = ClassBCoachTechnical
        new [] { FoulSubtype.DoubleCoachTechnical },            // 69 = DoubleCoachTechnical
        new [] { FoulSubtype.IndirectCoachTechnical },          // 73 = IndirectCoachTechnical
        new [] { FoulSubtype.DirectCoachTechnical },           // 74 = DirectCoachTechnical
        new [] { FoulSubtype.CoachTechnicalCategory1 },         // 33 = CoachTechnicalCategory1
    };

    /// <remarks>
    /// This array needs to match the enum values in 
    /// <see cref="QuadeTra.LiveStats.Basketball.DataContracts.FoulSubtype"/>
    /// </remarks>
    internal static readonly FoulSubtype[][] BenchTechnicalFouls =
    {
        new [] { FoulSubtype.BenchTechnical },                                  // 30 = BenchTechnical
        new [] { FoulSubtype.ClassABenchTechnical },                            // 63 = ClassABenchTechnical
        new [] { FoulSubtype.ClassBBenchTechnical },                            // 66 = ClassBBenchTechnical
        new [] { FoulSubtype.DoubleBenchTechnical },                            // 70 = DoubleBenchTechnical
        new [] { FoulSubtype.DelayHuddlesBenchTechnical },                      // 84 = DelayHuddlesBenchTechnical
        new [] { FoulSubtype.DelayCourtNotReadyBenchTechnical },                // 85 = DelayCourtNotReadyBenchTechnical
        new [] { FoulSubtype.DelayBoundaryPlaneBenchTechnical },                // 86 = DelayBoundaryPlaneBenchTechnical
        new [] { FoulSubtype.DelayInterferingWithBallBenchTechnical },          // 87 = DelayInterferingWithBallBenchTechnical
        new [] { FoulSubtype.FakingBeingFouledBenchTechnical },                 // 88 = FakingBeingFouledBenchTechnical
        new [] { FoulSubtype.Fighting },                                        // 89 = Fighting
        new [] { FoulSubtype.FightingActiveInvolvement },                       // 90 = FightingActiveInvolvement
        new [] { FoulSubtype.FightingLeavingBenchArea },                        // 91 = FightingLeavingBenchArea
        new [] { FoulSubtype.ExcessiveTimeoutTechnical },                       // 92 = ExcessiveTimeoutTechnical
        new [] { FoulSubtype.TooManyPlayersParticipatingTechnical },            // 93 = TooManyPlayersParticipatingTechnical
        new [] { FoulSubtype.BenchTechnicalCategory1 },                         // 32 = BenchTechnicalCategory1
    };

    /// <summary>
    /// This has the same content as CompensationBenchFouls but is a separate array, so the coach
    /// and bench lists can change apart.
    /// </summary>
    internal static readonly FoulSubtype[] CompensationCoachFouls =
    {
        FoulSubtype.AdministrativeTechnical,    // 67 = AdministrativeTechnical
        FoulSubtype.DoubleTechnical,            // 68 = DoubleTechnical
        FoulSubtype.Flagrant2Technical,         // 71 = Flagrant2Technical
    };
    
    /// <summary>
    /// This is a separate array from CompensationCoachFouls even though the current contents match.
    /// </summary>
    internal static readonly FoulSubtype[] CompensationBenchFouls =
    {
        FoulSubtype.AdministrativeTechnical,    // 67 = AdministrativeTechnical
        FoulSubtype.DoubleTechnical,            // 68 = DoubleTechnical
        FoulSubtype.Flagrant2Technical,         // 71 = Flagrant2Technical
    };

    /// <remarks>
    /// This array needs to match the enum values in 
    /// <see cref="QuadeTra.LiveStats.Basketball.DataContracts.FoulSubtype"/>
    /// </remarks>
    internal static readonly FoulSubtype[][] PregameFouls =
    {
        CoachTechnicalFouls[0],             // 31 = CoachTechnical
        CoachTechnicalFouls[1],             // 62 = ClassACoachTechnical
        CoachTechnicalFouls[2],             // 65 = ClassBCoachTechnical
        CoachTechnicalFouls[3],             // 69 = DoubleCoachTechnical
        CoachTechnicalFouls[4],             // 73 = IndirectCoachTechnical
        CoachTechnicalFouls[5],             // 74 = DirectCoachTechnical
        CoachTechnicalFouls[6],             // 33 = CoachTechnicalCategory1
        BenchTechnicalFouls[0],             // 30 = BenchTechnical
        BenchTechnicalFouls[1],             // 63 = ClassABenchTechnical
        BenchTechnicalFouls[2],             // 66 = ClassBBenchTechnical
        BenchTechnicalFouls[3],             // 70 = DoubleBenchTechnical
        BenchTechnicalFouls[4],             // 84 = DelayHuddlesBenchTechnical
        BenchTechnicalFouls[5],             // 85 = DelayCourtNotReadyBenchTechnical
        BenchTechnicalFouls[6],             // 86 = DelayBoundaryPlaneBenchTechnical
        BenchTechnicalFouls[7],             // 87 = DelayInterferingWithBallBenchTechnical
        BenchTechnicalFouls[8],             // 88 = FakingBeingFouledBenchTechnical
        BenchTechnicalFouls[9],             // 89 = Fighting
        BenchTechnicalFouls[10],            // 90 = FightingActiveInvolvement
        BenchTechnicalFouls[11],            // 91 = FightingLeavingBenchArea
        BenchTechnicalFouls[12],            // 92 = ExcessiveTimeoutTechnical
        BenchTechnicalFouls[13],            // 93 = TooManyPlayersParticipatingTechnical
        BenchTechnicalFouls[14],            // 32 = BenchTechnicalCategory1
        CompensationCoachFouls,
        CompensationBenchFouls
    };

    /// <remarks>
    /// This array needs to match the enum values in 
    /// <see cref="QuadeTra.LiveStats.Basketball.DataContracts.FoulSubtype"/>
    /// </remarks>
    internal static readonly FoulSubtype[][] PeriodPendingFouls =
    {
        new[] { FoulSubtype.ThrowIn },
        new[] { FoulSubtype.Intentional }
    };
}

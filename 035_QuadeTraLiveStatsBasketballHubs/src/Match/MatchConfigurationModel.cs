/*
 * Serializable match configuration. It holds feature switches for dead-ball rebounds, one-and-one
 * free throws and head coach challenges, plus the subtype lists offered for turnovers, fouls and
 * field goals and the signature types available before, after and on protest. Every member is
 * marked IsRequired, so a data contract deserializer rejects input that leaves any of them out.
 */
namespace QuadeTra.LiveStats.Basketball.Hubs.Match;

    using System.Runtime.Serialization;
    using ActionLogging.ActionViewModels.Foul;
    using ActionLogging.ActionViewModels.HeadCoachChallenge;
    using ActionLogging.ActionViewModels.Shots;
    using ActionLogging.ActionViewModels.Turnover;
    using DataContracts;

    [DataContract]
    public class MatchConfigurationModel
    {
        [DataMember(IsRequired = true, Name = "isDeadBallReboundRegistrationEnabled")]
        public bool IsDeadBallReboundRegistrationEnabled { get; set; }

        /// <summary>
        /// The serialized name is turnoverPlayersSubtypes while the property is
        /// TurnoverPlayerSubtypes. Readers of the data see only the Name value, so renaming the
        /// property leaves the wire format alone, but changing Name breaks it.
        /// </summary>
        [DataMember(IsRequired = true, Name = "turnoverPlayersSubtypes")]
        public TurnoverSubtype[] TurnoverPlayerSubtypes { get; set; }

        [DataMember(IsRequired = true, Name = "turnoverTeamSubtypes")]
        public TurnoverSubtype[] TurnoverTeamSubtypes { get; set; }

        /// <summary>
        /// The jagged arrays keep subtypes in separate inner groups, and serialization preserves
        /// that nesting as arrays of arrays. The single-level arrays in this class carry one flat
        /// list instead.
        /// </summary>
        [DataMember(IsRequired = true, Name = "personalFoulSubtypes")]
        public FoulSubtype[][] PersonalFoulSubtypes { get; set; }

        [DataMember(IsRequired = true, Name = "technicalFoulSubtypes")]
        public FoulSubtype[][] TechnicalFoulSubtypes { get; set; }

        [DataMember(IsRequired = true, Name = "coachTechnicalFoulSubtypes")]
        public FoulSubtype[][] CoachTechnicalFoulSubtypes { get; set; }

        [DataMember(IsRequired = true, Name = "benchTechnicalFoulSubtypes")]
        public FoulSubtype[][] BenchTechnicalFoulSubtypes { get; set; }

        [DataMember(IsRequired = true, Name = "teamFoulSubtypes")]
        public FoulSubtype[][] TeamFoulSubtypes { get; set; }

        [DataMember(IsRequired = true, Name = "isOneAndOneFreeThrowsEnabled")]
        public bool IsOneAndOneFreeThrowsEnabled { get; set; }

        [DataMember(IsRequired = true, Name = "insideThePaintFieldGoalSubtypes")]
        public FieldGoalSubtype[][] InsideThePaintFieldGoalSubtypes { get; set; }
        [DataMember(IsRequired = true, Name = "insideThePaintFieldGoalEditingSubtypes")]
        public FieldGoalSubtype[][] InsideThePaintFieldGoalEditingSubtypes { get; set; }

        [DataMember(IsRequired = true, Name = "outsideThePaintFieldGoalSubtypes")]
        public FieldGoalSubtype[][] OutsideThePaintFieldGoalSubtypes { get; set; }

        [DataMember(IsRequired = true, Name = "threePointsFieldGoalSubtypes")]
        public FieldGoalSubtype[][] ThreePointsFieldGoalSubtypes { get; set; }

        [DataMember(IsRequired = true, Name = "quickShotFieldGoalSubtypes")]
        public FieldGoalSubtype[] QuickShotFieldGoalSubtypes { get; set; }

        [DataMember(IsRequired = true, Name = "foulSubtypesRequiringFoulOn")]
        public FoulSubtype[] FoulSubtypesRequiringFoulOn { get; set; }

        /// <summary>
        /// The internal setter means only code in this assembly can assign the game type directly.
        /// </summary>
        [DataMember(IsRequired = true, Name = "gameType")]
        public GameTypeDto GameType { get; internal set; }

        [DataMember(IsRequired = true, Name = "foulSubtypesWithNoFoulOn")]
        public FoulSubtype[] FoulSubtypesWithNoFoulOn { get; set; }

        [DataMember(IsRequired = true, Name = "compensationFoulSubtypes")]
        public FoulSubtype[][] CompensationFoulSubtypes { get; set; }

        /// <summary>
        /// The coach and bench compensation subtypes are flat lists, unlike the nested compensation
        /// foul subtypes above.
        /// </summary>
        [DataMember(IsRequired = true, Name = "compensationCoachFoulSubtypes")]
        public FoulSubtype[] CompensationCoachFoulSubtypes { get; set; }

        [DataMember(IsRequired = true, Name = "compensationBenchFoulSubtypes")]
        public FoulSubtype[] CompensationBenchFoulSubtypes { get; set; }

        [DataMember(IsRequired = true, Name = "pregameFoulSubtypes")]
        public FoulSubtype[][] PregameFoulSubtypes { get; set; }

        [DataMember(IsRequired = true, Name = "periodPendingFoulSubtypes")]
        public FoulSubtype[][] PeriodPendingFoulSubtypes { get; set; }

        [DataMember(IsRequired = true, Name = "isHeadCoachChallengeEnabled")]
        public bool IsHeadCoachChallengeEnabled { get; set; }
        [DataMember(IsRequired = true, Name = "availablePostGameSignatures")]
        public SignatureTypeViewModel[] AvailablePostGameSignatures { get; set; }
        [DataMember(IsRequired = true, Name = "availableGameProtestSignatures")]
        public SignatureTypeViewModel[] AvailableGameProtestSignatures { get; set; }
        [DataMember(IsRequired = true, Name = "availablePreGameSignatures")]
        public SignatureTypeViewModel[] AvailablePreGameSignatures { get; set; }
        /// <summary>
        /// The required modifier makes any object initializer that omits this member fail to
        /// compile. This check comes on top of the serializer's IsRequired check.
        /// </summary>
        [DataMember(IsRequired = true, Name = "headCoachChallengeSubtypes")]
        public required HeadCoachChallengeSubType[] HeadCoachChallengeSubtypes { get; set; }
    }

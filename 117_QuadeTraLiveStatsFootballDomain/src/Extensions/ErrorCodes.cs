/*
 * Nested enums hold the football domain's error codes, grouped by area: setup, teams, officials,
 * rules, game flow and each kind of match action. Each non-empty enum gives only its first member
 * an explicit value, so each later member is one more than the member above it in declaration
 * order. A code is therefore a pair of enum type and number, and the same number recurs across
 * categories. The class itself has no fields or methods.
 */
namespace QuadeTra.LiveStats.Football.Domain.Extensions
{
    /// <summary>
    /// Error codes of the football domain, one enum a category; ErrorCodeExtensions turns a code into
    /// a DomainException. The number is the member's value, counted from 1 within its category.
    /// </summary>
    public static class ErrorCodes
    {
        /// <summary>
        /// Seven codes, 1 to 7; SetupNotCompleted is 6 because five members follow the explicit 1
        /// before it.
        /// </summary>
        public enum Setup
        {
            /// <summary>
            /// Only this member is pinned; without the initializer the category would start at 0,
            /// the value default(Setup) takes, so an unset code would name a member.
            /// </summary>
            InvalidGameStateChange = 1,
            PersonWithoutCountry,
            PersonWithoutName,
            PersonWithoutSurname,
            SetupAlreadyConfirmed,
            SetupNotCompleted,
            StaffMemberOrPlayerHasRegisteredActions
        }

        /// <summary>
        /// 24 codes. TeamMustContainAtLeastOneGoalKeeper (22) and
        /// TeamMustContainAtLeastOneGoalkeeper (23) differ only in letter case and are separate
        /// members, so only case-sensitive name matching tells them apart.
        /// </summary>
        public enum Teams
        {
            ActionDoesNotBelongToSpecifiedTeam = 1,
            ActionDoesNotBelongToTeam,
            InvalidNumberOfCaptains,
            InvalidNumberOfCaptainsInLineUp,
            LongTeamCodeNotSupported,
            /// <summary>
            /// PlayerDoesNotExist is 6; adding a member above it would move it and every later code
            /// up by one, changing the number each name maps to.
            /// </summary>
            PlayerDoesNotExist,
            PlayerIsNotActive,
            PlayerIsNotAnActivePlayer,
            PlayerShirtNumberMustBeInValidRange,
            PlayerShirtNumberMustBeNumeric,
            PlayerShirtNumberMustBeUniqueWithinTheTeam,
            PlayerShirtNumberNotNumeric,
            PlayingNumberIsMissing,
            PlayingNumbersMustBeSet,
            PlayingNumbersNotUnique,
            SoccerMissingPlayerCount,
            SoccerTooManyPlayers,
            TeamCodesMustHaveExactlyThreeCharacters,
            TeamColorsMustBeDifferent,
            TeamColorsMustHaveHexFormat,
            TeamMemberDoesNotExistOrIsNotActive,
            TeamMustContainAtLeastOneGoalKeeper,
            TeamMustContainAtLeastOneGoalkeeper,
            TeamMustNotContainDuplicateStaffMembers
        }

        /// <summary>
        /// Two codes, 1 and 2.
        /// </summary>
        public enum Officials
        {
            DuplicateOfficialTypeNotAllowed = 1,
            UnsupportedOfficialTypes
        }

        /// <summary>
        /// Four codes; InvalidNumberOfPlayersOnField is 4.
        /// </summary>
        public enum Rules
        {
            CannotChangeRules = 1,
            InvalidHalfLength,
            InvalidNumberOfHalves,
            InvalidNumberOfPlayersOnField
        }

        /// <summary>
        /// The largest category, 50 codes ending at UpdateClockFailed = 50; Completed is 15 and
        /// GameIsCompleted is 27, two separate members.
        /// </summary>
        public enum Game
        {
            Abandon_NotInterrupted = 1,
            Abandon_ReasonIsMandatory,
            Abandoned,
            ActionNotRegistered,
            AddedTimeLargerThanPhaseTime,
            CannotAddInjuryTime,
            CannotAddPotentialInjuryTimeWhenConfirmedInjuryTimeExists,
            CannotCancelGameDelayInCurrentState,
            CannotDelayGame,
            CannotDelayGameWithNegativeDelay,
            CannotDelayGameWithPositiveDelay,
            CannotDeletePeriodTransition,
            CannotFinishGameWhichIsNotInProgress,
            CantInterruptRunningShootout,
            Completed,
            CurrentPhaseIsNotPenaltyShootout,
            CurrentPhaseMustBeConfirmedBeforeFinishingGame,
            DeclarePlayersOnPitchNotYetAllowed,
            DuplicateInjuryTimeInPhase,
            EditPhaseEnd_EndTimeBeforeLastActionTime,
            EditPhaseEnd_NotLastPhase,
            EditPhaseKickOf_OtherThanFirstHalf,
            EditPhaseKickOf_PenaltyShootout,
            Finalize_GameNotFinished,
            FixtureInvalidState,
            ForPitchNotYetAllowed,
            GameIsCompleted,
            GameNotEnded,
            GameNotInProgress,
            GameSetupNotFinishedProcessNotAllowed,
            InjuryTimeAlreadyAddedForCurrentPhase,
            Interrupt_InvalidDelay,
            InvalidAbandonReason,
            InvalidPitchLocation,
            InvalidTeam,
            KickOff_InProgressAlready,
            NoAvailablePeriodsLeft,
            PenaltyShootoutPlayerMustBeSpecified,
            PeriodNotStarted,
            PhaseHasNotBeenConfirmed,
            PhaseHasNotBeenSetup,
            PhaseHasNotEnded,
            PhaseIsNotInProgress,
            Process_GameNotInProgress,
            SetupValidationRequired,
            SpecifiedGameActionIsNotOfRequestedType,
            TeamAttackDirectionUnknown,
            TeamMemberMustBeSpecified,
            TeamMustBeSpecified,
            UpdateClockFailed
        }

        /// <summary>
        /// Four codes; DescriptionTooLong is 2.
        /// </summary>
        public enum GameAction
        {
            DescriptionIsNotSupported = 1,
            DescriptionTooLong,
            GameActionCanNotBeOnHold,
            GameActionCanNotBeResumedFromOnHold
        }

        /// <summary>
        /// No members, so this category names no code; default(Roles), 0, matches nothing.
        /// </summary>
        public enum Roles
        {
        }

        /// <summary>
        /// A single code, 1.
        /// </summary>
        public enum Formations
        {
            MissingFormationPlayerInStarters = 1
        }

        /// <summary>
        /// 14 codes. Declaration order, not name order, sets the values: names run alphabetically
        /// up to ScorerMustBeSpecified (7), then a second alphabetical run starts at the eighth
        /// member, which is 8.
        /// </summary>
        public enum Goals
        {
            /// <summary>
            /// Same name and value as Penalty.AlreadyKickedOff; only the enum type tells the two
            /// apart.
            /// </summary>
            AlreadyKickedOff = 1,
            Fixture_EditGoal_Cannot_unset_goal_net_section_after_it_was_previously_set_,
            Fixture_EditGoal_Cannot_unset_goal_scoring_body_part_after_it_was_previously_set,
            Fixture_EditGoal_Scorer_and_scorer_team_must_be_specified,
            GoalValidations_AssistsAreNotSame_One_player_cannot_participate_in_two_assists_for_same_goal,
            InvalidSecondAssist,
            ScorerMustBeSpecified,
            AddAssistCommandValidation_ValidateAssistPlayer_Own_goal_cannot_have_any_assists_,
            AltavanSecondAssistValidation_Validate_Assist_player_must_belong_to_the_same_team_that_scored_the_goal,
            AltavanSecondAssistValidation_Validate_Cannot_have_second_assist_without_first_one,
            Fixture_AddAssist_Player_must_be_specified_when_adding_an_assist_to_goal_,
            Fixture_AddAssist_Team_for_assist_player_must_be_specified,
            Fixture_EditGoal_Player_assisted_on_goal_should_be_different_player_from_goal_scorer_,
            FootballGoalCommandValidation_Validate_Own_goal_must_contain_a_scoring_player_
        }

        /// <summary>
        /// Two codes, 1 and 2.
        /// </summary>
        public enum Confirmation
        {
            GameActionCannotBeConfirmed = 1,
            GameActionIsAlreadyConfirmed
        }

        /// <summary>
        /// Four codes; InvalidCardType is 4.
        /// </summary>
        public enum Cards
        {
            CannotAllocateCardToTeamMember = 1,
            CardCanOnlyBeAwardedByPredefinedActions,
            InvalidBookingReason,
            InvalidCardType
        }

        /// <summary>
        /// Ten codes; the last member, Fixture_GoalKeeperChangeWithSamePlayer, is 10.
        /// </summary>
        public enum Substitutions
        {
            MissingPlayerInSubstitution = 1,
            PlayerAlreadyAddedToSubstitution,
            PlayerCannotBeChangedInConfirmedSubstitution,
            PlayerCannotBeRemovedInConfirmedSubstitution,
            PlayerIsAlreadyOnBench,
            PlayerIsAlreadyOnPitch,
            SamePlayerBelongsToDifferentSubstitutions,
            UpdateStartingLineUpForOtherSportNotAllowed,
            UpdateStartingLineupTeamIdsContainsDuplicates,
            Fixture_GoalKeeperChangeWithSamePlayer
        }

        /// <summary>
        /// Eight codes; OutcomeZoneIsNotAssociatedWithTheShotOutcome is 7 and
        /// ShotCannotHappenDuringCurrentAction is 8.
        /// </summary>
        public enum Shots
        {
            AltavanAssigningTeamSaveWithoutSaveFlag = 1,
            CannotAllocateSavedOnBlockedShots,
            CannotAllocateSavedToOffTartgetShot,
            CannotSetZoneForBlockedShot,
            CannotSetZoneWhenTheOutcomeIsNull,
            FootballIsTeamSaveIsNotSupported,
            OutcomeZoneIsNotAssociatedWithTheShotOutcome,
            ShotCannotHappenDuringCurrentAction
        }

        /// <summary>
        /// Five codes; PlayerIsInjured is 5.
        /// </summary>
        public enum Injury
        {
            InjuredPlayerAlreadyRecovered = 1,
            InjuredPlayerHasNotLeftThePitch,
            InjuredPlayerNotFound,
            InjuredPlayerNotSpecified,
            PlayerIsInjured
        }

        /// <summary>
        /// Two codes; InvalidCornerPosition is 2.
        /// </summary>
        public enum Corner
        {
            CornerLocationInvalid = 1,
            InvalidCornerPosition
        }

        /// <summary>
        /// A single code, 1.
        /// </summary>
        public enum ThrowIn
        {
            ThrowInMustBeLocatedOnThePitchSide = 1
        }

        /// <summary>
        /// 16 codes; OnTargetPenaltyMustBeSaved (7) and OnTargetPenaltyShotMustBeSaved (8) are
        /// distinct values, and PenaltyInvalidOutcomeZone is the last, 16.
        /// </summary>
        public enum Penalty
        {
            AlreadyKickedOff = 1,
            CannotAssignFoulAgainstPlayerAccordingToReasonValue,
            CannotAssignPenaltyOutcomeLocationForOffTarget,
            CannotAssignPenaltyOutcomeLocationForOnTargetOrMade,
            CannotConfirmGoalOfMissedPenalty,
            CannotKickOffAfterPenaltyMissed,
            OnTargetPenaltyMustBeSaved,
            OnTargetPenaltyShotMustBeSaved,
            OutcomeZoneMustBeSpecified,
            PenaltyCannotHaveFoulCommitedPlayer,
            PenaltyCannotHaveFouledAgainstPlayer,
            PenaltyCannotHaveReason,
            PenaltyGoalAlreadyConfirmed,
            PenaltyGoalCannotBeSaved,
            PenaltyGoalSaved,
            PenaltyInvalidOutcomeZone
        }

        /// <summary>
        /// Twelve codes; VarMustBeInSamePeriodAsActionUnderReview is the last, 12.
        /// </summary>
        public enum VideoAssistantReferee
        {
            ActionCanNotBeChangedDuringVarDecisionPending = 1,
            ActionCanNotBeChangedExceptVarEdit,
            ActionNotExist,
            ActionOverturnedByVar,
            CanNotBeCreatedWithoutReason,
            CanNotCreatedWithOutcomeUnspecified,
            CanNotHaveBothActionAndVarRelationship,
            VARActionOutcomeNotRegistered,
            VarIsAlreadyAssignedToAction,
            VarIsInProgress,
            VarIsNotAssigned,
            VarMustBeInSamePeriodAsActionUnderReview
        }

        /// <summary>
        /// Six codes; InvalidComplexity is 6.
        /// </summary>
        public enum Time
        {
            ActionCannotBeInsertedInPeriodBreaks = 1,
            ActionCannotBeMovedOutOfPhase,
            ActionCannotEndBeforeItStarted,
            InconsistentActionTime,
            InsertedActionTimeIsInconsistentWithSurroundingTimes,
            InvalidComplexity
        }

        /// <summary>
        /// Nine codes; the three card-link members come first as 1 to 3, so
        /// FreeKickMustContainReason is 4.
        /// </summary>
        public enum FreeKick
        {
            CannotAddCommitedPlayerLinkedWithCard = 1,
            CannotAddFreeKickReasonLinkedWithCard,
            CannotAddSuffersPlayerLinkedWithCard,
            FreeKickMustContainReason,
            FreeKickWithFoulMustContainPlayerWhoCommited,
            FreeKickWithFoulMustContainPlayerWhoSuffered,
            FreeKickWithOffenceMustContainPlayerWhoCommited,
            FreeKickWithOffsideMustNotContainAnyPlayer,
            HandCancelMustContainPlayerWhoPlayedHand
        }

        /// <summary>
        /// Nine codes, from CannotBeConfirmed = 1 to PlayersShouldBeUnique = 9.
        /// </summary>
        public enum PenaltyShootouts
        {
            CannotBeConfirmed = 1,
            ConfirmRequiredBeforeShootoutStart,
            GoalkeeperOutsideOfTakers,
            HasActionsAfter,
            PenaltyShootoutPlayersChangeNotSupported,
            PlayersAlreadyConfirmed,
            PlayersCountExceedingLimit,
            PlayersCountInsufficient,
            PlayersShouldBeUnique
        }

        /// <summary>
        /// Five codes, CanLinkOnlyWithCards 1 to NoDesiredActionTimeExceptKickOff 5. Its numbers
        /// overlap other categories: 2 here is EffectActionAlreadyHasLink but also
        /// Setup.PersonWithoutCountry, so a stored number needs its category alongside.
        /// </summary>
        public enum CausableAction
        {
            CanLinkOnlyWithCards = 1,
            EffectActionAlreadyHasLink,
            EffectActionIsAlreadyLinked,
            KickOffCanLinkOnlyWithGoal,
            NoDesiredActionTimeExceptKickOff
        }
    }
}

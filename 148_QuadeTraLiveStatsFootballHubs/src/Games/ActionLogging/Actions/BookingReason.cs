/*
 * Lists the reasons a booking can carry. The enum has no data-contract attributes and no explicit
 * values, so members are numbered in declaration order: SeriousFoulPlay is 0 and
 * EnteringVideoOperationRoom is 22. Inserting or reordering members changes those numbers.
 */
namespace QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Actions
{
    public enum BookingReason
    {
        SeriousFoulPlay,
        ViolentConduct,
        Dissent,
        DeniedGoalscoringChance,
        Unsporting,
        PersistentInfringement,
        TimeWasting,
        Straight,
        Fighting,
        RefereeAssault,
        Spitting,
        AbusiveLanguage,
        FailToRespectDistance,
        ReenterField,
        LeaveField,
        DeniedGoalscoringChanceInPenaltyArea,
        TeamOfficialCaution,
        EnterRefereeRestrictedArea,
        ExcessiveVARSignal,
        DeniedGoalscoringChanceHandball,
        DeniedGoalscoringChanceOutsidePenaltyArea,
        TeamOfficialSendOff,
        EnteringVideoOperationRoom
    }
}

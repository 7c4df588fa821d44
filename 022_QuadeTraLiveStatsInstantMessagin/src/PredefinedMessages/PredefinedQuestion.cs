/*
 * Fixed question choices carried by QuestionMessage, numbered upward from 1 by implicit
 * increments, so the last member is 16 and the range stays clear of the answers' 9001 to 9016.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.InstantMessaging.DataContracts.PredefinedMessages;

[DataContract]
public enum PredefinedQuestion
{
    [EnumMember]
    IsCurrentScoreCorrect = 1,
    [EnumMember]
    WhatsTheReasonForLastScoreChange,
    [EnumMember]
    PleaseConfirmScore,
    [EnumMember]
    WhatIsTheScore,
    [EnumMember]
    WasThereATechnicalFoulBetweenPeriods,
    [EnumMember]
    IsClockSyncedWithScoreboard,
    [EnumMember]
    IsScoreStatusActiveOnPurpose,
    [EnumMember]
    IsItPossibleToGetWiredConnection,
    [EnumMember]
    IsItPossibleToLeavePcOnHalftime,
    [EnumMember]
    IsQuarterStartedOnTime,
    [EnumMember]
    WillFixtureGoToOvertime,
    [EnumMember]
    HasFixtureFinished,
    [EnumMember]
    CanYouEndQuarter,
    [EnumMember]
    CanYouFinalizeFixture,
    [EnumMember]
    WhatIsTheReasonForDelay,
    /// <summary>
    /// Renaming this member would change its serialized text, because an EnumMember with no Value
    /// uses the member name.
    /// </summary>
    [EnumMember]
    PleasConfirmQuarter
}

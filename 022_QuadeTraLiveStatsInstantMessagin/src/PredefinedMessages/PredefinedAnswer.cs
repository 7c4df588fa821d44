/*
 * Fixed answer choices carried by AnswerMessage; numbering starts at 9001 and counts up by one, so
 * No is 9002 and FixtureWillGoToOvertime is 9016.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.InstantMessaging.DataContracts.PredefinedMessages;

[DataContract]
public enum PredefinedAnswer
{
    [EnumMember]
    Yes = 9001,
    [EnumMember]
    No,
    [EnumMember]
    MyMistake,
    [EnumMember]
    RefereeReview,
    [EnumMember]
    CannotSwitch,
    [EnumMember]
    WillSwitch,
    [EnumMember]
    AlreadySwitched,
    [EnumMember]
    InternetIssues,
    [EnumMember]
    TooSlow,
    [EnumMember]
    EverythingOk,
    [EnumMember]
    Other,
    /// <summary>
    /// Adding members at the end keeps existing values, but inserting one above this point would
    /// renumber every answer after it.
    /// </summary>
    [EnumMember]
    StartedEarly,
    [EnumMember]
    StartedLate,
    [EnumMember]
    NeedMoreTime,
    [EnumMember]
    QuarterNotOverYet,
    [EnumMember]
    FixtureWillGoToOvertime
}

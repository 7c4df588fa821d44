using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.InVenueFeed.DataContracts
{
   /// <summary>
   /// PeriodStatus.
   /// </summary>
   [DataContract]
   public enum PeriodStatus
   {
      /// <summary>
      /// Unspecified
      /// </summary>
      [EnumMember(Value = "")] Unspecified = 0,
      /// <summary>
      /// Pending
      /// </summary>
      [EnumMember(Value = "PENDING")] Pending = 1,
      /// <summary>
      /// Started
      /// </summary>
      [EnumMember(Value = "STARTED")] Started = 2,
      /// <summary>
      /// Ended
      /// </summary>
      [EnumMember(Value = "ENDED")] Ended = 3,
      /// <summary>
      /// Confirmed
      /// </summary>
      [EnumMember(Value = "CONFIRMED")] Confirmed = 4

   }

   /// <summary>
   /// PeriodType.
   /// </summary>
   [DataContract]
   public enum PeriodType
   {
      /// <summary>
      /// Unspecified
      /// </summary>
      [EnumMember(Value = "")] Unspecified = 0,

      /// <summary>
      /// Regular
      /// </summary>
      [EnumMember(Value = "REGULAR")] Regular = 1,

      /// <summary>
      /// Overtime
      /// </summary>
      [EnumMember(Value = "OVERTIME")] Overtime = 2
   }

   /// <summary>
   /// PlayerEnrollmentYear.
   /// </summary>
   [DataContract]
   public enum PlayerEnrollmentYear
   {
      /// <summary>
      /// Freshman
      /// </summary>
      [EnumMember(Value = "FRESHMAN")] Freshman = 0,
      /// <summary>
      /// Sophomore
      /// </summary>
      [EnumMember(Value = "SOPHOMORE")] Sophomore = 1,
      /// <summary>
      /// Junior
      /// </summary>
      [EnumMember(Value = "JUNIOR")] Junior = 2,
      /// <summary>
      /// Senior
      /// </summary>
      [EnumMember(Value = "SENIOR")] Senior = 3,
   }

   /// <summary>
   /// Enumeration of available ScheduleMessage match status values.
   /// </summary>
   [DataContract]
   public enum ScheduleMessageMatchStatus
   {
      /// <summary>
      /// The status is empty.
      /// </summary>
      [EnumMember(Value = "")] Unspecified = 0,
      /// <summary>
      /// Scheduled
      /// </summary>
      [EnumMember(Value = "SCHEDULED")] Scheduled = 1,
      /// <summary>
      /// In Progress
      /// </summary>
      [EnumMember(Value = "IN_PROGRESS")] InProgress = 2,
      /// <summary>
      /// Finished
      /// </summary>
      [EnumMember(Value = "FINISHED")] Finished = 3,
      /// <summary>
      /// Complete
      /// </summary>
      [EnumMember(Value = "COMPLETE")] Complete = 4,
      /// <summary>
      /// Postponed
      /// </summary>
      [EnumMember(Value = "POSTPONED")] Postponed = 5,
      /// <summary>
      /// Cancelled
      /// </summary>
      [EnumMember(Value = "CANCELLED")] Cancelled = 6,
      /// <summary>
      /// Bye
      /// </summary>
      [EnumMember(Value = "BYE")] Bye = 7,
      /// <summary>
      /// Draft
      /// </summary>
      [EnumMember(Value = "DRAFT")] Draft = 8,
      /// <summary>
      /// Abandoned
      /// </summary>
      [EnumMember(Value = "ABANDONED")] Abandoned = 9,
   }

   /// <summary>
   /// StatisticianType
   /// </summary>
   [DataContract]
   public enum StatisticianType
   {
      /// <summary>
      /// Unspecified
      /// </summary>
      [EnumMember(Value = "")] Unspecified = 0,
      /// <summary>
      /// Operator
      /// </summary>
      [EnumMember(Value = "OPERATOR")] Operator = 1,
      /// <summary>
      /// Caller
      /// </summary>
      [EnumMember(Value = "CALLER")] Caller = 2
   }

   /// <summary>
   /// Defines the style for timeouts.
   /// </summary>
   [DataContract]
   public enum TimeoutsStyle
   {
      /// <summary>
      /// Unspecified
      /// </summary>
      [EnumMember(Value = "")] Unspecified = 0,

      /// <summary>
      /// Half
      /// </summary>
      [EnumMember(Value = "HALF")] Half = 1,

      /// <summary>
      /// Period
      /// </summary>
      [EnumMember(Value = "PERIOD")] Period = 2,

      /// <summary>
      /// Unlimited
      /// </summary>
      [EnumMember(Value = "UNLIMITED")] Unlimited = 3
   }
}

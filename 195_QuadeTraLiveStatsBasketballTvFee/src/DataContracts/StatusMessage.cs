/*
 * Represents the live state of a game: match status, current period and its type, the clock as a
 * string, clock-running and possession values, and per-team TeamScore entries. A new message
 * always has a period object, an empty clock string and two score slots numbered 1 and 2. Clone
 * gives the copy its own period and score objects.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.TvFeed;

namespace QuadeTra.LiveStats.Basketball.TvFeed.DataContracts
{
	[DataContract]
	[KnownType(typeof(StatusMessagePeriod))]
	[KnownType(typeof(TeamScore))]
	[KnownType(typeof(PeriodStatus))]
	[KnownType(typeof(MatchStatus))]
	[MessageType("status")]
	public class StatusMessage : MessageBase
	{
		[DataMember(Name = "status")]
		public MatchStatus Status { get; set; }

		[DataMember(Name = "period")]
		public StatusMessagePeriod Period { get; set; }
		
		[DataMember(Name = "periodStatus")]
		public PeriodStatus PeriodStatus { get; set; }
		
		[DataMember(Name = "clock")]
		public string Clock { get; set; }
		
		[DataMember(Name = "clockRunning")]
		public int ClockRunning { get; set; }
		
		[DataMember(Name = "possession")]
		public int Possession { get; set; }
		
		[DataMember(Name = "possessionArrow")]
		public int PossessionArrow { get; set; }
		
		[DataMember(Name = "scores")]
		public TeamScore[] Scores { get; set; }
		
		public StatusMessage()
		{
			this.Clock = string.Empty;
			this.Period = new StatusMessagePeriod();
			// The array is created with two slots and filled immediately. Scores[0] is team 1 and
			// Scores[1] is team 2 until the array is replaced.
			this.Scores = new TeamScore[2];
			this.Scores[0] = new TeamScore {TeamNumber = 1 };
			this.Scores[1] = new TeamScore {TeamNumber = 2};
		}

		public new StatusMessage Clone()
		{
			var message = (StatusMessage)base.MemberwiseClone();
			message.Period = this.Period?.Clone();
			// Scores must be non-null, because its Length is read without a check. The copy keeps
			// the same length, and a null slot stays null through ?.. With the default two slots,
			// the clone gets two new TeamScore objects carrying the same numbers.
			message.Scores = new TeamScore[Scores.Length];
			for (int i = 0; i < Scores.Length; i++)
				message.Scores[i] = Scores[i]?.Clone();
			return message;
		}
	}

	[DataContract]
	[KnownType(typeof(PeriodType))]
	public class StatusMessagePeriod
	{
		[DataMember(Name ="current")]
		public int Current { get; set; }
		
		[DataMember(Name ="periodType")]
		public PeriodType PeriodType { get; set; }

		public StatusMessagePeriod Clone()
		{
			return (StatusMessagePeriod)this.MemberwiseClone();
		}
	}
}

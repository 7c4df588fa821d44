/*
 * Holds a game's rule settings as a message derived from MessageBase: foul counts and limits, plus
 * two nested objects for periods and timeouts. SetupMessage creates one SetupMessagePeriods and
 * one SetupMessageTimeouts in its constructor. Its Clone gives the copy its own instance of each
 * through their Clone methods. The nested classes copy themselves with MemberwiseClone.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.TvFeed;

namespace QuadeTra.LiveStats.Basketball.TvFeed.DataContracts
{
	[DataContract]
	[KnownType(typeof(SetupMessagePeriods))]
	[KnownType(typeof(SetupMessageTimeouts))]
	[MessageType("setup")]
	public class SetupMessage :MessageBase
	{
		[DataMember(Name = "foulsPersonal")]
		public int FoulsPersonal { get; set; }
		
		[DataMember(Name = "foulsTechnical")]
		public int FoulsTechnical { get; set; }
		
		[DataMember(Name = "foulsBeforeBonus")]
		public int FoulsBeforeBonus { get; set; }
		
		[DataMember(Name = "maxFoulsPersonal")]
		public int MaxFoulsPersonal { get; set; }
		
		[DataMember(Name = "maxFoulsTechnical")]
		public int MaxFoulsTechnical { get; set; }
		
		[DataMember(Name = "periods")]
		public SetupMessagePeriods Periods { get; set; }
		
		[DataMember(Name = "timeouts")]
		public SetupMessageTimeouts Timeouts { get; set; }

		/// <summary>
		/// The explicit zeros equal the int defaults. What matters is that Periods and Timeouts are
		/// never null on a newly constructed message.
		/// </summary>
		public SetupMessage()
		{
			this.FoulsPersonal = 0;
			this.FoulsTechnical = 0;
			this.FoulsBeforeBonus = 0;
			this.MaxFoulsPersonal = 0;
			this.MaxFoulsTechnical = 0;
			this.Periods = new SetupMessagePeriods();
			this.Timeouts = new SetupMessageTimeouts();
		}

		public SetupMessage Clone()
		{
			var result = (SetupMessage) this.MemberwiseClone();
			// Copying the nested objects means edits to the clone's periods or timeouts do not
			// reach the original. If either is null on the source, it stays null on the clone
			// instead of throwing.
			result.Periods = this.Periods?.Clone();
			result.Timeouts = this.Timeouts?.Clone();
			return result;
		}
	}

	[DataContract]
	public class SetupMessagePeriods
	{
		[DataMember(Name = "number")]
		public int Number { get; set; }
		
		[DataMember(Name = "length")]
		public int Length { get; set; }
		
		[DataMember(Name = "extraTime")]
		public int ExtraTime { get; set; }
		
		[DataMember(Name = "extraTimeLength")]
		public int ExtraTimeLength { get; set; }
		
		[DataMember(Name = "breakPeriod")]
		public int BreakPeriod { get; set; }
		
		[DataMember(Name = "breakHalfTime")]
		public int BreakHalfTime { get; set; }

		/// <summary>
		/// Every member is an int, so this shallow copy is fully independent of the source.
		/// </summary>
		public SetupMessagePeriods Clone()
		{
			return (SetupMessagePeriods)this.MemberwiseClone();
		}
	}

	[DataContract]
	[KnownType(typeof(TimeoutsStyle))]
	public class SetupMessageTimeouts
	{
		[DataMember(Name = "timeoutsStyle")]
		public TimeoutsStyle TimeoutsStyle { get; set; }
		
		[DataMember(Name = "timeoutsPeriod1")]
		public int TimeoutsPeriod1 { get; set; }
		
		[DataMember(Name = "timeoutsPeriod2")]
		public int TimeoutsPeriod2 { get; set; }
		
		[DataMember(Name = "timeoutsPeriod3")]
		public int TimeoutsPeriod3 { get; set; }
		
		[DataMember(Name = "timeoutsPeriod4")]
		public int TimeoutsPeriod4 { get; set; }
		
		[DataMember(Name = "timeoutsHalf1")]
		public int TimeoutsHalf1 { get; set; }
		
		[DataMember(Name = "timeoutsHalf2")]
		public int TimeoutsHalf2 { get; set; }
		
		[DataMember(Name = "timeoutsExtraTime")]
		public int TimeoutsExtraTime { get; set; }

		/// <summary>
		/// Only the style gets an explicit start value. All per-period, per-half and extra-time
		/// counts start at 0.
		/// </summary>
		public SetupMessageTimeouts()
		{
			this.TimeoutsStyle = TimeoutsStyle.Unspecified;
		}

		public SetupMessageTimeouts Clone()
		{
			return (SetupMessageTimeouts)this.MemberwiseClone();
		}
	}
}

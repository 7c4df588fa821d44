/*
 * Carries the post-game summary: actual start and end times as strings, planned and actual
 * duration, temperature and attendance. Clone is a plain shallow copy, which is complete because
 * every member is an int or an immutable string.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.TvFeed;

namespace QuadeTra.LiveStats.Basketball.TvFeed.DataContracts
{
	[DataContract]
	[MessageType("summary")]
	public class SummaryMessage : MessageBase
	{
		[DataMember(Name = "timeActual")]
		public string TimeActual { get; set; }
		[DataMember(Name = "timeEndActual")]
		public string TimeEndActual { get; set; }
		[DataMember(Name = "duration")]
		public int Duration { get; set; }
		[DataMember(Name = "durationActual")]
		public int DurationActual { get; set; }
		[DataMember(Name = "temperature")]
		public int Temperature { get; set; }
		[DataMember(Name = "attendance")]
		public int Attendance { get; set; }

		/// <summary>
		/// Only the two string members need defaults. The four ints start at 0.
		/// </summary>
		public SummaryMessage()
		{
			this.TimeEndActual = string.Empty;
			this.TimeActual = string.Empty;
		}

		public new SummaryMessage Clone()
		{
			return (SummaryMessage)base.MemberwiseClone();
		}
	}
}

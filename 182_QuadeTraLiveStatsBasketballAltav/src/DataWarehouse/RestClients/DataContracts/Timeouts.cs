/*
 * Timeout rules from the REST data: a nullable style, counts per period, half and extra time, and
 * a comma-separated list of allowed timeout kinds. GetAllowedTimeoutTypes turns that list into
 * ActionSubtype values.
 */
using System.Collections.Generic;
using QuadeTra.LiveStats.Basketball.Altavel.DataWareHouse.LiveStream.DataContracts;
using System;
using System.Linq;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataWareHouse.RestClients.DataContracts
{
	[DataContract]
	public class Timeouts
	{
		[DataMember(Name = "timeoutsStyle")]
		public TimeoutsStyle? TimeoutsStyle { get; set; }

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

		[DataMember(Name = "timeoutsAllowed")]
		public string TimeoutsAllowed { get; set; }

		/// <summary>
		/// This is a lazy iterator, so TimeoutsAllowed is read when enumeration starts, not when
		/// the method is called.
		/// </summary>
		public IEnumerable<ActionSubtype> GetAllowedTimeoutTypes()
		{
			// Null, empty or whitespace-only text yields nothing.
			if (string.IsNullOrWhiteSpace(TimeoutsAllowed))
			{
				yield break;
			}

			// Empty entries are dropped, so "a,,b" gives two candidates.
			var timeoutsAllowed = TimeoutsAllowed.Split(new [] { ',' }, StringSplitOptions.RemoveEmptyEntries).ToList();
			foreach (var timeoutAllowed in timeoutsAllowed)
			{
				// Matching ignores case, and entries that do not parse are skipped without error.
				if (Enum.TryParse(timeoutAllowed, true, out ActionSubtype actionSubtype))
				{
					yield return actionSubtype;
				}
			}
		}
	}
}

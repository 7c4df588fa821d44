/*
 * Marks the end of the game. It holds no actions, is always complete and reports master id 0. Its
 * game time is the end time of the last period, which must not be null.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.ActionLogging.ContainerViewModels
{
	[DataContract]
	public class GameEndContainerViewModel : ActionContainerViewModel
	{
		public override ContainerType Type
		{
			get { return ContainerType.GameEnd; }
		}

		public override InGameTimeViewModel GameTime { get; }

		public override int MasterActionId()
		{
			return 0;
		}

		public override bool IsComplete
		{
			get { return true; }
		}

		[DataMember(IsRequired = false, Name = "endTimeUtc")]
		public DateTime EndTimeUtc { get; }

		public GameEndContainerViewModel(PeriodViewModel lastPeriod, DateTime endTimeUcTime)
		{
			Guard.ArgumentNotNull(lastPeriod, nameof(lastPeriod));
			GameTime = lastPeriod.GetEndTime();
			EndTimeUtc = endTimeUcTime;
		}
	}
}

/*
 * Holds a timeout called by a team, with its subtype and blood-rule and call-review flags, and can
 * wrap itself in a TimeOutContainerViewModel.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.Extensions;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.ActionLogging.ContainerViewModels;

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.ActionLogging.ActionViewModels.TimeOut
{
	[DataContract]
	public class TimeOutViewModel : ActionViewModel, IContainerMasterAction
	{
		[DataMember(IsRequired = true, Name = "subtype")]
		public TimeOutSubtype Subtype { get; set; }

		[DataMember(IsRequired = true, Name = "isBloodRule")]
		public bool IsBloodRule { get; set; }

		[DataMember(IsRequired = true, Name = "isCallReview")]
		public bool IsCallReview { get; set; }

		public TimeOutViewModel(int timeoutId, InGameTimeViewModel inGameTimeViewModel, ActionSubtypeDto timeoutType, TeamIdDto teamId) : base(timeoutId, inGameTimeViewModel)
		{
			TeamId = teamId;
			// The subtype is translated from the general action subtype by the ConvertTo
			// extension; both flags stay false unless set afterwards.
			Subtype = timeoutType.ConvertTo<TimeOutSubtype>();
		}

		public GameActionContainerViewModel WrapInContainer()
		{
			return new TimeOutContainerViewModel { TimeOut = this };
		}
	}
}

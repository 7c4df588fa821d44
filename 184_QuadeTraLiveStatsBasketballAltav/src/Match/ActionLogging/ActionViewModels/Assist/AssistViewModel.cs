/*
 * Builds an assist tied to a shot, taking the shot's time, location and team and keeping its id in
 * ShotId; a null shot is rejected through Guard.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.ActionLogging.ActionViewModels.Assist
{
	[DataContract]
	public class AssistViewModel : ActionViewModel
	{
		internal int ShotId { get; }

		public AssistViewModel() { }

		public AssistViewModel(int id, ActionViewModel shot, PlayerViewModel player) : base(id)
		{
			Guard.ArgumentNotNull(shot, "shot");
			
			CopyCommonAttributes(shot, false);
			Player = player;
			ShotId = shot.Id;
		}
	}
}

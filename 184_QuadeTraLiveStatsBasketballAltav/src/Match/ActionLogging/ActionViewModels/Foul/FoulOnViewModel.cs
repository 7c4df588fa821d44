/*
 * Builds the fouled player's action from a foul: time and location come from the foul, and the
 * team is set to the foul's opponent.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.ActionLogging.ActionViewModels.Foul
{
	[DataContract]
	public class FoulOnViewModel : ActionViewModel
	{
		public FoulOnViewModel() { }

		public FoulOnViewModel(int foulOnId, FoulViewModel foul, PlayerViewModel player) : base(foulOnId, foul.InGameTime.Copy())
		{
			Guard.ArgumentNotNull(foul, "foul");
			
			CopyCommonAttributes(foul, true);
			Player = player;
		}
	}
}

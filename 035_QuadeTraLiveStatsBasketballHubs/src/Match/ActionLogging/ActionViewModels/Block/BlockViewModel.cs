/*
 * View model for a block, taking its shared attributes from the blocked field goal and naming the
 * blocking player.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.Block
{
    [DataContract]
	public class BlockViewModel : ActionViewModel
	{
		public BlockViewModel(int id, ActionViewModel fieldGoal, PlayerViewModel player) : base(id)
		{
			CopyCommonAttributes(fieldGoal, true);
			Player = player;
		}

		public BlockViewModel() { }
	}
}

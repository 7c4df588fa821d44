/*
 * Builds a block from a field goal, taking its time and location but giving the blocker the
 * opposing team.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.ActionLogging.ActionViewModels.Block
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

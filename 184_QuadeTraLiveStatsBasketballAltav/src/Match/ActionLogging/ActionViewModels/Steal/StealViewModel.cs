/*
 * Builds a steal from the turnover it caused, giving it the turnover's time and location and the
 * opposing team; a null turnover is rejected.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.ActionLogging.ActionViewModels.Steal
{
	[DataContract]
	public class StealViewModel : ActionViewModel
	{
		public StealViewModel()
		{
		}

		public StealViewModel(int stealId, ActionViewModel turnover, PlayerViewModel player) : base(stealId)
		{
			Guard.ArgumentNotNull(turnover, "turnover");
			
			CopyCommonAttributes(turnover, true);
			Player = player;
		}
	}
}

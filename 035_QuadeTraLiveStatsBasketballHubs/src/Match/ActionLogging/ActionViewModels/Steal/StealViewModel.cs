/*
 * Records a steal tied to a turnover, taking its time and location from the turnover and assigning
 * the opposing team.
 */
using QuadeTra.LiveStats.Core;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.Steal;

[DataContract]
public class StealViewModel : ActionViewModel
{
    public StealViewModel()
    {
    }

    public StealViewModel(int stealId, ActionViewModel turnover, PlayerViewModel player) : base(stealId)
    {
        Guard.ArgumentNotNull(turnover, nameof(turnover));

        CopyCommonAttributes(turnover, isTeamOpposite: true);
        Player = player;
    }
}

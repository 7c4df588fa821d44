/*
 * Base for statistics that each come from one game action. Each is identified by that action's id
 * and tied to a team and a game time. Subclasses set PlayerId themselves and override Apply to
 * change box score entries; the base Apply does nothing.
 */
namespace QuadeTra.LiveStats.Basketball.BoxScore.Statistics;

using System.Collections.Generic;

using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.BoxScore.Model;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Core;

public class BoxScoreStatistic : IIdentifiable<int>
{
    public int Id { get; }

    public TeamIdDto TeamId { get; set; }

    public long? PlayerId { get; set; }

    public GameTime Time { get; set; }

    public List<int> ChildActionIds { get; }

    protected BoxScoreStatistic(int gameActionId, TeamIdDto teamId, GameTime time)
    {
        Id = gameActionId;
        TeamId = teamId;
        Time = time;
        ChildActionIds = new List<int>();
    }

    public virtual void Apply(BoxScore boxScore)
    {
    }
}

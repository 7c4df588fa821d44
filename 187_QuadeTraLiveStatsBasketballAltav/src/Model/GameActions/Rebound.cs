/*
 * Records a rebound by a team after a shot, and links to that shot as its parent. Whether it is
 * defensive is worked out from the two teams rather than stored. Each rebound adds one to the
 * rebound counts.
 */
using QuadeTra.LiveStats.Basketball.Altavel.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;
using QuadeTra.LiveStats.Basketball.Altavel.PlayByPlay.Properties;

namespace QuadeTra.LiveStats.Basketball.Altavel.PlayByPlay.Model.GameActions
{
    public sealed class Rebound : GameAction
    {
        private readonly Shot shot;

        public bool IsDefensive
        {
            get
            {
                // The rebound is defensive when the rebounding team differs from the shooting
                // team; a Team2 rebound of a Team1 shot is defensive.
                return shot.TeamId != TeamId;
            }
        }

        public Rebound(int id, GameTime time, TeamIdDto teamId, Shot shot) 
            : base(id)
        {
            this.shot = shot;
            Time = time;
            TeamId = teamId;
        }

        public override string GetDisplayString()
        {
            return IsDefensive ? Resources.DefensiveRebound : Resources.OffensiveRebound;
        }

        public override string GetShortDisplayString()
        {
            return Resources.ReboundShort;
        }
        
        public override string GetGameSummaryDisplayString()
        {
            // Shows the player's total when a player summary exists, and otherwise the team's
            // total.
            return $"({StatsSummaryForPlayer?.ReboundsCount ?? StatsSummaryForTeam.ReboundsCount})";
        }

        public override GameAction GetParent()
        {
            return shot;
        }

        internal override StatsSummary ConvertToStatsSummary()
        {
            return new StatsSummary {ReboundsCount = 1};
        }
    }
}

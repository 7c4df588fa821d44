/*
 * Holds one change to the shootout taker lists and exposes both teams' takers as team members. The
 * workflow counts as finished from the moment the container exists, and IsEmpty becomes true once
 * RemoveAction has detached the change. GetTeamMembers builds its list from GetTeamsTakers, which
 * pairs the two teams' taker arrays.
 */
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Actions;
using QuadeTra.LiveStats.Football.Hubs.Games.Models;
using QuadeTra.LiveStats.Football.Hubs.Games.Translators;
using QuadeTra.LiveStats.Football.Shared;
using Models = QuadeTra.LiveStats.Football.Hubs.Games.Models;


namespace QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Containers
{
    internal class PenaltyShootoutPlayersChangeContainer : GameActionContainer, ITeamMemberContainer
    {
	    public override Models.Clocks.GameTime GameTime => PenaltyShootoutPlayersChange?.GameTime;
	    /// <summary>
	    /// Stays finished even after the change is removed; IsEmpty, not this flag, reports that
	    /// case.
	    /// </summary>
	    public override bool IsWorkflowFinished => true;
        public override bool IsEmpty => this.PenaltyShootoutPlayersChange == null;
        public PenaltyShootoutPlayersChange PenaltyShootoutPlayersChange { get; private set; }

	public PenaltyShootoutPlayersChangeContainer(PenaltyShootoutPlayersChange penaltyShootoutPlayersConfirmation)
	{
	    PenaltyShootoutPlayersChange = penaltyShootoutPlayersConfirmation;
	    penaltyShootoutPlayersConfirmation.Container = this;
		}

        public override Models.Containers.ActionContainer ToModel()
        {
            var model = new Models.Containers.PenaltyShootoutPlayersChangeContainer
            {
                Type = Models.Containers.ContainerType.PenaltyShootoutPlayersChange,
                PenaltyShootoutPlayersChange = PenaltyShootoutPlayersChange
            };
            base.ToModel(model);
            return model;
        }

        public override IEnumerable<GameAction> GetActions()
		{
			// Yields nothing when the change has been removed, like the other containers.
			if (PenaltyShootoutPlayersChange != null)
				yield return PenaltyShootoutPlayersChange;
		}

        public override void RemoveAction(GameAction action)
        {
            if (this.PenaltyShootoutPlayersChange != null && this.PenaltyShootoutPlayersChange.Id == action.Id)
            {
                this.PenaltyShootoutPlayersChange.Container = null;
                this.PenaltyShootoutPlayersChange = null;
            }
        }

        /// <summary>
        /// Each team's ids become player references, with the team id translated by
        /// EventTranslator. The two teams' sequences are then concatenated into one.
        /// </summary>
        public IEnumerable<TeamMemberRef> GetTeamMembers()
        {
            return GetTeamsTakers()
                .Map((tId, pIds) => pIds.Select(pId => TeamMemberRef.Player(pId, EventTranslator.Translate(tId))))
                .Merge((teamOnePlayers, teamTwoPlayers) =>
                    teamOnePlayers.Concat(teamTwoPlayers));
        }

        /// <summary>
        /// Null gives no answer about any player, unlike the shootout kick container, which answers
        /// true.
        /// </summary>
        public bool? ShouldPlayerBeOnPitchBeforeAction(int playerId)
        {
            return null;
        }

        /// <summary>
        /// A removed change or a missing taker array becomes an empty array, so GetTeamMembers
        /// yields nothing for that team rather than failing.
        /// </summary>
        private Football.Shared.TeamsValue<int[]> GetTeamsTakers()
        {
            return TeamsValue.Of( 
                    PenaltyShootoutPlayersChange?.TeamOneTakers ?? new int[]{},
                    PenaltyShootoutPlayersChange?.TeamTwoTakers ?? new int[] { });
        }
    }
}

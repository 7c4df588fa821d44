/*
 * Groups a field-goal shot with the actions that depend on its outcome. A made shot exposes its
 * assist, while a missed one exposes its block and rebound. GetActions enumerates only these, even
 * if other members are set. The score change is the shot's points credited to the shot's team. The
 * container is complete once the shooter is known and the shot either scored, has a rebound or is
 * flagged as allowing no rebound.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.ActionLogging.ActionViewModels;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.ActionLogging.ActionViewModels.Block;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.ActionLogging.ActionViewModels.Shots;

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.ActionLogging.ContainerViewModels
{
    [DataContract]
    [DebuggerDisplay("ID={Id}, Order={OrderNumber}, Type={Type,nq}, ShotType={Shot?.ShotType.ToString(), nq}, Made={Shot?.Succeeded, nq}")]
    public class ShotContainerViewModel : ScoringActionContainerViewModel
    {
        private FieldGoalViewModel shot;
        private BlockViewModel block;

        [DataMember(IsRequired = true, Name = "shot")]
        public FieldGoalViewModel Shot
        {
            get { return shot; }
            set { SetMemberAction(out shot, value); }
        }

        [DataMember(IsRequired = false, Name = "block")]
        public BlockViewModel Block
        {
            get { return block; }
            set { SetMemberAction(out block, value); }
        }

        [DataMember(IsRequired = true, Name = "isNoReboundAllowed")]
        public bool IsNoReboundAllowed { get; set; }

        public override ContainerType Type => ContainerType.Shot;

        public override InGameTimeViewModel GameTime => Shot?.InGameTime;

        public override int MasterActionId()
        {
            return Shot?.Id ?? 0;
        }

        /// <summary>
        /// Yields the shot first, then either the assist, or the block followed by the rebound.
        /// Nothing is yielded when the shot is null.
        /// </summary>
        internal override IEnumerable<ActionViewModel> GetActions()
        {
            if (shot != null)
            {
                yield return shot;
                if (shot.Succeeded)
                {
                    if (Assist != null)
                        yield return Assist;
                }
                else
                {
                    if (block != null)
                        yield return block;
                    if (Rebound != null)
                        yield return Rebound;
                }
            }
        }

        public override bool IsComplete => Shot?.Player != null && (Shot.Succeeded || IsNoReboundAllowed || Rebound != null);

        /// <summary>
        /// Checks the shot and block first, then defers to the base class for the assist and
        /// rebound.
        /// </summary>
        internal override bool RemoveAction(ActionViewModel action)
        {
            if (shot == action)
                shot = null;
            else if (block == action)
                block = null;
            else
                return base.RemoveAction(action);

            return true;
        }

        internal override Score GetScoreChange()
        {
            // With no shot the change is (0, 0). If PointsMade is 3 for a Team1 shot, the change
            // is (3, 0).
            return shot == null 
                ? Score.Empty 
                : new Score(Shot.PointsMade, Shot.TeamId);
        }

        internal override bool NeedsRebound()
        {
            // Shot?.Succeeded == false is false when the shot is null, so a container without a
            // shot never asks for a rebound. IsNoReboundAllowed is not considered here.
            return Rebound == null && Shot?.Succeeded == false;
        }
    }
}

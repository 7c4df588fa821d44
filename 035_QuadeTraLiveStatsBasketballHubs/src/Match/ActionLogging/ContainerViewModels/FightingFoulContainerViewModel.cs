using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.FightingFoul;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ContainerViewModels
{
    /// <summary>
    /// Class for a fighting foul container view model. This includes the models actions and helper methods.
    /// </summary>
    [DataContract]
    public sealed class FightingFoulContainerViewModel : GameActionContainerViewModel
    {
        /// <summary>
        /// Backing field so the setter can route through SetMemberAction while RemoveAction can
        /// clear it directly.
        /// </summary>
        private FightingFoulViewModel _fightingFoul;

        /// <summary>
        /// Gets or sets the fighting foul view model.
        /// </summary>
        /// <value>
        /// The fighting foul view model.
        /// </value>
        [DataMember(IsRequired = false, Name = "fightingFoul")]
        public FightingFoulViewModel FightingFoul
        {
            get => _fightingFoul;
            set => SetMemberAction(out _fightingFoul, value);
        }

        /// <summary>
        /// Gets the suggested number of free throws to be shot by team1
        /// </summary>
        /// <value>
        /// The suggested free throws in fighting foul to be shot
        /// </value>
        [DataMember(IsRequired = true, Name = "team1SuggestedFreeThrowsToBeShot")]
        public int Team1SuggestedFreeThrowsToBeShot { get; set; }

        /// <summary>
        /// Gets the suggested number of free throws to be shot by team2
        /// </summary>
        /// <value>
        /// The suggested free throws in fighting foul to be shot
        /// </value>
        [DataMember(IsRequired = true, Name = "team2SuggestedFreeThrowsToBeShot")]
        public int Team2SuggestedFreeThrowsToBeShot { get; set; }

        /// <summary>
        /// Gets the type of this container.
        /// </summary>
        /// <value>
        /// The type.
        /// </value>
        public override ContainerType Type => ContainerType.FightingFoul;

        /// <summary>
        /// Gets if the container is complete.
        /// </summary>
        /// <value>
        /// If this container is complete.
        /// </value>
        public override bool IsComplete => _fightingFoul?.IsConfirmed ?? false;

        /// <summary>
        /// Initializes a new instance of the <see cref="FightingFoulContainerViewModel" /> class.
        /// </summary>
        /// <param name="fightingFoul">The fighting foul view model.</param>
        public FightingFoulContainerViewModel(FightingFoulViewModel fightingFoul)
        {
            // Assigned straight to the field, bypassing SetMemberAction; a null argument leaves
            // the container incomplete and with no actions.
            _fightingFoul = fightingFoul;
        }

        /// <summary>
        /// Gets the game time.
        /// </summary>
        /// <value>
        /// The game time.
        /// </value>
        public override InGameTimeViewModel GameTime => _fightingFoul?.InGameTime ?? new InGameTimeViewModel();

        /// <summary>
        /// Yields at most one action, and nothing when the foul has been removed.
        /// </summary>
        internal override IEnumerable<ActionViewModel> GetActions()
        {
            if (_fightingFoul != null)
            {
                yield return _fightingFoul;
            }
        }

        /// <summary>
        /// Always returns true, even when the action is not the fighting foul and nothing was
        /// cleared.
        /// </summary>
        internal override bool RemoveAction(ActionViewModel action)
        {
            if (ReferenceEquals(action, _fightingFoul))
            {
                _fightingFoul = null;
            }

            return true;
        }

        /// <summary>
        /// Gets the master (primary) foul identifier.
        /// </summary>
        /// <returns>The master foul id (<see cref="FightingFoulViewModel"/>.Id)</returns>
        protected override int GetMasterActionId()
        {
            // Returns 0 when the fighting foul has been removed, matching the 0 used by containers
            // without a master action.
            return GetMasterAction()?.Id ?? 0;
        }

        internal override ActionViewModel GetMasterAction()
        {
            return GetActions().FirstOrDefault();
        }

        /// <summary>
        /// Any team id other than Team1, including None, sorts the Team2 fighter list; nothing
        /// happens when the fighting foul is null.
        /// </summary>
        public void SortFighterList(TeamIdDto teamId)
        {
            if (teamId == TeamIdDto.Team1)
            {
                _fightingFoul?.Team1Fighters.Sort();
            }
            else
            {
                _fightingFoul?.Team2Fighters.Sort();
            }

        }
    }
}

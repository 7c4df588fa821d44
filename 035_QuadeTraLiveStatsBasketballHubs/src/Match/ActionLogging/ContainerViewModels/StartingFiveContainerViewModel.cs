/*
 * Records one team's five starters, stored sorted by numeric shirt number. It has no game time or
 * master action, and it counts as complete only with exactly five players.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ContainerViewModels
{
    [DataContract]
    public class StartingFiveContainerViewModel : ActionContainerViewModel
    {
        [DataMember(IsRequired = true, Name = "team")]
        public TeamIdDto Team { get; }

        [DataMember(IsRequired = true, Name = "starters")]
        public PlayerViewModel[] Starters { get; set; }

        public override ContainerType Type => ContainerType.StartingFive;

        public override InGameTimeViewModel GameTime => null;

        protected override int GetMasterActionId() => default;

        /// <summary>
        /// Uses the default team id and an empty starter array, so IsComplete is false until
        /// Starters is replaced.
        /// </summary>
        internal StartingFiveContainerViewModel() : this(default, Array.Empty<PlayerViewModel>())
        {

        }

        internal StartingFiveContainerViewModel(TeamIdDto teamId, PlayerViewModel[] starters)
        {
            Guard.ArgumentNotNull(starters, nameof(starters));
            Team = teamId;
            Starters = starters;
            OrderPlayersByShirtNumber();
        }

        /// <summary>
        /// Requires exactly five; four or six starters both count as incomplete.
        /// </summary>
        public override bool IsComplete => Starters != null && Starters.Length == 5;

        /// <summary>
        /// Shirt numbers are parsed as integers, so "9" sorts before "10"; a non-numeric shirt
        /// number makes int.Parse throw FormatException.
        /// </summary>
        internal void OrderPlayersByShirtNumber() =>
            Starters = Starters.OrderBy(s => int.Parse(s.ShirtNumber)).ToArray();
    }
}

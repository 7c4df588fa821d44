/*
 * Holds one team's starting line-up, sorted by shirt number from construction on. It counts as
 * complete only with exactly five starters.
 */
using System.Linq;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.ActionLogging.ContainerViewModels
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

        public override int MasterActionId() => 0;

        public override bool IsComplete => Starters != null && Starters.Length == 5;

        /// <summary>
        /// Starts with an unspecified team and an empty array, which sorts trivially.
        /// </summary>
        internal StartingFiveContainerViewModel()
            :
                this(TeamIdDto.Unspecified, new PlayerViewModel[0])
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
        /// Shirt numbers are parsed as integers, so 4 sorts before 10. A non-numeric or null shirt
        /// number makes int.Parse throw. Assigning Starters later does not re-sort unless this
        /// method is called.
        /// </summary>
        internal void OrderPlayersByShirtNumber()
        {
            Starters = Starters.OrderBy(s => int.Parse(s.ShirtNumber)).ToArray();
        }
    }
}

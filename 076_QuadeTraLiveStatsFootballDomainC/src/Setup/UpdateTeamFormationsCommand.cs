/*
 * Setup command with one formation per team; either may be omitted and is then left null.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Commands.Setup
{
    [DataContract]
    public sealed class UpdateTeamFormationsCommand : GameSetupCommandBase
    {
        [DataMember(Name = "teamOneFormation")]
        public TeamFormation? TeamOneFormation { get; set; }

        [DataMember(Name = "teamTwoFormation")]
        public TeamFormation? TeamTwoFormation { get; set; }
    }
}

/*
 * Serializable model of a team member built from a TeamMemberInfoDtoV2. It passes the names to
 * PersonModelBase, converts the member type, and later takes name and license changes through
 * Update.
 */
using QuadeTra.LiveStats.Aggregation;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.Aggregators.Common.FoulTracking;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.GameSetup;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Extensions;

namespace QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common.Team
{
    [DataContract]
    public sealed class TeamMemberModel : PersonModelBase
    {
        [DataMember(Name = "type")]
        public TeamMemberType Type { get; set; }

        [DataMember(Name = "isDeleted")]
        public bool IsDeleted { get; set; }

        [DataMember(Name = "license")]
        public string? License { get; set; }

        /// <summary>
        /// Fixed to TeamMember for every instance, so it is computed and never stored.
        /// </summary>
        [DataMember(Name = "role")] 
        public override PersonRole Role => PersonRole.TeamMember;

        /// <summary>
        /// The four name fields go to the base constructor, and the body sets only Type and
        /// IsDeleted. License stays null until Update is called.
        /// </summary>
        public TeamMemberModel(Id id, TeamIdDto teamId, TeamMemberInfoDtoV2 teamMemberInfo) :
            base(id,
                 teamId,
                 teamMemberInfo.Name,
                 teamMemberInfo.Surname,
                 teamMemberInfo.InternationalName,
                 teamMemberInfo.InternationalSurname)
        {
            // Converts the data-contract member type into the aggregator's TeamMemberType through
            // the extension method.
            Type = teamMemberInfo.Type.ToAggregatorTeamMemberType();
            IsDeleted = teamMemberInfo.IsDeleted;
        }

        /// <summary>
        /// Refreshes the name fields and License from the incoming info. Type and IsDeleted keep
        /// the values set at construction.
        /// </summary>
        public void Update(TeamMemberInfoDtoV2 other)
        {
            Name = other.Name;
            Surname = other.Surname;
            InternationalName = other.InternationalName;
            InternationalSurname = other.InternationalSurname;
            License = other.License;
        }
    }
}

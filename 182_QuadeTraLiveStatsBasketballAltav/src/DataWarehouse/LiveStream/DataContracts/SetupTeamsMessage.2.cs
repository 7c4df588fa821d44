/*
 * Data contract for the "teams" message carrying a list of teams that starts empty. Clone copies
 * each team through Team.Clone.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataWareHouse.LiveStream.DataContracts
{
    [DataContract]
    public class SetupTeamsMessage: IdMessageBase
    {
        public override string Type
        {
            get { return "teams"; }
            set { }
        }

        [DataMember(Name="teams")]
        public IList<Team> Teams { get; set; }

        public SetupTeamsMessage()
        {
            Teams = new List<Team>();
        }

        public SetupTeamsMessage Clone()
        {
            var message = (SetupTeamsMessage) MemberwiseClone();
            // The clone gets a new List of cloned teams. Team.Clone also reorders each team's
            // players by shirt number.
            message.Teams = Teams?.Select(t => t?.Clone()).ToList();
            return message;
        }

    }
}

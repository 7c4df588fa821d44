using System.Collections.Generic;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Shared
{
    /// <summary>
    /// A spot on the field: Yards measured from the goal line of the half that TeamId owns
    /// (0 is that team's goal line, negative values lie in its end zone). Two yard lines are equal
    /// when team and yards are equal; YardLineExtensions does the arithmetic.
    /// </summary>
    [DataContract(Namespace = EventConstants.EventNamespace)]
    public class YardLine : Equatable
    {
        [DataMember(Name = "teamId")]
        public TeamId TeamId { get; set; }

        [DataMember(Name = "yards")]
        public int Yards { get; set; }

        public YardLine()
        {
        }

        public YardLine(TeamId teamId, int yards = 0)
        {
            TeamId = teamId;
            Yards = yards;
        }

        protected override IEnumerable<object> GetEqualityComponents()
        {
            yield return TeamId;
            yield return Yards;
        }

        public override string ToString()
        {
            return $"{TeamId} {Yards}";
        }
    }
}

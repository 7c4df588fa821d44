/*
 * Data contract for the "teams" message, which holds the team entries. A new message starts with
 * two teams numbered 1 and 2. Clone builds a new array and clones each team into it, so edits to
 * the copy don't reach the source.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.InVenueFeed.DataContracts;
using QuadeTra.LiveStats.InVenueFeed.Serialization.Attributes;

namespace QuadeTra.LiveStats.Basketball.InVenueFeed.DataContracts
{
    [DataContract]
    [KnownType(typeof(TeamsMessageTeam))]
    [MessageType("teams")]
    public class TeamsMessage : MessageBase
    {
        [DataMember(Name = "teams")]
        public TeamsMessageTeam[] Teams { get; set; }

        public TeamsMessage()
        {
            Teams = new TeamsMessageTeam[2];
            Teams[0] = new TeamsMessageTeam {TeamNumber = 1};
            Teams[1] = new TeamsMessageTeam {TeamNumber = 2};
        }

        public TeamsMessage Clone()
        {
            var c = (TeamsMessage)MemberwiseClone();
            // Teams is read without a null guard, so Clone needs a non-null Teams array. The new
            // array has the same length as the source, and null slots stay null.
            c.Teams = new TeamsMessageTeam[Teams.Length];
            for (var i = 0; i < Teams.Length; i++)
            {
                c.Teams[i] = Teams[i]?.Clone();
            }
            return c;
        }
    }
}

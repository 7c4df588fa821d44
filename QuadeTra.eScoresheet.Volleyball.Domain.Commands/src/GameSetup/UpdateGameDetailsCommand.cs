/*
 * A data-contract volleyball command that carries game details, a ruleset and a list of officials;
 * the ruleset type is written with its namespace path because only GameSetup is imported.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameSetup;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameSetup;

[DataContract]
public sealed class UpdateGameDetailsCommand : VolleyballCommand
{
    [DataMember(Name = "gameDetails")]
    public GameDetails GameDetails { get; set; }

    [DataMember(Name = "ruleset")]
    public Shared.Common.Ruleset.Ruleset Ruleset { get; set; }

    [DataMember(Name = "officials")]
    public List<Official> Officials { get; set; }
}

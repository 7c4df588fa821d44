/*
 * Holds per-team foul tallies as plain settable properties with no logic of its own. Team 1 and
 * team 2 each get a foul count, a total count, per-key counts, and notation arrays for players and
 * coaches. They also get ejection reasons per key and a list of disqualified coach keys. Every
 * collection starts empty rather than null, so readers can enumerate without null checks.
 */
using QuadeTra.LiveStats.Basketball.Rulesets.Rules.Actions.Fouls;


    namespace QuadeTra.LiveStats.Basketball.Aggregators.Common.FoulTracking;

public sealed class CalculatedFoulsModel
{
    /// <summary>
    /// Team 1 fouls counting
    /// </summary>
    public int Team1FoulsCount { get; set; }

    /// <summary>
    /// Nothing here ties the total count to the plain count, so whoever fills the model sets both.
    /// </summary>
    public int Team1TotalFoulsCount { get; set; }

    public Dictionary<long, int> Team1PlayersFoulsCounts { get; set; } = [];

    public Dictionary<long, FoulNotationModel[]> Team1PlayersFouls { get; set; } = [];

    public Dictionary<long, FoulNotationModel[]> Team1CoachFouls { get; set; } = [];

    /// <summary>
    /// Team 2 fouls counting
    /// </summary>
    public int Team2FoulsCount { get; set; }
    public int Team2TotalFoulsCount { get; set; }

    public Dictionary<long, int> Team2PlayersFoulsCounts { get; set; } = [];

    public Dictionary<long, FoulNotationModel[]> Team2PlayersFouls { get; set; } = [];

    public Dictionary<long, FoulNotationModel[]> Team2CoachFouls { get; set; } = [];

    /// <summary>
    /// List of indication of the discualification reason
    /// </summary>
    public Dictionary<long, EjectionReason> Team1PlayersEjected { get; set; } = [];

    public Dictionary<long, EjectionReason> Team2PlayersEjected { get; set; } = [];
    
    public List<long> Team1CoachesDisqualified { get; set; } = [];

    public List<long> Team2CoachesDisqualified { get; set; } = [];
}

/*
 * Per-team scoreboard sent to clients, covering names, colours, bench side, fouls, timeouts,
 * score, possession and challenges. Two fields are marked IgnoreDataMember and stay server-side,
 * and teamFoulsCount is computed from one of them.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.GameSetup;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match;

[DataContract]
public class TeamScoreboardViewModel
{
    /// <summary>
    /// Raw foul tally used for the bonus and left out of serialization; clients see it only in
    /// capped form through TeamFoulsCount.
    /// </summary>
    [IgnoreDataMember]
    public int TeamFoulsCountForBonus { get; set; }

    [DataMember(IsRequired = true, Name = "id")]
    public TeamIdDto Id { get; set; }

    [DataMember(IsRequired = true, Name = "name")]
    public string Name { get; set; }

    [DataMember(IsRequired = true, Name = "shortName")]
    public string ShortName { get; set; }

    [DataMember(Name = "nameInternational")]
    public string NameInternational { get; set; }

    [DataMember(IsRequired = true, Name = "benchLocation")]
    public LocationDto BenchLocation { get; set; }

    [DataMember(IsRequired = true, Name = "primaryColorHexCode")]
    public string PrimaryColorHexCode { get; set; }

    [DataMember(IsRequired = true, Name = "secondaryColorHexCode")]
    public string SecondaryColorHexCode { get; set; }

    /// <summary>
    /// Uncapped, unlike teamFoulsCount, and set independently of TeamFoulsCountForBonus.
    /// </summary>
    [DataMember(IsRequired = true, Name = "totalTeamFoulsCount")]
    public int TotalTeamFoulsCount { get; set; }

    [DataMember(IsRequired = true, Name = "teamFoulsCountBeforeBonus")]
    public int TeamFoulsCountBeforeBonus { get; set; }

    [DataMember(IsRequired = true, Name = "shootingDirection")]
    public LocationDto ShootingDirection { get; set; }

    /// <summary>
    /// Serialized as leftTimeoutsCount, not leftFullTimeoutsCount.
    /// </summary>
    [DataMember(IsRequired = true, Name = "leftTimeoutsCount")]
    public int LeftFullTimeoutsCount { get; set; }

    [DataMember(IsRequired = true, Name = "leftShortTimeoutsCount")]
    public int LeftShortTimeoutsCount { get; set; }

    [DataMember(IsRequired = true, Name = "fullTimeoutsTaken")]
    public int FullTimeoutsTaken { get; set; }

    [DataMember(IsRequired = true, Name = "shortTimeoutsTaken")]
    public int ShortTimeoutsTaken { get; set; }

    /// <summary>
    /// Kept off the wire, like TeamFoulsCountForBonus.
    /// </summary>
    [IgnoreDataMember]
    public int FullTimeoutsErased { get; set; }

    /// <summary>
    /// Caps the raw tally at one past TeamFoulsCountBeforeBonus. With BeforeBonus 4, a raw 3 shows
    /// 3 and a raw 7 shows 5, so the value never exceeds BeforeBonus + 1.
    /// </summary>
    [DataMember(IsRequired = true, Name = "teamFoulsCount")]
    public int TeamFoulsCount
    {
        get
        {
            return TeamFoulsCountForBonus <= TeamFoulsCountBeforeBonus + 1
                ? TeamFoulsCountForBonus
                : TeamFoulsCountBeforeBonus + 1;
        }
    }

    [DataMember(IsRequired = true, Name = "score")]
    public int Score { get; set; }

    [DataMember(IsRequired = true, Name = "isPossessionArrowSet")]
    public bool IsPossessionArrowSet { get; set; }

    [DataMember(IsRequired = true, Name = "isPossessingBall")]
    public bool IsPossessingBall { get; set; }

    /// <summary>
    /// Nullable, so a scoreboard can report no challenge count at all;
    /// Team.SetHeadCoachChallengesLeft sets it to a number.
    /// </summary>
    [DataMember(IsRequired = true, Name = "headCoachChallengesLeft")]
    public int? HeadCoachChallengesLeft { get; set; }
}

using System.Runtime.Serialization;
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Domain.Events.Goals;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.VideoAssistantReferee;

namespace QuadeTra.LiveStats.Football.Domain.Commands.Actions.Goals;

/// <summary>
/// Full goal record, used by both insert and edit. TeamId is the team the goal counts for.
/// </summary>
[DataContract]
public class GoalAction : GameAction, IReviewable
{
    [DataMember(Name = "scorerTeamId", IsRequired = false)]
    public TeamId? ScorerTeamId { get; set; }

    [DataMember(Name = "scorerPlayerId", IsRequired = false)]
    public int? ScorerPlayerId { get; set; }

    [DataMember(Name = "pitchLocation", IsRequired = false)]
    public Location PitchLocation { get; set; }

    [DataMember(Name = "goalNetSection", IsRequired = false)]
    public GoalNetSection? GoalNetSection { get; set; }

    [DataMember(Name = "locationWithinGoalNetSection", IsRequired = false)]
    public Location LocationWithinGoalNetSection { get; set; }

    [DataMember(Name = "scoringBodyPart", IsRequired = false)]
    public GoalScoringBodyPart? ScoringBodyPart { get; set; }

    [DataMember(Name = "assistsTeamId", IsRequired = false)]
    public TeamId? AssistsTeamId { get; set; }

    [DataMember(Name = "assistPlayerId", IsRequired = false)]
    public int? AssistPlayerId { get; set; }

    [DataMember(Name = "secondAssistPlayerId", IsRequired = false)]
    public int? SecondAssistPlayerId { get; set; }

    [DataMember(Name = "description", IsRequired = false)]
    public string Description { get; set; }

    [DataMember(Name = "var", IsRequired = false)]
    public Var Var { get; set; }

    /// <summary>
    /// An own goal is scored by a player of the other team; no scorer team means no own goal.
    /// </summary>
    public bool IsOwnGoal => ScorerTeamId.HasValue && ScorerTeamId.Value != TeamId;
}

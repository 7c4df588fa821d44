/*
 * Holds a head coach challenge by one team, optionally with its outcome and subtype, together with
 * the challenge ruleset, and wraps itself in a challenge container on request.
 */
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ContainerViewModels;
using QuadeTra.LiveStats.Basketball.Rulesets.Rules.Actions.Challenges;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.HeadCoachChallenge;

/// <summary>
/// Represents a Head Coach Challenge
/// </summary>
[DataContract]
public sealed class HeadCoachChallengeViewModel : ActionViewModel, IContainerMasterAction
{
    [DataMember(IsRequired = false, Name = "outcome")]
    public HeadCoachChallengeOutcome? Outcome { get; set; }

    [DataMember(IsRequired = false, Name = "subType")]
    public HeadCoachChallengeSubType? SubType { get; set; }
    /// <summary>
    /// The rules object is supplied at construction and kept internal; it has no DataMember, so it
    /// is not serialized.
    /// </summary>
    internal HeadCoachChallengeRules HeadCoachChallengeRules { get; }

    public HeadCoachChallengeViewModel(int headCoachChallengeId, InGameTimeViewModel inGameTimeViewModel, TeamIdDto teamId, HeadCoachChallengeRules rules) : base(headCoachChallengeId, inGameTimeViewModel)
    {
        TeamId = teamId;
        HeadCoachChallengeRules = rules;
    }

    /// <summary>
    /// Used once the outcome is known; the first constructor leaves Outcome and SubType null.
    /// </summary>
    public HeadCoachChallengeViewModel(int headCoachChallengeId, InGameTimeViewModel inGameTimeViewModel, TeamIdDto teamId, HeadCoachChallengeOutcome outcome, HeadCoachChallengeSubType? subType, HeadCoachChallengeRules rules) : base(headCoachChallengeId, inGameTimeViewModel)
    {
        TeamId = teamId;
        Outcome = outcome;
        SubType = subType;
        HeadCoachChallengeRules = rules;
    }

    /// <summary>
    /// Creates a new container on each call instead of caching it in Container.
    /// </summary>
    public GameActionContainerViewModel WrapInContainer()
    {
        return new HeadCoachChallengeContainerViewModel { HeadCoachChallenge = this };
    }
}

using System.Runtime.Serialization;
using System.Text;
using QuadeTra.LiveStats.Basketball.Rulesets.Models;
using QuadeTra.LiveStats.Basketball.Rulesets.Models.Actions;
using System.Diagnostics.CodeAnalysis;

namespace QuadeTra.LiveStats.Basketball.Rulesets.Rules.Actions.Challenges;

/// <summary>
/// Rules for defining the restrictions of head coach's challenges.
/// </summary>
[DataContract]
[ExcludeFromCodeCoverage]
public sealed record HeadCoachChallengeRules
{
    /// <summary>
    /// These are plain fields behind init-only properties, so an instance cannot change after
    /// creation except through a with-expression copy.
    /// </summary>
    private readonly Rule<bool> headCoachChallengeIsEnabled;
    private readonly Rule<int> maxHeadCoachChallengesPerTeam;
    private readonly Rule<bool> headCoachChallengeSubtypeRequired;
    private readonly Rule<HeadCoachChallengeSubtype[]> headCoachChallengeSubtypes;

    /// <summary>
    /// The type is sealed, so this always returns typeof(HeadCoachChallengeRules). Including it in
    /// Equals and GetHashCode mirrors the usual record pattern.
    /// </summary>
    private Type EqualityContract => typeof(HeadCoachChallengeRules);

    /// <summary>
    /// Gets a value that determines whether or not head coaches can challenge an incorrect foul ruling
    /// when a foul call is ambiguous as to whether it occurred before, or simultaneously to, a player shot.
    /// </summary>
    [DataMember]
    public required Rule<bool> HeadCoachChallengeIsEnabled
    {
        get => headCoachChallengeIsEnabled;
        init => headCoachChallengeIsEnabled = value;
    }

    /// <summary>
    /// The maximum number of head coach's challenges allowed per team.
    /// </summary>
    [DataMember]
    public required Rule<int> MaxHeadCoachChallengesPerTeam
    {
        get => maxHeadCoachChallengesPerTeam;
        init => maxHeadCoachChallengesPerTeam = value;
    }

    /// <summary>
    /// Gets a value that determines whether or not the <see cref="HeadCoachChallengeSubtype"/> of the
    /// <see cref="HeadCoachChallengeAction"/> must be set when a challenge is recorded.
    /// </summary>
    [DataMember]
    public required Rule<bool> HeadCoachChallengeSubtypeRequired
    {
        get => headCoachChallengeSubtypeRequired;
        init => headCoachChallengeSubtypeRequired = value;
    }

    /// <summary>
    /// Gets a collection of the valid subtypes for a <see cref="HeadCoachChallengeAction"/>.
    /// </summary>
    [DataMember]
    public required Rule<HeadCoachChallengeSubtype[]> HeadCoachChallengeSubtypes
    {
        get => headCoachChallengeSubtypes;
        init => headCoachChallengeSubtypes = value;
    }

    /// <inheritdoc cref="HeadCoachChallengeRules"/>
    public HeadCoachChallengeRules()
    {
    }

    /// <inheritdoc/>
    public override string ToString()
    {
        StringBuilder builder = new();
        builder.Append("HeadCoachChallengeRules");
        builder.Append(" { ");

        if (PrintMembers(builder))
        {
            builder.Append(' ');
        }

        builder.Append('}');

        return builder.ToString();
    }

    /// <summary>
    /// The first entry has no leading comma, because there is no base record whose members come
    /// first.
    /// </summary>
    private bool PrintMembers(StringBuilder builder)
    {
        // Throws InsufficientExecutionStackException instead of overflowing the stack if nested
        // ToString calls recurse too deeply through the Rule values printed below.
        System.Runtime.CompilerServices.RuntimeHelpers.EnsureSufficientExecutionStack();

        builder.Append("HeadCoachChallengeIsEnabled = ");
        builder.Append(HeadCoachChallengeIsEnabled);
        builder.Append(", MaxHeadCoachChallengesPerTeam = ");
        builder.Append(MaxHeadCoachChallengesPerTeam);
        builder.Append(", HeadCoachChallengeSubtypeRequired = ");
        builder.Append(HeadCoachChallengeSubtypeRequired);
        builder.Append(", HeadCoachChallengeSubtypes = ");
        builder.Append(HeadCoachChallengeSubtypes);
        // Always true, so ToString always appends the space before the closing brace.
        return true;
     }

    /// <inheritdoc/>
    public override int GetHashCode()
    {
        // Starts from the EqualityContract hash, then folds in each field in declaration order by
        // multiplying by -1521134295 and adding. The arithmetic relies on unchecked overflow. The
        // field set must match Equals exactly.
        return (((EqualityComparer<Type>.Default.GetHashCode(EqualityContract) * -1521134295
            + EqualityComparer<Rule<bool> >.Default.GetHashCode(headCoachChallengeIsEnabled)) * -1521134295
            + EqualityComparer<Rule<int> >.Default.GetHashCode(maxHeadCoachChallengesPerTeam)) * -1521134295
            + EqualityComparer<Rule<bool> >.Default.GetHashCode(headCoachChallengeSubtypeRequired)) * -1521134295
            + EqualityComparer<Rule<HeadCoachChallengeSubtype[]> >.Default.GetHashCode(headCoachChallengeSubtypes);
    }

    /// <inheritdoc/>
    public bool Equals(HeadCoachChallengeRules? other)
    {
        // The null check comes before any field access on other. Fields are compared in the same
        // order that GetHashCode combines them. Array-typed subtypes compare only as deeply as
        // Rule<T> defines equality.
        return ReferenceEquals(this, other) || (other is not null && EqualityContract == other.EqualityContract
                   && EqualityComparer<Rule<bool> >.Default.Equals(
                       headCoachChallengeIsEnabled,
                       other.headCoachChallengeIsEnabled)
                   && EqualityComparer<Rule<int> >.Default.Equals(
                       maxHeadCoachChallengesPerTeam,
                       other.maxHeadCoachChallengesPerTeam)
                   && EqualityComparer<Rule<bool> >.Default.Equals(
                       headCoachChallengeSubtypeRequired,
                       other.headCoachChallengeSubtypeRequired)
                   && EqualityComparer<Rule<HeadCoachChallengeSubtype[]> >.Default.Equals(
                       headCoachChallengeSubtypes,
                       other.headCoachChallengeSubtypes));
    }

    /// <summary>
    /// This is the copy constructor used by with-expressions. SetsRequiredMembers is valid because
    /// all four fields are assigned.
    /// </summary>
    [SetsRequiredMembers]
    private HeadCoachChallengeRules(HeadCoachChallengeRules original)
    {
        // Copies field values directly, so the HeadCoachChallengeSubtype[] held by a Rule is
        // shared with the original if Rule<T> is a reference type. Any new field must also be
        // added here, to Equals, to GetHashCode and to PrintMembers.
        headCoachChallengeIsEnabled = original.headCoachChallengeIsEnabled;
        maxHeadCoachChallengesPerTeam = original.maxHeadCoachChallengesPerTeam;
        headCoachChallengeSubtypeRequired = original.headCoachChallengeSubtypeRequired;
        headCoachChallengeSubtypes = original.headCoachChallengeSubtypes;
    }

}

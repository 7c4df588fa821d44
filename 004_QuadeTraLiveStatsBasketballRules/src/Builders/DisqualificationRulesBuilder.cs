using QuadeTra.LiveStats.Basketball.Rulesets.Models.Actions;
using QuadeTra.LiveStats.Basketball.Rulesets.Rules.Actions.Fouls;

namespace QuadeTra.LiveStats.Basketball.Rulesets.Builders;

/// <summary>
/// Provides fluent API for defining disqualification rules.
/// </summary>
public sealed class DisqualificationRulesBuilder
{
    /// <summary>
    /// Rules are appended only when a FinalizedFoulTypeClause is given a notation, so a clause left
    /// without HasNotation or DoesNotHaveSpecialNotation adds nothing.
    /// </summary>
    private readonly List<DisqualificationRule> _rules = new();

    /// <summary>
    /// Creates a new disqualification rules builder.
    /// </summary>
    /// <returns>A new builder instance.</returns>
    public static DisqualificationRulesBuilder Create()
    {
        return new();
    }

    /// <summary>
    /// Specifies foul types required for disqualification.
    /// </summary>
    /// <param name="types">Foul subtype combination.</param>
    /// <param name="count">Required number of fouls of the combination for disqualification.</param>
    /// <returns>Foul type clause used to continue rule definition.</returns>
    public FoulTypeClause FoulTypeIn(FoulSubtype[] types, int count = 1)
    {
        return CreateClause(types, count);
    }

    /// <summary>
    /// Specifies a combination of foul counts required for disqualification.
    /// </summary>
    /// <param name="types">Foul subtype combination.</param>
    /// <param name="count">Required number of fouls of the combination for disqualification.</param>
    /// <returns>Foul type clause used to continue rule definition.</returns>
    public FoulTypeClause FoulTypeCombinationOf(FoulSubtype[] types, int count = 1)
    {
        return CreateClause(types, count);
    }

    /// <summary>
    /// Compiles defined disqualification rules.
    /// </summary>
    /// <returns>Compiled disqualification rules.</returns>
    public DisqualificationRules Compile()
    {
        // Every rule is checked before any are copied out, so one invalid rule makes the whole
        // Compile throw. The list is left intact, so Compile can run again after more rules are
        // added.
        foreach (var rule in _rules)
        {
            ValidateRule(rule);
        }

        return new()
        {
            Rules = _rules.ToArray()
        };
    }

    /// <summary>
    /// Count and types are checked here at once, while repeated types across criteria are only
    /// caught in Compile.
    /// </summary>
    private FoulTypeClause CreateClause(FoulSubtype[] types, int count)
    {
        ValidateCount(count);
        ValidateFoulTypes(types);

        // Each call starts a fresh draft, so criteria from separate FoulTypeIn or
        // FoulTypeCombinationOf calls never merge into one rule.
        return new(this, new(types, count));
    }

    internal void AddRule(DisqualificationRule rule)
    {
        _rules.Add(rule);
    }

    private static void ValidateRule(DisqualificationRule rule)
    {
        if (rule.Criteria.Length == 0)
        {
            throw new InvalidOperationException("Disqualification rule must contain at least one criterion.");
        }

        // Types are pooled across all criteria of the rule, so a type repeated inside one array or
        // across two criteria both fail; e.g. [Technical] followed by And([Technical,
        // Unsportsmanlike]) throws.
        var duplicateTypes = rule.Criteria
            .SelectMany(criterion => criterion.FoulTypes)
            .GroupBy(foulType => foulType)
            .Where(group => group.Count() > 1)
            .Select(group => group.Key)
            .ToArray();

        if (duplicateTypes.Length != 0)
        {
            throw new InvalidOperationException("Disqualification rule contains duplicate foul types.");
        }
    }

    internal static void ValidateCount(int count)
    {
        if (count <= 0)
        {
            throw new ArgumentOutOfRangeException(nameof(count), count, "Foul count must be greater than zero.");
        }
    }

    internal static void ValidateFoulTypes(FoulSubtype[] types)
    {
        if (types.Length == 0)
        {
            throw new ArgumentException("At least one foul type is required.", nameof(types));
        }
    }

    /// <summary>
    /// One draft is shared by the FoulTypeClause and the FinalizedFoulTypeClause made from it, so
    /// criteria added with And before a notation is set end up in that rule.
    /// </summary>
    internal sealed class DisqualificationRuleDraft
    {
        private readonly List<DisqualificationCriterionDraft> _criteria = new();

        public DisqualificationRuleDraft(FoulSubtype[] types, int count)
        {
            AddCriterion(types, count);
        }

        public void AddCriterion(FoulSubtype[] types, int count)
        {
            _criteria.Add(new(types, count));
        }

        public DisqualificationCriterion[] ToCriteria()
        {
            // Builds new arrays on every call, so a rule keeps the criteria present when its
            // notation was set, even if the draft grows later.
            return _criteria
                .Select(criterion => new DisqualificationCriterion
                {
                    FoulTypes = criterion.FoulTypes.ToArray(),
                    Count = criterion.Count
                })
                .ToArray();
        }
    }

    private sealed class DisqualificationCriterionDraft
    {
        public DisqualificationCriterionDraft(FoulSubtype[] types, int count)
        {
            // Copies the caller's array, so changing it afterwards does not alter the criterion.
            FoulTypes = types.ToList();
            Count = count;
        }

        public List<FoulSubtype> FoulTypes { get; }

        public int Count { get; }
    }
}

/// <summary>
/// Represents a disqualification rule clause before notation is finalized.
/// </summary>
public sealed class FinalizedFoulTypeClause
{
    private readonly DisqualificationRulesBuilder _builder;
    private readonly DisqualificationRulesBuilder.DisqualificationRuleDraft _draft;
    private readonly EjectionReason _reason;

    internal FinalizedFoulTypeClause(
        DisqualificationRulesBuilder builder,
        DisqualificationRulesBuilder.DisqualificationRuleDraft draft,
        EjectionReason reason)
    {
        _builder = builder;
        _draft = draft;
        _reason = reason;
    }

    /// <summary>
    /// Specifies that disqualification requires the specified notation.
    /// </summary>
    /// <param name="notation">Required foul notation.</param>
    /// <returns>Disqualification rules builder.</returns>
    public DisqualificationRulesBuilder HasNotation(FoulNotation notation)
    {
        AddRule(notation);
        return _builder;
    }

    /// <summary>
    /// Specifies that disqualification does not require a special foul notation.
    /// </summary>
    /// <returns>Disqualification rules builder.</returns>
    public DisqualificationRulesBuilder DoesNotHaveSpecialNotation()
    {
        AddRule(FoulNotation.None);
        return _builder;
    }

    /// <summary>
    /// Each call adds a separate rule; calling HasNotation twice on one clause yields two rules
    /// with the same criteria.
    /// </summary>
    private void AddRule(FoulNotation notation)
    {
        _builder.AddRule(new()
        {
            Criteria = _draft.ToCriteria(),
            Reason = _reason,
            Notation = notation
        });
    }
}

/// <summary>
/// Builder clause for configuring a disqualification rule.
/// </summary>
public sealed class FoulTypeClause
{
    private readonly DisqualificationRulesBuilder _builder;
    private readonly DisqualificationRulesBuilder.DisqualificationRuleDraft _draft;

    internal FoulTypeClause(
        DisqualificationRulesBuilder builder,
        DisqualificationRulesBuilder.DisqualificationRuleDraft draft)
    {
        _builder = builder;
        _draft = draft;
    }

    /// <summary>
    /// Adds another foul type combination to the disqualification rule.
    /// </summary>
    /// <param name="types">Additional foul subtype combination.</param>
    /// <param name="count">Required number of fouls of the combination for disqualification.</param>
    /// <returns>The same clause for chaining.</returns>
    public FoulTypeClause And(FoulSubtype[] types, int count = 1)
    {
        // Same checks as the first criterion, so every criterion has a positive count and at least
        // one type.
        DisqualificationRulesBuilder.ValidateCount(count);
        DisqualificationRulesBuilder.ValidateFoulTypes(types);

        _draft.AddCriterion(types, count);
        return this;
    }

    /// <summary>
    /// Specifies the ejection reason associated with the disqualification.
    /// </summary>
    /// <param name="reason">Ejection reason.</param>
    /// <returns>A finalized clause used to continue notation configuration.</returns>
    public FinalizedFoulTypeClause HasEjectionReason(EjectionReason reason)
    {
        return new(_builder, _draft, reason);
    }
}

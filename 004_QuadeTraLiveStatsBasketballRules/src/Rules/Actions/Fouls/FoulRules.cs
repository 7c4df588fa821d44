using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using System.Text;
using QuadeTra.LiveStats.Basketball.Rulesets.Models;
using QuadeTra.LiveStats.Basketball.Rulesets.Models.Actions;

namespace QuadeTra.LiveStats.Basketball.Rulesets.Rules.Actions.Fouls;

/// <summary>
/// Rules for different foul subtypes.
/// </summary>
[DataContract]
[ExcludeFromCodeCoverage]
public sealed record FoulRules : CourtRules
{
    /// <inheritdoc cref="TechnicalFoulTypes"/>
    private readonly Rule<FoulSubtype[]> technicalFoulTypes;

    /// <inheritdoc cref="DisqualifyingFoulTypesNotRequiringLocation"/>
    private readonly Rule<FoulSubtype[]> disqualifyingFoulTypesNotRequiringLocation;

    /// <inheritdoc cref="FoulsNotCountedTowardTeamFouls"/>
    private readonly Rule<FoulSubtype[]> foulsNotCountedTowardTeamFouls;

    /// <inheritdoc cref="CompensationFoulTypesNotRequiringFoulOn"/>
    private readonly Rule<FoulSubtype[]> compensationFoulTypesNotRequiringFoulOn;

    /// <inheritdoc cref="CompensationFoulTypesRequiringFoulOn"/>
    private readonly Rule<FoulSubtype[]> compensationFoulTypesRequiringFoulOn;

    /// <inheritdoc cref="OffensiveTurnoverFoulTypes"/>
    private readonly Rule<FoulSubtype[]> offensiveTurnoverFoulTypes;

    /// <inheritdoc cref="FoulsPerPlayerPerGame"/>
    private readonly Rule<int> foulsPerPlayerPerGame;

    /// <inheritdoc cref="CoachEjectionLimit"/>
    private readonly Rule<int> coachEjectionLimit;

    /// <inheritdoc cref="FoulsPerTeamBeforeBonus"/>
    private readonly Rule<int> foulsPerTeamBeforeBonus;

    /// <inheritdoc cref="FoulsTechnical"/>
    private readonly Rule<int> foulsTechnical;

    /// <inheritdoc cref="IsOneAndOneFreeThrowsEnabled"/>
    private readonly Rule<bool> isOneAndOneFreeThrowsEnabled;

    /// <inheritdoc cref="NumberOfTeamFoulsBeforeOneAndOne"/>
    private readonly Rule<int> numberOfTeamFoulsBeforeOneAndOne;

    /// <inheritdoc cref="FoulsWithNoFoulOn"/>
    private readonly Rule<FoulSubtype[]> foulsWithNoFoulOn;

    /// <inheritdoc cref="DisqualificationRules"/>
    private readonly Rule<DisqualificationRules> disqualificationRules;

    /// <summary>
    /// Rules for different types of disqualifying fouls.
    /// </summary>
    [DataMember]
    public required Rule<DisqualificationRules> DisqualificationRules
    {
        // Backing fields with init accessors keep every rule immutable after construction.
        // Equality, hashing and the copy constructor read these fields directly rather than the
        // properties.
        get => disqualificationRules;
        init => disqualificationRules = value;
    }

    /// <inheritdoc cref="ScoresheetFoulNotations"/>
    private readonly Rule<Dictionary<FoulSubtype, FoulNotation>> scoresheetFoulNotations;

    /// <inheritdoc cref="FoulsWhichAreCompensationIfNoFreeThrows"/>
    private readonly Rule<FoulSubtype[]> foulsWhichAreCompensationIfNoFreeThrows;

    /// <inheritdoc cref="FoulsNotChangingPossessionArrowOnPeriodStart"/>
    private readonly Rule<FoulSubtype[]> foulsNotChangingPossessionArrowOnPeriodStart;

    /// <inheritdoc cref="Configuration"/>
    private readonly FoulConfiguration configuration;

    /// <inheritdoc/>
    protected override Type EqualityContract => typeof(FoulRules);

    /// <summary>
    /// Gets foul subtypes that count as technical fouls for when players reach the
    /// <see cref="FoulsTechnical"/> limit.
    /// </summary>
    /// <remarks>
    /// The official MELTANIA definition is <see langword="this"/> +
    /// <see cref="DisqualifyingFoulTypesNotRequiringLocation"/>. For some reason the rulebook defines it this
    /// way, postfixed with <see cref="FoulSubtype.Hostile"/> and
    /// <see cref="FoulSubtype.OutOfBounds"/>, even though these are typically defined as disqualifying fouls
    /// in the extended rules.
    /// </remarks>
    [DataMember]
    public required Rule<FoulSubtype[]> TechnicalFoulTypes
    {
        // Only membership in this list decides what counts toward the FoulsTechnical limit. A
        // subtype placed only in DisqualifyingFoulTypesNotRequiringLocation is not counted here.
        get => technicalFoulTypes;
        init => technicalFoulTypes = value;
    }

    /// <summary>
    /// Gets foul subtypes that count as technical fouls for when players reach the
    /// <see cref="FoulsTechnical"/> limit.
    /// </summary>
    [DataMember]
    public required Rule<FoulSubtype[]> DisqualifyingFoulTypesNotRequiringLocation
    {
        get => disqualifyingFoulTypesNotRequiringLocation;
        init => disqualifyingFoulTypesNotRequiringLocation = value;
    }

    /// <summary>
    /// Gets foul subtypes that count as player fouls for players reaching the
    /// <see cref="FoulsPerPlayerPerGame"/> limit, but do not count as team fouls.
    /// </summary>
    [DataMember]
    public required Rule<FoulSubtype[]> FoulsNotCountedTowardTeamFouls
    {
        get => foulsNotCountedTowardTeamFouls;
        init => foulsNotCountedTowardTeamFouls = value;
    }

    /// <summary>
    /// Gets foul subtypes that can only result in compensation free throws if a free throw is not taken.
    /// </summary>
    [DataMember]
    public required Rule<FoulSubtype[]> CompensationFoulTypesNotRequiringFoulOn
    {
        get => compensationFoulTypesNotRequiringFoulOn;
        init => compensationFoulTypesNotRequiringFoulOn = value;
    }

    /// <summary>
    /// Gets compensation foul subtypes which require that the <see cref="Foul.FoulOn"/> is defined: the player
    /// that the compensation foul is awarded to.
    /// </summary>
    [DataMember]
    public required Rule<FoulSubtype[]> CompensationFoulTypesRequiringFoulOn
    {
        get => compensationFoulTypesRequiringFoulOn;
        init => compensationFoulTypesRequiringFoulOn = value;
    }

    /// <summary>
    /// Gets foul subtypes that result in an offensive turnover. Effectively antagonistic foul subtypes.
    /// </summary>
    [DataMember]
    public required Rule<FoulSubtype[]> OffensiveTurnoverFoulTypes
    {
        get => offensiveTurnoverFoulTypes;
        init => offensiveTurnoverFoulTypes = value;
    }

    /// <summary>
    /// Gets the number of fouls a player can commit before being disqualified in the game.
    /// </summary>
    [DataMember]
    public required Rule<int> FoulsPerPlayerPerGame
    {
        get => foulsPerPlayerPerGame;
        init => foulsPerPlayerPerGame = value;
    }

    /// <summary>
    /// Gets the number of ejections before a coach is disqualified for the rest of the game.
    /// </summary>
    [DataMember]
    public required Rule<int> CoachEjectionLimit
    {
        get => coachEjectionLimit;
        init => coachEjectionLimit = value;
    }

    /// <summary>
    /// Gets the number of fouls allotted to a team before they enter the bonus, where the nonshooting team
    /// is granted one free throw for non-shooting fouls in all circumstances.
    /// </summary>
    [DataMember]
    public required Rule<int> FoulsPerTeamBeforeBonus
    {
        get => foulsPerTeamBeforeBonus;
        init => foulsPerTeamBeforeBonus = value;
    }

    /// <summary>
    /// Gets the number of technical fouls for a player, or a team's bench, that are allowed before awarding a
    /// disqualification.
    /// </summary>
    [DataMember]
    public required Rule<int> FoulsTechnical
    {
        get => foulsTechnical;
        init => foulsTechnical = value;
    }

    /// <summary>
    /// Gets a value that determines whether or not "one-and-one" free throws are enabled.
    /// </summary>
    [DataMember]
    public required Rule<bool> IsOneAndOneFreeThrowsEnabled
    {
        get => isOneAndOneFreeThrowsEnabled;
        init => isOneAndOneFreeThrowsEnabled = value;
    }

    /// <summary>
    /// Gets a value that determines the number of team fouls that occur before enabling "one-and-one"
    /// free throws at the end of a period. Commonly set to 4 in the MELTANIA for the last two minutes of the final
    /// period.
    /// </summary>
    [DataMember]
    public required Rule<int> NumberOfTeamFoulsBeforeOneAndOne
    {
        // This value matters only when IsOneAndOneFreeThrowsEnabled is true. The two rules are
        // stored independently and are not cross-validated here.
        get => numberOfTeamFoulsBeforeOneAndOne;
        init => numberOfTeamFoulsBeforeOneAndOne = value;
    }

    /// <summary>
    /// Foul subtypes that have no foul on, meaning that the shooting team cannot possess the ball after free
    /// throws have been taken from this foul.
    /// </summary>
    [DataMember]
    public required Rule<FoulSubtype[]> FoulsWithNoFoulOn
    {
        get => foulsWithNoFoulOn;
        init => foulsWithNoFoulOn = value;
    }

    /// <summary>
    /// Notations for different foul subtypes as they appear on a scoresheet. These notations should be
    /// compatible with official scoresheets, including FIBA scoresheets.
    /// </summary>
    [DataMember]
    public required Rule<Dictionary<FoulSubtype, FoulNotation>> ScoresheetFoulNotations
    {
        get => scoresheetFoulNotations;
        init => scoresheetFoulNotations = value;
    }

    /// <summary>
    /// Foul subtypes that are typically considered compensation fouls, but throws cannot be awarded because of
    /// the <see cref="Foul.Adjudication"/>.
    /// </summary>
    /// <remarks>
    /// When the <see cref="Foul.Adjudication"/> is not <see cref="FoulAdjudication.IssueFreeThrows"/>, these
    /// fouls display as a compensation foul on the scoresheets. In the software there are made as a distinct
    /// foul <i>subtype</i>.
    /// </remarks>
    [DataMember]
    public required Rule<FoulSubtype[]> FoulsWhichAreCompensationIfNoFreeThrows
    {
        get => foulsWhichAreCompensationIfNoFreeThrows;
        init => foulsWhichAreCompensationIfNoFreeThrows = value;
    }

    /// <summary>
    /// Foul subtypes that do not change the possession arrow when starting an <see cref="IPeriodRules"/>.
    /// </summary>
    /// <remarks>
    /// Typically, a team will start an <see cref="IPeriodRules"/> with the possession arrow pointing at the
    /// team that did not commit a foul. Some stoppages do <i>not</i> change the possession arrow. For
    /// example, in the MELTANIA, double fouls and jump ball violations.
    /// </remarks>
    [DataMember]
    public required Rule<FoulSubtype[]> FoulsNotChangingPossessionArrowOnPeriodStart
    {
        get => foulsNotChangingPossessionArrowOnPeriodStart;
        init => foulsNotChangingPossessionArrowOnPeriodStart = value;
    }

    /// <inheritdoc cref="FoulRules"/>
    [DataMember]
    public required FoulConfiguration Configuration
    {
        get => configuration;
        init => configuration = value;
    }

    /// <inheritdoc/>
    public override string ToString()
    {
        // Produces "FoulRules { ... }". The member text comes from PrintMembers, which always
        // writes at least one member.
        StringBuilder builder = new();
        builder.Append("FoulRules");
        builder.Append(" { ");

        // The space is added only when members were written, which keeps "{ }" from becoming "{
        // }".
        if (PrintMembers(builder))
        {
            builder.Append(' ');
        }

        builder.Append('}');

        return builder.ToString();
    }

    /// <inheritdoc/>
    protected override bool PrintMembers(StringBuilder builder)
    {
        // If the base wrote any members, a comma separates them from this type's first entry.
        // Without it the two lists would run together.
        if (base.PrintMembers(builder))
        {
            builder.Append(", ");
        }

        // Members are written in a fixed order that roughly follows field declaration. Array and
        // dictionary rules print through Rule<T>'s own ToString, which the shown code does not
        // define.
        builder.Append("TechnicalFoulTypes = ");
        builder.Append(TechnicalFoulTypes);
        builder.Append(", DisqualifyingFoulTypesNotRequiringLocation = ");
        builder.Append(DisqualifyingFoulTypesNotRequiringLocation);
        builder.Append(", FoulsNotCountedTowardTeamFouls = ");
        builder.Append(FoulsNotCountedTowardTeamFouls);
        builder.Append(", CompensationFoulTypesNotRequiringFoulOn = ");
        builder.Append(CompensationFoulTypesNotRequiringFoulOn);
        builder.Append(", CompensationFoulTypesRequiringFoulOn = ");
        builder.Append(CompensationFoulTypesRequiringFoulOn);
        builder.Append(", OffensiveTurnoverFoulTypes = ");
        builder.Append(OffensiveTurnoverFoulTypes);

        builder.Append(", FoulsPerPlayerPerGame = ");
        builder.Append(FoulsPerPlayerPerGame);
        builder.Append(", CoachEjectionLimit = ");
        builder.Append(CoachEjectionLimit);
        builder.Append(", FoulsPerTeamBeforeBonus = ");
        builder.Append(FoulsPerTeamBeforeBonus);
        builder.Append(", FoulsTechnical = ");
        builder.Append(FoulsTechnical);
        builder.Append(", IsOneAndOneFreeThrowsEnabled = ");
        builder.Append(IsOneAndOneFreeThrowsEnabled);
        builder.Append(", NumberOfTeamFoulsBeforeOneAndOne = ");
        builder.Append(NumberOfTeamFoulsBeforeOneAndOne);
        builder.Append(", FoulsWithNoFoulOn = ");
        builder.Append(FoulsWithNoFoulOn);
        builder.Append(", DisqualificationRules = ");
        builder.Append(DisqualificationRules);
        builder.Append(", ScoresheetFoulNotations = ");
        builder.Append(ScoresheetFoulNotations);
        builder.Append(", FoulsWhichAreCompensationIfNoFreeThrows = ");
        builder.Append(FoulsWhichAreCompensationIfNoFreeThrows);
        builder.Append(", FoulsNotChangingPossessionArrowOnPeriodStart = ");
        builder.Append(FoulsNotChangingPossessionArrowOnPeriodStart);

        builder.Append(", Configuration = ");
        builder.Append(Configuration);

        // Always reports that members were written, so ToString always adds the space before the
        // closing brace.
        return true;
    }

    /// <inheritdoc/>
    public override int GetHashCode()
    {
        // Combines the base hash with every field in declaration order. Each step multiplies the
        // running value by -1521134295 and then adds the next field's hash. The arithmetic
        // overflows and relies on wrapping in an unchecked context, so enabling checked arithmetic
        // for this project would make this method throw. Any field added to Equals must be added
        // here too, or equal instances could hash differently. Fields left out of both only weaken
        // the hash and do not break correctness.
        return (((((((((((((((((base.GetHashCode() * -1521134295
            + EqualityComparer<Rule<FoulSubtype[]>>.Default.GetHashCode(technicalFoulTypes)) * -1521134295
            + EqualityComparer<Rule<FoulSubtype[]>>.Default.GetHashCode(
                disqualifyingFoulTypesNotRequiringLocation)) * -1521134295
            + EqualityComparer<Rule<FoulSubtype[]>>.Default.GetHashCode(foulsNotCountedTowardTeamFouls))
            * -1521134295
            + EqualityComparer<Rule<FoulSubtype[]>>.Default.GetHashCode(compensationFoulTypesNotRequiringFoulOn))
            * -1521134295
            + EqualityComparer<Rule<FoulSubtype[]>>.Default.GetHashCode(compensationFoulTypesRequiringFoulOn))
            * -1521134295
            + EqualityComparer<Rule<FoulSubtype[]>>.Default.GetHashCode(offensiveTurnoverFoulTypes)) * -1521134295
            + EqualityComparer<Rule<int>>.Default.GetHashCode(foulsPerPlayerPerGame)) * -1521134295
            + EqualityComparer<Rule<int>>.Default.GetHashCode(coachEjectionLimit)) * -1521134295
            + EqualityComparer<Rule<int>>.Default.GetHashCode(foulsPerTeamBeforeBonus)) * -1521134295
            + EqualityComparer<Rule<int>>.Default.GetHashCode(foulsTechnical)) * -1521134295
            + EqualityComparer<Rule<bool>>.Default.GetHashCode(isOneAndOneFreeThrowsEnabled)) * -1521134295
            + EqualityComparer<Rule<int>>.Default.GetHashCode(numberOfTeamFoulsBeforeOneAndOne)) * -1521134295
            + EqualityComparer<Rule<FoulSubtype[]>>.Default.GetHashCode(foulsWithNoFoulOn)) * -1521134295
            + EqualityComparer<Rule<DisqualificationRules>>.Default.GetHashCode(disqualificationRules))
            * -1521134295
            + EqualityComparer<Rule<Dictionary<FoulSubtype, FoulNotation>>>.Default.GetHashCode(
                scoresheetFoulNotations)) * -1521134295
            + EqualityComparer<Rule<FoulSubtype[]>>.Default.GetHashCode(foulsWhichAreCompensationIfNoFreeThrows))
            * -1521134295
            + EqualityComparer<Rule<FoulSubtype[]>>.Default.GetHashCode(
                foulsNotChangingPossessionArrowOnPeriodStart)) * -1521134295
            + EqualityComparer<FoulConfiguration>.Default.GetHashCode(configuration);
    }

    /// <inheritdoc/>
    public bool Equals(FoulRules? other)
    {
        // ReferenceEquals short-circuits for the same instance. Otherwise base.Equals must run
        // first, because it handles a null other. It also compares the CourtRules members, so the
        // field accesses that follow never run on null. Each field is compared through
        // EqualityComparer<T>.Default, so collection-typed rules compare only as deeply as Rule<T>
        // itself defines equality. Keep this list in step with GetHashCode, PrintMembers and the
        // copy constructor.
        return ReferenceEquals(this, other) || (
                   base.Equals(other)
                   && EqualityComparer<Rule<FoulSubtype[]>>.Default.Equals(
                       technicalFoulTypes,
                       other.technicalFoulTypes)
                   && EqualityComparer<Rule<FoulSubtype[]>>.Default.Equals(
                       disqualifyingFoulTypesNotRequiringLocation,
                       other.disqualifyingFoulTypesNotRequiringLocation)
                   && EqualityComparer<Rule<FoulSubtype[]>>.Default.Equals(
                       foulsNotCountedTowardTeamFouls,
                       other.foulsNotCountedTowardTeamFouls)
                   && EqualityComparer<Rule<FoulSubtype[]>>.Default.Equals(
                       compensationFoulTypesNotRequiringFoulOn,
                       other.compensationFoulTypesNotRequiringFoulOn)
                   && EqualityComparer<Rule<FoulSubtype[]>>.Default.Equals(
                       compensationFoulTypesRequiringFoulOn,
                       other.compensationFoulTypesRequiringFoulOn)
                   && EqualityComparer<Rule<FoulSubtype[]>>.Default.Equals(
                       offensiveTurnoverFoulTypes,
                       other.offensiveTurnoverFoulTypes)
                   && EqualityComparer<Rule<int>>.Default.Equals(foulsPerPlayerPerGame, other.foulsPerPlayerPerGame)
                   && EqualityComparer<Rule<int>>.Default.Equals(coachEjectionLimit, other.coachEjectionLimit)
                   && EqualityComparer<Rule<int>>.Default.Equals(
                       foulsPerTeamBeforeBonus,
                       other.foulsPerTeamBeforeBonus)
                   && EqualityComparer<Rule<int>>.Default.Equals(foulsTechnical, other.foulsTechnical)
                   && EqualityComparer<Rule<bool>>.Default.Equals(
                       isOneAndOneFreeThrowsEnabled,
                       other.isOneAndOneFreeThrowsEnabled)
                   && EqualityComparer<Rule<int>>.Default.Equals(
                       numberOfTeamFoulsBeforeOneAndOne,
                       other.numberOfTeamFoulsBeforeOneAndOne)
                   && EqualityComparer<Rule<FoulSubtype[]>>.Default.Equals(
                       foulsWithNoFoulOn,
                       other.foulsWithNoFoulOn)
                   && EqualityComparer<Rule<DisqualificationRules>>.Default.Equals(
                       disqualificationRules,
                       other.disqualificationRules)
                   && EqualityComparer<Rule<Dictionary<FoulSubtype, FoulNotation>>>.Default.Equals(
                       scoresheetFoulNotations,
                       other.scoresheetFoulNotations)
                   && EqualityComparer<Rule<FoulSubtype[]>>.Default.Equals(
                       foulsWhichAreCompensationIfNoFreeThrows,
                       other.foulsWhichAreCompensationIfNoFreeThrows)
                   && EqualityComparer<Rule<FoulSubtype[]>>.Default.Equals(
                       foulsNotChangingPossessionArrowOnPeriodStart,
                       other.foulsNotChangingPossessionArrowOnPeriodStart)
                   && EqualityComparer<FoulConfiguration>.Default.Equals(configuration, other.configuration));
    }

    /// <summary>
    /// This is the copy constructor behind with-expressions. SetsRequiredMembers lets it skip the
    /// required-member check, because every field is assigned below.
    /// </summary>
    [SetsRequiredMembers]
    private FoulRules(FoulRules original)
        : base(original)
    {
        // Each field is copied as is, so FoulSubtype[] and Dictionary values held by reference
        // types are shared with the original. Mutating one through a copy is visible through both.
        // A new required member needs a line here, or copies made with with-expressions will leave
        // it at its default.
        technicalFoulTypes = original.technicalFoulTypes;
        disqualifyingFoulTypesNotRequiringLocation = original.disqualifyingFoulTypesNotRequiringLocation;
        foulsNotCountedTowardTeamFouls = original.foulsNotCountedTowardTeamFouls;
        compensationFoulTypesNotRequiringFoulOn = original.compensationFoulTypesNotRequiringFoulOn;
        compensationFoulTypesRequiringFoulOn = original.compensationFoulTypesRequiringFoulOn;
        offensiveTurnoverFoulTypes = original.offensiveTurnoverFoulTypes;
        foulsPerPlayerPerGame = original.foulsPerPlayerPerGame;
        coachEjectionLimit = original.coachEjectionLimit;
        foulsPerTeamBeforeBonus = original.foulsPerTeamBeforeBonus;
        foulsTechnical = original.foulsTechnical;
        isOneAndOneFreeThrowsEnabled = original.isOneAndOneFreeThrowsEnabled;
        numberOfTeamFoulsBeforeOneAndOne = original.numberOfTeamFoulsBeforeOneAndOne;
        foulsWithNoFoulOn = original.foulsWithNoFoulOn;
        disqualificationRules = original.disqualificationRules;
        scoresheetFoulNotations = original.scoresheetFoulNotations;
        foulsWhichAreCompensationIfNoFreeThrows = original.foulsWhichAreCompensationIfNoFreeThrows;
        foulsNotChangingPossessionArrowOnPeriodStart = original.foulsNotChangingPossessionArrowOnPeriodStart;
        configuration = original.configuration;
    }

    /// <inheritdoc cref="FoulRules"/>
    public FoulRules()
    {
    }
}

using QuadeTra.LiveStats.Basketball.Rulesets.Models.Actions;
using QuadeTra.LiveStats.Basketball.Rulesets.Rules.Actions.Fouls;

namespace QuadeTra.LiveStats.Basketball.Rulesets.Builders;

/// <summary>
/// Provides builder functionality for configuring scoresheet foul notations.
/// </summary>
public sealed class ScoresheetFoulNotationsBuilder
{
    /// <summary>
    /// Each subtype maps to exactly one notation; mapping it again throws instead of overwriting.
    /// </summary>
    private readonly Dictionary<FoulSubtype, FoulNotation> _notations = new();

    /// <summary>
    /// Creates a new scoresheet foul notation builder.
    /// </summary>
    /// <returns>A new builder instance.</returns>
    public static ScoresheetFoulNotationsBuilder Create()
    {
        return new();
    }

    /// <summary>
    /// Begins configuration of scoresheet foul notations for the specified foul types.
    /// </summary>
    /// <param name="types">Foul subtypes used for notation mapping.</param>
    /// <returns>Builder clause used to specify the notation value.</returns>
    public FoulTypesClause FoulTypes(params FoulSubtype[] types)
    {
        ValidateFoulTypes(types);
        return new(this, types);
    }

    /// <summary>
    /// Builds a dictionary containing scoresheet foul notations.
    /// </summary>
    /// <returns>A dictionary mapping foul subtypes to notations.</returns>
    public Dictionary<FoulSubtype, FoulNotation> Build()
    {
        // Returns a copy, so mappings added after Build do not change a dictionary already
        // returned.
        return new(_notations);
    }

    internal void AddMappings(FoulSubtype[] types, FoulNotation notation)
    {
        // Entries are added one at a time, so when a later type collides, the earlier types of the
        // same array stay mapped. A type listed twice in one array also throws.
        foreach (var type in types)
        {
            if (_notations.ContainsKey(type))
            {
                throw new InvalidOperationException(
                    $"Foul subtype '{type}' is already mapped to '{_notations[type]}'.");
            }

            _notations.Add(type, notation);
        }
    }

    private static void ValidateFoulTypes(FoulSubtype[] types)
    {
        if (types.Length == 0)
        {
            throw new ArgumentException("At least one foul type is required.", nameof(types));
        }
    }

    /// <summary>
    /// Represents a builder clause used to assign a notation to specified foul types.
    /// </summary>
    public sealed class FoulTypesClause
    {
        private readonly ScoresheetFoulNotationsBuilder _builder;
        private readonly FoulSubtype[] _types;

        internal FoulTypesClause(ScoresheetFoulNotationsBuilder builder, FoulSubtype[] types)
        {
            _builder = builder;
            // The array is held as passed and read only when HaveNotation runs, so changes made to
            // it before then are picked up.
            _types = types;
        }

        /// <summary>
        /// Assigns a notation to the specified foul types.
        /// </summary>
        /// <param name="notation">Foul notation.</param>
        /// <returns>Parent scoresheet notation builder.</returns>
        public ScoresheetFoulNotationsBuilder HaveNotation(FoulNotation notation)
        {
            _builder.AddMappings(_types, notation);
            return _builder;
        }
    }
}

/*
 * Holds two fixed name arrays, filled once by the static constructor, from which
 * TrainingGameGenerator picks random first and last names for generated people.
 */
using System.Diagnostics.CodeAnalysis;

namespace QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Training;

[ExcludeFromCodeCoverage]
public static class InMemoryNamesRegistry
{
    /// <summary>
    /// Both arrays are non-empty. The generator depends on this, because it indexes them with
    /// Random.Next(Length), and an empty array would make that index invalid.
    /// </summary>
    public static string[] FirstNames { get; }
    public static string[] LastNames { get; }
    
    static InMemoryNamesRegistry()
    {
        FirstNames = new[]
        {
            "Tommie", "Corey", "Cruz", "Manuel", "Stacey", "Jed", "Ross",
            "Donald", "Clifton", "Ned", "Edwardo", "Abdul", "Byron",
            "Hobert", "Melvin", "Marvin", "Scot", "Mauro", "Laurence",
            "Adan", "King", "Arnoldo", "Danny", "Carter", "Terry",
            "Andreas", "Lazaro"
        };

        LastNames = new[]
        {
            "Castro", "Bradshaw", "Nelson", "Roberson", "Frazier", "Wells",
            "Ellison", "Velazquez", "Levy", "Stephenson", "Mcgrath",
            "Lucero", "Sanford", "Rasmussen", "Gates", "Malone", "Lester",
            "Gilmore", "Villa", "Irwin", "Douglas", "Cross", "Martinez",
            "Novak", "Dickson", "Mooney", "Farrell", "Solis", "Casey",
            "Holland", "Kim", "Oconnell", "Colon"
        };
    }
}

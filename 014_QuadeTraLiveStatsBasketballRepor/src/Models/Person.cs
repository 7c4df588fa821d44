namespace QuadeTra.LiveStats.Basketball.ReportingService.Scoresheet.Models;

public class Person
{
   public required long LiveStatsId { get; init; }

   /// <summary> Person's name. It can be empty. </summary>
   /// <remarks> Combination of <see cref="Name"/> and <see cref="Surname"/> is used as Person identifier in data. </remarks>
   public required string Name { get; init; }

   /// <summary> Person's surname.</summary>
   /// <remarks> Combination of <see cref="Name"/> and <see cref="Surname"/> is used as Person identifier in data. </remarks>
   public required string Surname { get; init; }

   protected Person()
   {
   }

   /// <summary>
   /// Surname plus the first letter of the name, e.g. "Smith, J."; an empty name yields just the
   /// surname. A null surname is not handled.
   /// </summary>
   public virtual string GetDisplayName(bool upperCase = false)
   {
      // Name.Substring(0, 1) is safe only because the empty case is filtered out first.
      var displayName = string.IsNullOrEmpty(Name) ? Surname : Surname + ", " + Name.Substring(0, 1) + ".";
      return upperCase ? displayName.ToUpperInvariant() : displayName;
   }
}

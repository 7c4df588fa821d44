/*
 * Turns a PrematchProvider into its integer value; a null provider stays null.
 */
namespace QuadeTra.LiveStats.Models.Extensions
{
    public static class PrematchProviderExtensions
    {
        public static int? Id(this PrematchProvider? value) => value?.Id();

        public static int Id(this PrematchProvider value)
        {
            // FixturesApi gives 1 and StatsEngine gives 2.
            return (int)value;
        }
    }
}

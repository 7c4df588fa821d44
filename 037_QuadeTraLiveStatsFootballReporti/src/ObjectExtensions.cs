/*
 * Runs map only on a non-null reference; null gives default(TMap), which is null for reference
 * types, and map is never called.
 */
namespace QuadeTra.LiveStats.Football.ReportingService
{
    public static class ObjectExtensions
    {
        public static TMap MapIfNotNull<T, TMap>(this T? obj, System.Func<T, TMap> map) where T : class
        {
            return obj is not null ? map(obj) : default!;
        }
    }
}

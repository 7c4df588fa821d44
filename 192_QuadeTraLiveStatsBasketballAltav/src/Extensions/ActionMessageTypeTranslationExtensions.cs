using QuadeTra.LiveStats.Basketball.TvFeed.DataContracts;

namespace QuadeTra.LiveStats.Basketball.Altavel.TvFeed.Extensions
{
    public static partial class ActionMessageTypeTranslationExtensions
    {
    }
}

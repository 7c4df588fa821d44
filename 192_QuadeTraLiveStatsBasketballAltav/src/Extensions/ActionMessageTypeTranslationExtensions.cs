using QuadeTra.LiveStats.Basketball.Altavel.TvFeed.DataContracts;

namespace QuadeTra.LiveStats.Basketball.Altavel.TvFeed.Extensions
{
    public static partial class ActionMessageTypeTranslationExtensions
    {
    }
}

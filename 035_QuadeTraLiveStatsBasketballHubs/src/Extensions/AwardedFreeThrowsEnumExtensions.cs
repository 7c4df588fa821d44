/*
 * Turns an optional awarded-free-throws value into a plain count from 0 to 3. A missing value
 * counts as zero, so callers can add or compare the result without null checks.
 */
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.Foul;

namespace QuadeTra.LiveStats.Basketball.Hubs.Extensions
{
    public static class AwardedFreeThrowsEnumExtensions
    {
        public static int ToInteger(this AwardedFreeThrows? awardedFreeThrows)
        {
            if (awardedFreeThrows.HasValue)
            {
                switch (awardedFreeThrows)
                {
                    case AwardedFreeThrows.None:
                    {
                        return 0;
                    }

                    case AwardedFreeThrows.One:
                    {
                        return 1;
                    }

                    case AwardedFreeThrows.Two:
                    {
                        return 2;
                    }

                    case AwardedFreeThrows.Three:
                    {
                        return 3;
                    }

                    // Unlike the translation methods elsewhere, an unlisted value returns 0 rather
                    // than throwing, so (AwardedFreeThrows)7 reads as no free throws.
                    default:
                    {
                        return 0;
                    }
                }
            }

            // Reached only when the argument is null, which is likewise treated as zero.
            return 0;
        }
    }
}

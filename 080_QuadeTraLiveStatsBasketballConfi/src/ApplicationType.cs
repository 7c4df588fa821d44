/*
 * Lists the two application variants, each tagged with a Description attribute string.
 */
using System.ComponentModel;

namespace QuadeTra.LiveStats.Basketball.Configuration
{
    public enum ApplicationType
    {
        [Description("LiveStats.FIBA")]
        Fiba = 0,
        [Description("LiveStats.ALTAVAN")]
        Altavan = 1
    }
}

/*
 * Unlike the other enums in this folder, it has no DataContract or EnumMember attributes.
 */
namespace QuadeTra.LiveStats.Basketball.TvFeed.DataContracts
{
    public enum MessageType
    {
        st,
        se,
        ac,
        mi,
        te,
        of,
        su,
        box,
        pbp,
        cs,
        sd,
        sc
    }
}

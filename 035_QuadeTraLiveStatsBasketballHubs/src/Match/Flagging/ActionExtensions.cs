/*
 * Two overloads decide whether a foul is disqualifying: one reads a foul view model's Subtype, the
 * other an aggregator foul's Type, and each passes the plain and shooting disqualifying values to
 * In.
 */
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.Foul;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match.Flagging
{
    public static class ActionExtensions
    {
        public static bool IsDisqualifying(this FoulViewModel foul)
            => foul.Subtype.In(FoulSubtype.Disqualifying, FoulSubtype.DisqualifyingShooting);

        public static bool IsDisqualifying(this Basketball.Aggregators.Common.FoulTracking.Foul foul)
            => foul.Type.In(ActionSubtypeDto.Disqualifying, ActionSubtypeDto.DisqualifyingShooting);
    }
}

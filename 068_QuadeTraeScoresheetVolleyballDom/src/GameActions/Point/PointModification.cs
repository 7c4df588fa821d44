/*
 * Ways a point can be changed; members have no explicit numbers or EnumMember strings, so
 * reordering them renumbers them from 0.
 */
namespace QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.Point;

public enum PointModification
{
    Reversed,
    TeamOne,
    TeamTwo
}

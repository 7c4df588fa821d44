/*
 * Period kinds; Unknown is listed first, so it is the default zero value.
 */
namespace QuadeTra.DataPlatform.Contracts.StandardEvents.Basketball.Common
{
    public enum PeriodType
    {
        Unknown,
        Pregame,
        Regular,
        Overtime,
    }
}

/*
 * Plain statistician id and role, with no data contract attributes.
 */
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events;

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.GameSetup.StatisticiansInfo
{
    public class StatisticianViewModel
    {
        public string Id { get; set; }
        public StatisticianRoleDto Role { get; set; }
    }
}

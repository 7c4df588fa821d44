/*
 * The serialized response body: the overall status plus each check's result.
 */
namespace Dradenix.AspNetCore.HealthCheck.Models
{
    public class StatusInfo
    {
        public StatusType Status { get; set; }

        public DependancyStatus[] Dependencies { get; set; }
    }
}

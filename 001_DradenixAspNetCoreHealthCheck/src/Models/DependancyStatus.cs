/*
 * The result of one check: its name and its UP or DOWN status.
 */
namespace Dradenix.AspNetCore.HealthCheck.Models
{
    public class DependancyStatus
    {
        public string Name { get; set; }

        public StatusType Status { get; set; }
    }
}

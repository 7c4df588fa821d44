/*
 * Holds one input feed endpoint (address, port, sport type) and a selected flag; Copy returns a
 * new object with the same values, so repositories can hand out detached instances.
 */
using QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Domain.OutputConnections;

namespace QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Domain.InputConnections
{
    public class InputConnection
    {
        /// <summary>
        /// Id is the sport type itself, so a repository keyed by Id keeps at most one connection
        /// per sport.
        /// </summary>
        public SportType Id => SportType;

        public SportType SportType { get; set; }
        public string IpAddress { get; set; }
        public int Port { get; set; }
        public bool IsSelected { get; set; }

        public InputConnection Copy()
        {
            return new InputConnection
            {
                IpAddress = this.IpAddress,
                Port = this.Port,
                SportType = this.SportType,
                IsSelected = this.IsSelected
            };
        }
    }
}

/*
 * Holds the feed endpoint for one sport type, with a Copy used to hand out and keep detached
 * instances.
 */
namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Shared.InputConnections
{
    public class InputConnection
    {
        /// <summary>
        /// The sport type doubles as the key, so a repository keyed by Id keeps at most one
        /// connection per sport.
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
                IpAddress = IpAddress,
                Port = Port,
                SportType = SportType,
                IsSelected = IsSelected
            };
        }
    }
}

/*
 * Replaces the feed configuration for a sport: any connection already stored for that sport type
 * is removed, then a new selected one is stored.
 */
namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Shared.InputConnections
{
    public class InputConnectionService
    {
        private readonly InputConnectionRepository inputConnectionRepository;

        public InputConnectionService(InputConnectionRepository inputConnectionRepository)
        {
            this.inputConnectionRepository = inputConnectionRepository;
        }
        
        public void CreateInputConnection(SportType sportType, string feedAddress, int feedPort)
        {
            var connections = inputConnectionRepository.GetConnections(sportType);

            foreach (var connection in connections)
            {
                // Each removal rewrites the file and raises its own Removed event, all before the
                // Stored event for the new connection.
                inputConnectionRepository.Remove(connection.Id);
            }

            var inputConnection = new InputConnection
            {
                IpAddress = feedAddress,
                Port = feedPort,
                SportType = sportType,
                IsSelected = true
            };
            inputConnectionRepository.Store(inputConnection);
        }
    }
}

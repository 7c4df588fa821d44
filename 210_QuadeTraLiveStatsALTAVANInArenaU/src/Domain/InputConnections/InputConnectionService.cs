/*
 * Replaces the input connection for a sport with a new, selected one. Every existing connection of
 * that sport is removed first, then the new one is stored, so the removed events fire before the
 * stored event.
 */
using QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Domain.OutputConnections;

namespace QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Domain.InputConnections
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
            // Since Id equals SportType, this loop removes at most one entry. Store would
            // overwrite that entry anyway, but removing it first also raises
            // InputConnectionsRemoved.
            foreach (var con in inputConnectionRepository.GetConnections(sportType))
            {
                inputConnectionRepository.Remove(con.Id);
            }

            var connection = new InputConnection
            {
                IpAddress = feedAddress,
                Port = feedPort,
                SportType = sportType,
                IsSelected = true
            };

            inputConnectionRepository.Store(connection);
        }

    }
}

/*
 * Supplies the input connection for one sport, fixed at construction, by passing that sport to the
 * repository on every request.
 */
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Shared;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Shared.InputConnections;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Domain.InputConnections {
  public class InputConnectionServiceBySport : IInputConnectionProvider {
    private readonly InputConnectionRepository inputConnectionRepository;
    private readonly SportType sportType;

    public InputConnectionServiceBySport(InputConnectionRepository inputConnectionRepository, SportType sportType) {
      this.inputConnectionRepository = inputConnectionRepository;
      this.sportType = sportType;
    }

    /// <summary>
    /// Nothing is cached, so each call returns whatever the repository gives at that moment.
    /// </summary>
    public InputConnection GetConnection() {
      return this.inputConnectionRepository.GetConnection(this.sportType);
    }
  }
}

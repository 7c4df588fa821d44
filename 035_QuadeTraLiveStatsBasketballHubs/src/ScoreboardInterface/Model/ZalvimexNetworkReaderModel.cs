/*
 * Reader model for the ZalviMexNetwork interface. ReaderModelCreator fills IpAddress from the
 * settings unless it equals its ScoreLink address constant.
 */
using System.Runtime.Serialization;
using ScoreboardInterfaceType = QuadeTra.LiveStats.ExternalDevices.ScoreboardIntegration.Controllers.Models.ScoreboardInterfaceType;

namespace QuadeTra.LiveStats.Basketball.Hubs.ScoreboardInterface.Model
{
  [DataContract]
  public class ZalvimexNetworkReaderModel : ReaderModelBase
  {
    public ZalvimexNetworkReaderModel() : base(ScoreboardInterfaceType.ZalviMexNetwork)
    {
    }

    [DataMember(Name = "ipAddress")]
    public string IpAddress { get; set; }
  }
}

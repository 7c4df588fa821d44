/*
 * Reader model that ReaderModelCreator returns for network settings at the ScoreLink address. It
 * reports interface type ZalviMexUsb and a constant IpAddress.
 */
using System.Runtime.Serialization;
using ScoreboardInterfaceType = QuadeTra.LiveStats.ExternalDevices.ScoreboardIntegration.Controllers.Models.ScoreboardInterfaceType;

namespace QuadeTra.LiveStats.Basketball.Hubs.ScoreboardInterface.Model
{
  [DataContract]
  public class ZalvimexScoreLinkReaderModel : ReaderModelBase
  {
    public ZalvimexScoreLinkReaderModel() : base(ScoreboardInterfaceType.ZalviMexUsb)
    {
    }

    [DataMember(Name = "ipAddress")]
    public string IpAddress => "127.0.0.1";
  }
}

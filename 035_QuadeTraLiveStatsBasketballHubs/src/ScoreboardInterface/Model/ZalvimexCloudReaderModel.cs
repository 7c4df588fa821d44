/*
 * Reader model for the ZalviMexCloud interface. The constructor fixes the type, and
 * ReaderModelCreator copies BotNumber from the cloud reader settings.
 */
using System.Runtime.Serialization;
using ScoreboardInterfaceType = QuadeTra.LiveStats.ExternalDevices.ScoreboardIntegration.Controllers.Models.ScoreboardInterfaceType;

namespace QuadeTra.LiveStats.Basketball.Hubs.ScoreboardInterface.Model
{
  [DataContract]
  public class ZalvimexCloudReaderModel : ReaderModelBase
  {
    public ZalvimexCloudReaderModel() : base(ScoreboardInterfaceType.ZalviMexCloud)
    {
    }

    [DataMember(Name = "botNumber")]
    public int BotNumber { get; set; }
  }
}

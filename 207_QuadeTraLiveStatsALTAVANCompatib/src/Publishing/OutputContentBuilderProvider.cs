/*
 * Maps an output format to the content builder that renders it, creating the XML and serial
 * scoreboard builders on first request and reusing each one afterwards on the same provider. Any
 * other format value is rejected with ArgumentOutOfRangeException.
 */
using System;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Shared.Output;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Volleyball.Publishing
{
  public class OutputContentBuilderProvider : IOutputContentBuilderProvider
  {
    private StatCrewXmlContentBuilder xmlContentBuilder;
    private StatCrewSerialScoreboardContentBuilder serialScoreboardContentBuilder;

    public IOutputContentBuilder GetOutputContentBuilder(OutputFormat outputFormat)
    {
      switch (outputFormat)
      {
        case OutputFormat.Xml:
          return xmlContentBuilder ?? (xmlContentBuilder = new StatCrewXmlContentBuilder());
        case OutputFormat.Serial:
          return serialScoreboardContentBuilder ?? (serialScoreboardContentBuilder = new StatCrewSerialScoreboardContentBuilder());
        default:
          throw new ArgumentOutOfRangeException(nameof(outputFormat), outputFormat, null);
      }
    }
  }
}

/*
 * Maps each output format to its content builder. Each builder is created on first request and
 * then reused for every later game build; an unknown format throws ArgumentOutOfRangeException.
 */
using System;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Shared.Output;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Basketball.Publishing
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

/*
 * Returns the content builder for an output format. Each builder is created on its first request
 * and reused after that, so the XML builder's serializer is built only once per provider. A format
 * other than Xml or Serial throws ArgumentOutOfRangeException.
 */
using System;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Basketball.Publishing;
using QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Domain.OutputConnections;

namespace QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Basketball.Publishing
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

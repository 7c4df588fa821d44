/*
 * Maps an output format to the content builder for it. Each builder is created on its first
 * request, and that same instance is returned for every later request of its format. Any format
 * other than XML or serial raises an out-of-range exception.
 */
using System;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Volleyball.Publishing;
using QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Domain.OutputConnections;

namespace QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Volleyball.Publishing
{
    public class OutputContentBuilderProvider
        : IOutputContentBuilderProvider
    {
        /// <summary>
        /// Both fields stay null until their format is first requested.
        /// </summary>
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

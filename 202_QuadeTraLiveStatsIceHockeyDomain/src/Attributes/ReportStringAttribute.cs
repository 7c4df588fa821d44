/*
 * Attribute carrying a text that AsReportString returns for the enum member it marks.
 */
using System;

namespace QuadeTra.LiveStats.IceHockey.Domain.Shared.Attributes
{
    public class ReportStringAttribute : Attribute
	{
		public readonly string Value;

		public ReportStringAttribute (string reportString)
		{
			Value = reportString;
		}
	}
}

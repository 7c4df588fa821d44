/*
 * Empty abstract root shared by every report configuration view model in this folder.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Hubs.Reporting.ReportConfigurations
{
	[DataContract]
	public abstract class ReportConfigurationViewModelBase
	{
	}
}

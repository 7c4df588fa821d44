/*
 * Declares the header and footer images of the Altavan reporting configuration's report images to
 * be PNG content.
 */
using QuadeTra.LiveStats.Basketball.Hubs.GameSetup;

namespace QuadeTra.LiveStats.Basketball.DesktopApp.Configurations.Altavan
{
	public sealed partial class AltavanDefaultReportingConfiguration : IDefaultReportingConfiguration
	{
		private partial class AltavanReportImages : ReportImages
		{
			public override string HeaderType => "image/png";
			public override string FooterType => "image/png";
		}
	}
}

/*
 * Describes one selectable output type as an id paired with its display title.
 */
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Shared.Output;
namespace QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Visuals.Connections
{
	public class ConnectionTypeViewModel
	{
		public OutputType Id { get; set; }
		public string Title { get; set; }
	}
}

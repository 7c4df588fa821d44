/*
 * A success flag paired with data kept as a raw string.
 */
namespace QuadeTra.LiveStats.Basketball.Altavel.DataWareHouse.RestClient.RestModels
{
	public class DataWarehouseResult
	{
		public bool IsSuccessful { get; set; }
		public string Data { get; set; }
	}
}

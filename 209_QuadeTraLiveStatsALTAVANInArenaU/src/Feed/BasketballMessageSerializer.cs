using System.Reflection;
using QuadeTra.LiveStats.InVenueFeed.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Basketball.Feed
{
	public class BasketballMessageSerializer : JsonMessageSerializer
	{
		/// <summary>
		/// Message types are looked up in this assembly only.
		/// </summary>
		public BasketballMessageSerializer() : base(new[] { Assembly.GetExecutingAssembly()})
		{
			Settings.ContractResolver = new CamelCasePropertyNamesContractResolver();
			Settings.TypeNameHandling = TypeNameHandling.None;
			Settings.NullValueHandling = NullValueHandling.Ignore;
			// Date-like strings stay as strings instead of being turned into DateTime values.
			Settings.DateParseHandling = DateParseHandling.None;
		}
	}
}

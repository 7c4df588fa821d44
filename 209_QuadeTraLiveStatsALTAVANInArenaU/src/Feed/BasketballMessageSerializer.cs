using System.Reflection;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Basketball.Feed.DataContracts;
using QuadeTra.LiveStats.InVenueFeed.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Basketball.Feed
{
	public class BasketballMessageSerializer : JsonMessageSerializer
	{
		/// <summary>
		/// Message types are looked up in this assembly and in the one holding the feed message contracts.
		/// </summary>
		public BasketballMessageSerializer() : base(new[] { Assembly.GetExecutingAssembly(), typeof(ParametersMessage).Assembly })
		{
			Settings.ContractResolver = new CamelCasePropertyNamesContractResolver();
			Settings.TypeNameHandling = TypeNameHandling.None;
			Settings.NullValueHandling = NullValueHandling.Ignore;
			// Date-like strings stay as strings instead of being turned into DateTime values.
			Settings.DateParseHandling = DateParseHandling.None;
		}
	}
}

/*
 * Serializable outcome of verifying one statistician, built from a network operation result. The
 * constructor fills identity fields on success, and on failure it fills a localized message
 * followed by the operation's description. The static Translate method maps the operation result
 * type onto the response code sent to clients.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.StatisticianNetwork;
using QuadeTra.LiveStats.Basketball.Hubs.Properties;

namespace QuadeTra.LiveStats.Basketball.Hubs.StatisticianNetwork
{
	/// <summary>
	/// DataMember names fix the camelCase JSON field names that clients read, so renaming a
	/// property does not change the wire format.
	/// </summary>
	[DataContract]
	public class StatisticianNetworkResponseViewModel
	{
		[DataMember(IsRequired = true, Name = "wasSuccessful")]
		public bool WasSuccessful { get; set; }

		[DataMember(IsRequired = false, Name = "errorMessage")]
		public string ErrorMessage { get; set; }

		[DataMember(IsRequired = true, Name = "statisticianRequestIdentification")]
		public string StatisticianRequestIdentification { get; set; }

		[DataMember(IsRequired = false, Name = "statisticianId")]
		public int? StatisticianId { get; set; }

		[DataMember(IsRequired = false, Name = "statisticianFirstName")]
		public string StatisticianFirstName { get; set; }

		[DataMember(IsRequired = false, Name = "statisticianSecondName")]
		public string StatisticianSecondName { get; set; }

		[DataMember(IsRequired = false, Name = "responseCode")]
		public StatisticianNetworkResponseCode ResponseCode { get; set; }

		/// <summary>
		/// A parameterless constructor is kept so serializers can create empty instances.
		/// </summary>
		public StatisticianNetworkResponseViewModel() { }

		/// <summary>
		/// The request identification echoes the id or email the client sent, which lets the client
		/// match each response to its input.
		/// </summary>
		public StatisticianNetworkResponseViewModel(StatsNetworkOperationResult opResult, string statisticianRequestId) 
		{
			StatisticianRequestIdentification = statisticianRequestId;
			ResponseCode = Translate(opResult.ResultType);

			if (opResult.ResultType == StatsNetworkOperationResultType.Success)
			{
				WasSuccessful = true;
				StatisticianId = opResult.StatisticianId;
				StatisticianFirstName = opResult.StatisticianFirstName;
				StatisticianSecondName = opResult.StatisticianSecondName;
			}
			else
			{
				WasSuccessful = false;

				// Only three failure types get a localized prefix. UnsepcifiedError gets none, so
				// its ErrorMessage is just the description.
				if (opResult.ResultType == StatsNetworkOperationResultType.StatisticianIsNotFoundOnNetwork)
					ErrorMessage = Resources.StatsNetwork_StatistitianIsNotRegistered;
				else if (opResult.ResultType == StatsNetworkOperationResultType.UnableToRegister)
					ErrorMessage = Resources.StatsNetwork_StatistitianRegistrationFailed;
				else if (opResult.ResultType == StatsNetworkOperationResultType.ServiceIsNotReachable)
					ErrorMessage = Resources.StatsNetwork_ServiceIsUnavailable;

				// The description is appended with no separator, for example the not-registered
				// text directly followed by the description. C# concatenation of two nulls gives
				// an empty string, so ErrorMessage is never null on failure.
				ErrorMessage += opResult.OperationResultDescription;
			}
		}

		/// <summary>
		/// Maps each operation result type one-to-one onto a response code. An unknown value throws
		/// ArgumentOutOfRangeException, which escapes the constructor and, through it, Verify.
		/// </summary>
		private static StatisticianNetworkResponseCode Translate(StatsNetworkOperationResultType value)
		{
			switch (value)
			{
				case StatsNetworkOperationResultType.Success:
					return StatisticianNetworkResponseCode.Success;
				case StatsNetworkOperationResultType.UnsepcifiedError:
					return StatisticianNetworkResponseCode.UnspecifiedError;
				case StatsNetworkOperationResultType.ServiceIsNotReachable:
					return StatisticianNetworkResponseCode.ServiceIsNotReachable;
				case StatsNetworkOperationResultType.StatisticianIsNotFoundOnNetwork:
					return StatisticianNetworkResponseCode.StatisticianIsNotFoundOnNetwork;
				case StatsNetworkOperationResultType.UnableToRegister:
					return StatisticianNetworkResponseCode.UnableToRegister;
				default:
					throw new ArgumentOutOfRangeException("value", value, null);
			}
		}
	}
}

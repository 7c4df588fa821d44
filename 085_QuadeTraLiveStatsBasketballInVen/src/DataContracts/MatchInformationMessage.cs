/*
 * Carries match setup details as the "matchInformation" message type, split into competition,
 * venue, league, match and pool parts. The constructor creates every part, and Clone copies each
 * part through its own Clone. Update passes game details to the competition, match and venue
 * parts; league and pool keep whatever values they already hold.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.GameSetup;
using QuadeTra.LiveStats.InVenueFeed.DataContracts;
using QuadeTra.LiveStats.InVenueFeed.Serialization.Attributes;

namespace QuadeTra.LiveStats.Basketball.InVenueFeed.DataContracts;

[DataContract]
[MessageType("matchInformation")]
[KnownType(typeof(MatchInformationMessageCompetition))]
[KnownType(typeof(MatchInformationMessageVenue))]
[KnownType(typeof(MatchInformationMessageLeague))]
[KnownType(typeof(MatchInformationMessageMatch))]
[KnownType(typeof(MatchInformationMessagePool))]
public class MatchInformationMessage : MessageBase
{
	[DataMember(Name = "competition")]
	public MatchInformationMessageCompetition Competition { get; set; }

	[DataMember(Name = "venue")]
	public MatchInformationMessageVenue Venue { get; set; }

	[DataMember(Name = "league")]
	public MatchInformationMessageLeague League { get; set; }

	[DataMember(Name = "match")]
	public MatchInformationMessageMatch Match { get; set; }

	[DataMember(Name = "pool")]
	public MatchInformationMessagePool Pool { get; set; }

	/// <summary>
	/// Every part exists from the start, which Update depends on because it calls into three of
	/// them without null checks.
	/// </summary>
	public MatchInformationMessage()
	{
		Competition = new MatchInformationMessageCompetition();
		Venue = new MatchInformationMessageVenue();
		League = new MatchInformationMessageLeague();
		Match = new MatchInformationMessageMatch();
		Pool = new MatchInformationMessagePool();
	}

	/// <summary>
	/// A part that is null in the source stays null in the copy, and calling Update on such a copy
	/// throws if that part is competition, match or venue.
	/// </summary>
	public MatchInformationMessage Clone()
	{
		var clone = (MatchInformationMessage)MemberwiseClone();

		clone.Competition = Competition?.Clone();
		clone.Venue = Venue?.Clone();
		clone.League = League?.Clone();
		clone.Match = Match?.Clone();
		clone.Pool = Pool?.Clone();

		return clone;
	}

	/// <summary>
	/// The three calls each write only their own object, so their order does not matter;
	/// gameDetails must not be null.
	/// </summary>
	public void Update(GeneralGameInfoDtoV2 gameDetails)
	{
		Competition.Update(gameDetails);
		Match.Update(gameDetails);
		Venue.Update(gameDetails);
	}
}

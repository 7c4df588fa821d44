/*
 * Defines the shapes of the live statistics feed messages as plain classes with no logic. Each
 * DataMember Name fixes the key a property is read from and written to. Top-level messages derive
 * from MessageBase, and all of them except ScheduleMessage carry a MessageType attribute with a
 * tag such as "playbyplay". Nested classes (teams, players, venues, officials, actions, scores)
 * hang off those messages as single objects or arrays. Player and team statistics share one
 * abstract base, so a key added there appears in both. Renaming a C# property does not change the
 * wire, but editing a Name string changes the key, and existing senders and readers then stop
 * matching.
 */
namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Volleyball.Feed.DataContracts.Messages {

   /// <summary>
   /// matchStatistics used in Competition
   /// </summary>
   [System.Runtime.Serialization.DataContractAttribute()]
   public abstract class CompetitionStatisticsMessageStatistics {

       /// <summary>
       /// Abstract base holding the counters shared by the player rows and the team statistics
       /// block. It is itself a data contract, so its members are serialized as part of each
       /// derived type. With DataContractSerializer, base members are written before derived ones,
       /// and members without an Order are alphabetical within each level. Every key has an "s"
       /// prefix. Because only DataMember members take part, a new property without the attribute
       /// is silently left out of the payload. Int and double members read as 0 when their key is
       /// absent.
       /// </summary>
       [System.Runtime.Serialization.DataMemberAttribute(Name="sAssists")]
      public int Assists { get; set; }

       [System.Runtime.Serialization.DataMemberAttribute(Name="sBlocks")]
      public int Blocks { get; set; }

       [System.Runtime.Serialization.DataMemberAttribute(Name="sBlocksReceived")]
      public int BlocksReceived { get; set; }

       /// <summary>
       /// ReboundsTotal is stored as received and not summed from the offensive and defensive
       /// lines. If ReboundsOffensive is 3 and ReboundsDefensive is 4, nothing here checks or
       /// forces a total of 7.
       /// </summary>
       [System.Runtime.Serialization.DataMemberAttribute(Name="sReboundsTotal")]
      public int ReboundsTotal { get; set; }

       [System.Runtime.Serialization.DataMemberAttribute(Name="sReboundsOffensive")]
      public int ReboundsOffensive { get; set; }

       [System.Runtime.Serialization.DataMemberAttribute(Name="sReboundsDefensive")]
      public int ReboundsDefensive { get; set; }

       /// <summary>
       /// FoulsTotal likewise stands alone: the personal and offensive foul counts beside it are
       /// not added into it anywhere in these types.
       /// </summary>
       [System.Runtime.Serialization.DataMemberAttribute(Name="sFoulsTotal")]
      public int FoulsTotal { get; set; }

       [System.Runtime.Serialization.DataMemberAttribute(Name="sFoulsPersonal")]
      public int FoulsPersonal { get; set; }

       [System.Runtime.Serialization.DataMemberAttribute(Name="sFoulsOffensive")]
      public int FoulsOffensive { get; set; }

       [System.Runtime.Serialization.DataMemberAttribute(Name="sFoulsOn")]
      public int FoulsOn { get; set; }

       /// <summary>
       /// Games is a plain count taken as sent. An absent key reads as 0, which cannot be told
       /// apart from a real zero.
       /// </summary>
       [System.Runtime.Serialization.DataMemberAttribute(Name="sGames")]
      public int Games { get; set; }

       [System.Runtime.Serialization.DataMemberAttribute(Name="sSteals")]
      public int Steals { get; set; }

       [System.Runtime.Serialization.DataMemberAttribute(Name="sTurnovers")]
      public int Turnovers { get; set; }

       [System.Runtime.Serialization.DataMemberAttribute(Name="sTwoPointersMade")]
      public int TwoPointersMade { get; set; }

       [System.Runtime.Serialization.DataMemberAttribute(Name="sTwoPointersAttempted")]
      public int TwoPointersAttempted { get; set; }

       [System.Runtime.Serialization.DataMemberAttribute(Name="sThreePointersMade")]
      public int ThreePointersMade { get; set; }

       [System.Runtime.Serialization.DataMemberAttribute(Name="sThreePointersAttempted")]
      public int ThreePointersAttempted { get; set; }

       /// <summary>
       /// Points is not derived from the made counts. For example, 4 two-pointers, 2 three-pointers
       /// and 3 free throws would give 17 by arithmetic, but this property holds only what the
       /// sender wrote.
       /// </summary>
       [System.Runtime.Serialization.DataMemberAttribute(Name="sPoints")]
      public int Points { get; set; }

       /// <summary>
       /// Minutes is a double, so fractional playing time survives the round trip. Its unit and
       /// precision are whatever the sender uses.
       /// </summary>
       [System.Runtime.Serialization.DataMemberAttribute(Name="sMinutes")]
      public double Minutes { get; set; }

       [System.Runtime.Serialization.DataMemberAttribute(Name="sFreeThrowsMade")]
      public int FreeThrowsMade { get; set; }

       [System.Runtime.Serialization.DataMemberAttribute(Name="sFreeThrowsAttempted")]
      public int FreeThrowsAttempted { get; set; }

       /// <summary>
       /// Attempts and makes are independent fields. For 5 made of 10 attempted,
       /// FieldGoalsPercentage is not computed here, so the stored percentage may be 50, 0.5 or
       /// anything else the sender supplied.
       /// </summary>
       [System.Runtime.Serialization.DataMemberAttribute(Name="sFieldGoalsAttempted")]
      public int FieldGoalsAttempted { get; set; }

       [System.Runtime.Serialization.DataMemberAttribute(Name="sFieldGoalsMade")]
      public int FieldGoalsMade { get; set; }

       /// <summary>
       /// Efficiency is a double carried as sent, and no formula over the other counters is applied
       /// in these types.
       /// </summary>
       [System.Runtime.Serialization.DataMemberAttribute(Name="sEfficiency")]
      public double Efficiency { get; set; }

       /// <summary>
       /// Each of the four percentage fields is independent of its made and attempted pair. A
       /// maintainer adding derived values must compute them elsewhere, since these classes hold
       /// data only.
       /// </summary>
       [System.Runtime.Serialization.DataMemberAttribute(Name="sFieldGoalsPercentage")]
      public double FieldGoalsPercentage { get; set; }

       [System.Runtime.Serialization.DataMemberAttribute(Name="sFreeThrowsPercentage")]
      public double FreeThrowsPercentage { get; set; }

       [System.Runtime.Serialization.DataMemberAttribute(Name="sThreePointersPercentage")]
      public double ThreePointersPercentage { get; set; }

       [System.Runtime.Serialization.DataMemberAttribute(Name="sTwoPointersPercentage")]
      public double TwoPointersPercentage { get; set; }
   }

   /// <summary>
   /// team used in competitionStatistics message payload
   /// </summary>
   [System.Runtime.Serialization.DataContractAttribute()]
   public class CompetitionStatisticsMessageTeam {

       /// <summary>
       /// One team block in the competition statistics payload: identity fields plus a team
       /// statistics object and an array of player rows. TeamNumber and TeamId are separate ints
       /// and both default to 0 when absent.
       /// </summary>
       [System.Runtime.Serialization.DataMemberAttribute(Name="teamNumber")]
      public int TeamNumber { get; set; }

       /// <summary>
       /// TeamName is null when the key is missing, so callers formatting names must allow for
       /// that.
       /// </summary>
       [System.Runtime.Serialization.DataMemberAttribute(Name="teamName")]
      public string TeamName { get; set; }

       [System.Runtime.Serialization.DataMemberAttribute(Name="teamId")]
      public int TeamId { get; set; }

       /// <summary>
       /// Typed as the empty concrete subclass rather than the abstract base because a deserializer
       /// must instantiate a concrete type. The team row therefore carries exactly the base
       /// counters and nothing more. A missing key leaves this null.
       /// </summary>
       [System.Runtime.Serialization.DataMemberAttribute(Name="statistics")]
      public CompetitionStatisticsMessageTeamStatistics Statistics { get; set; }

       /// <summary>
       /// Null when the key is absent and an empty array for []. Readers must check for null before
       /// iterating.
       /// </summary>
       [System.Runtime.Serialization.DataMemberAttribute(Name="players")]
      public CompetitionStatisticsMessageTeamPlayer[] Players { get; set; }
   }

   /// <summary>
   /// player used in competitionStatistics message payload
   /// </summary>
   [System.Runtime.Serialization.DataContractAttribute()]
   public class CompetitionStatisticsMessageTeamPlayer : CompetitionStatisticsMessageStatistics {

       /// <summary>
       /// Player rows add identity fields and PlusMinusPoints on top of the inherited counters.
       /// PlusMinusPoints is a double taken as sent.
       /// </summary>
       [System.Runtime.Serialization.DataMemberAttribute(Name="sPlusMinusPoints")]
      public double PlusMinusPoints { get; set; }

       /// <summary>
       /// Shares the key "pno" with PlayByPlayAction.Pno, but here it is a plain int that reads as
       /// 0 when absent, whereas the action's copy is nullable.
       /// </summary>
       [System.Runtime.Serialization.DataMemberAttribute(Name="pno")]
      public int Pno { get; set; }

       /// <summary>
       /// PersonId is a separate int key from Pno, so a player row carries two numeric identifiers
       /// that these types never cross-check.
       /// </summary>
       [System.Runtime.Serialization.DataMemberAttribute(Name="personId")]
      public int PersonId { get; set; }

       [System.Runtime.Serialization.DataMemberAttribute(Name="familyName")]
      public string FamilyName { get; set; }

       [System.Runtime.Serialization.DataMemberAttribute(Name="firstName")]
      public string FirstName { get; set; }
   }

   /// <summary>
   /// teamStatistics used in competitionStatistics message payload
   /// </summary>
   [System.Runtime.Serialization.DataContractAttribute()]
   public class CompetitionStatisticsMessageTeamStatistics : CompetitionStatisticsMessageStatistics {
   }

   /// <summary>
   /// logo used in competition message payload
   /// </summary>
   [System.Runtime.Serialization.DataContractAttribute()]
   public class Logo {

       /// <summary>
       /// Size, byte count, pixel dimensions and URL of one image. The same Size type also keys the
       /// dictionary in MatchInformationMessageCompetition.Logo, so an entry has both a key and its
       /// own Size value, and nothing here keeps the two equal.
       /// </summary>
       [System.Runtime.Serialization.DataMemberAttribute(Name="size")]
      public Size Size { get; set; }

       [System.Runtime.Serialization.DataMemberAttribute(Name="bytes")]
      public int Bytes { get; set; }

       [System.Runtime.Serialization.DataMemberAttribute(Name="width")]
      public int Width { get; set; }

       [System.Runtime.Serialization.DataMemberAttribute(Name="height")]
      public int Height { get; set; }

       /// <summary>
       /// Url is plain text, and no check that it is well formed is made on read.
       /// </summary>
       [System.Runtime.Serialization.DataMemberAttribute(Name="url")]
      public string Url { get; set; }
   }

   /// <summary>
   /// Match metadata, contains fixed data
   /// </summary>
   [System.Runtime.Serialization.DataContractAttribute()]
   [QuadeTra.LiveStats.InVenueFeed.Serialization.Attributes.MessageType("matchInformation")]
   public class MatchInformationMessage :
       QuadeTra.LiveStats.InVenueFeed.DataContracts.MessageBase {

       /// <summary>
       /// Groups the fixed facts of one match into five sub-objects plus free-text notes. Each
       /// sub-object is null whenever its key is missing, so every access needs a null check.
       /// </summary>
       [System.Runtime.Serialization.DataMemberAttribute(Name="competition")]
      public MatchInformationMessageCompetition Competition { get; set; }

       [System.Runtime.Serialization.DataMemberAttribute(Name="venue")]
      public MatchInformationMessageVenue Venue { get; set; }

       [System.Runtime.Serialization.DataMemberAttribute(Name="league")]
      public MatchInformationMessageLeague League { get; set; }

       [System.Runtime.Serialization.DataMemberAttribute(Name="match")]
      public MatchInformationMessageMatch Match { get; set; }

       [System.Runtime.Serialization.DataMemberAttribute(Name="pool")]
      public MatchInformationMessagePool Pool { get; set; }

       /// <summary>
       /// Both the property and its key keep the underscore ("match_notes"), unlike the camelCase
       /// keys around it. Changing either spelling would stop existing payloads matching.
       /// </summary>
       [System.Runtime.Serialization.DataMemberAttribute(Name="match_notes")]
      public string[] Match_Notes { get; set; }
   }

   /// <summary>
   /// competition used in competition message payload
   /// </summary>
   [System.Runtime.Serialization.DataContractAttribute()]
   public class MatchInformationMessageCompetition {

       /// <summary>
       /// A public field, not a property. DataMember applies to fields as well, so it is serialized
       /// the same way as its neighbours. Being a dictionary keyed by Size, it holds at most one
       /// logo per size.
       /// </summary>
       [System.Runtime.Serialization.DataMemberAttribute(Name="logo")]
      public System.Collections.Generic.Dictionary<Size, Logo> Logo;

       [System.Runtime.Serialization.DataMemberAttribute(Name="competitionName")]
      public string CompetitionName { get; set; }

       [System.Runtime.Serialization.DataMemberAttribute(Name="competitionAbbrev")]
      public string CompetitionAbbreviation { get; set; }

       [System.Runtime.Serialization.DataMemberAttribute(Name="competitionNameInternational")]
      public string CompetitionNameInternational { get; set; }

       [System.Runtime.Serialization.DataMemberAttribute(Name="competitionAbbrevInternational")]
      public string CompetitionAbbreviationInternational { get; set; }

       [System.Runtime.Serialization.DataMemberAttribute(Name="standard")]
      public CompetitionStandard Standard { get; set; }

       /// <summary>
       /// CompetitionId is a numeric id and ExternalId a text id kept side by side. Neither is
       /// checked for uniqueness or consistency here.
       /// </summary>
       [System.Runtime.Serialization.DataMemberAttribute(Name="competitionId")]
      public int CompetitionId { get; set; }

       [System.Runtime.Serialization.DataMemberAttribute(Name="externalId")]
      public string ExternalId { get; set; }

       [System.Runtime.Serialization.DataMemberAttribute(Name="twitter")]
      public string Twitter { get; set; }

       [System.Runtime.Serialization.DataMemberAttribute(Name="gender")]
      public CompetitionGender Gender { get; set; }

       /// <summary>
       /// Year reads as 0 when absent.
       /// </summary>
       [System.Runtime.Serialization.DataMemberAttribute(Name="year")]
      public int Year { get; set; }

       [System.Runtime.Serialization.DataMemberAttribute(Name="ageGroup")]
      public CompetitionAgeGroup AgeGroup { get; set; }
   }

   /// <summary>
   /// league used in Match Information message payload
   /// </summary>
   [System.Runtime.Serialization.DataContractAttribute()]
   public class MatchInformationMessageLeague {

       /// <summary>
       /// League identity in local and international forms, plus country given in two code fields
       /// and a name. All are independent strings, so they can disagree.
       /// </summary>
       [System.Runtime.Serialization.DataMemberAttribute(Name="leagueName")]
      public string LeagueName { get; set; }

       [System.Runtime.Serialization.DataMemberAttribute(Name="leagueAbbrev")]
      public string LeagueAbbreviation { get; set; }

       [System.Runtime.Serialization.DataMemberAttribute(Name="leagueNameInternational")]
      public string LeagueNameInternational { get; set; }

       [System.Runtime.Serialization.DataMemberAttribute(Name="leagueAbbrevInternational")]
      public string LeagueAbbreviationInternational { get; set; }

       /// <summary>
       /// LeagueId is an int defaulting to 0, while ExternalId beside it is text and defaults to
       /// null.
       /// </summary>
       [System.Runtime.Serialization.DataMemberAttribute(Name="leagueId")]
      public int LeagueId { get; set; }

       [System.Runtime.Serialization.DataMemberAttribute(Name="externalId")]
      public string ExternalId { get; set; }

       [System.Runtime.Serialization.DataMemberAttribute(Name="countryCode")]
      public string CountryCode { get; set; }

       [System.Runtime.Serialization.DataMemberAttribute(Name="countryCodeIOC")]
      public string CountryCodeIoc { get; set; }

       [System.Runtime.Serialization.DataMemberAttribute(Name="country")]
      public string Country { get; set; }

       [System.Runtime.Serialization.DataMemberAttribute(Name="geographicRegion")]
      public LeagueGeographicRegion GeographicRegion { get; set; }
   }

   /// <summary>
   /// match in Match Information message payload
   /// </summary>
   [System.Runtime.Serialization.DataContractAttribute()]
   public class MatchInformationMessageMatch {

       /// <summary>
       /// MatchTime is kept as a string with no parsing. Timezone handling belongs to whoever reads
       /// it; the venue's Timezone string is not applied here.
       /// </summary>
       [System.Runtime.Serialization.DataMemberAttribute(Name="matchTime")]
      public string MatchTime { get; set; }

       [System.Runtime.Serialization.DataMemberAttribute(Name="matchName")]
      public string MatchName { get; set; }

       [System.Runtime.Serialization.DataMemberAttribute(Name="matchNumber")]
      public int MatchNumber { get; set; }

       [System.Runtime.Serialization.DataMemberAttribute(Name="phaseName")]
      public string PhaseName { get; set; }

       /// <summary>
       /// This PoolNumber and MatchInformationMessagePool.PoolNumber are read independently from
       /// separate keys, so nothing stops them holding different values.
       /// </summary>
       [System.Runtime.Serialization.DataMemberAttribute(Name="poolNumber")]
      public int PoolNumber { get; set; }

       [System.Runtime.Serialization.DataMemberAttribute(Name="roundDescription")]
      public string RoundDescription { get; set; }

       /// <summary>
       /// RoundNumber is text, although MatchNumber and PoolNumber are ints.
       /// ScheduleMessageMatch.RoundNumber is text too.
       /// </summary>
       [System.Runtime.Serialization.DataMemberAttribute(Name="roundNumber")]
      public string RoundNumber { get; set; }

       [System.Runtime.Serialization.DataMemberAttribute(Name="matchType")]
      public MatchType MatchType { get; set; }

       [System.Runtime.Serialization.DataMemberAttribute(Name="twitterHashtag")]
      public string TwitterHashtag { get; set; }

       [System.Runtime.Serialization.DataMemberAttribute(Name="matchId")]
      public int MatchId { get; set; }

       [System.Runtime.Serialization.DataMemberAttribute(Name="externalId")]
      public string ExternalId { get; set; }

       /// <summary>
       /// The JsonConverter attribute is honoured only by Json.NET. DataContractSerializer ignores
       /// it and uses its own bool handling, so the input forms accepted for this key depend on
       /// which serializer reads the message.
       /// </summary>
       [System.Runtime.Serialization.DataMemberAttribute(Name="inConference")]
       [Newtonsoft.Json.JsonConverter(typeof(QuadeTra.LiveStats.Core.Serialization.BooleanJsonConverter))]
      public bool InConference { get; set; }
   }

   /// <summary>
   /// pool used in Match Information message payload
   /// </summary>
   [System.Runtime.Serialization.DataContractAttribute()]
   public class MatchInformationMessagePool {

       [System.Runtime.Serialization.DataMemberAttribute(Name="poolName")]
      public string PoolName { get; set; }

       [System.Runtime.Serialization.DataMemberAttribute(Name="poolNumber")]
      public int PoolNumber { get; set; }

       [System.Runtime.Serialization.DataMemberAttribute(Name="externalId")]
      public string ExternalId { get; set; }
   }

   /// <summary>
   /// venue used in Match Information message payload
   /// </summary>
   [System.Runtime.Serialization.DataContractAttribute()]
   public class MatchInformationMessageVenue {

       /// <summary>
       /// Venue identity, location and capacity. VenueId is a string here, while
       /// ScheduleMessageMatch.VenueId is an int, so matching a schedule entry to this venue needs
       /// a conversion.
       /// </summary>
       [System.Runtime.Serialization.DataMemberAttribute(Name="venueName")]
      public string VenueName { get; set; }

       [System.Runtime.Serialization.DataMemberAttribute(Name="venueCode")]
      public string VenueCode { get; set; }

       [System.Runtime.Serialization.DataMemberAttribute(Name="venueNickname")]
      public string VenueNickname { get; set; }

       [System.Runtime.Serialization.DataMemberAttribute(Name="venueId")]
      public string VenueId { get; set; }

       /// <summary>
       /// Same split as InConference: the custom converter applies under Json.NET only, not under
       /// DataContractSerializer.
       /// </summary>
       [System.Runtime.Serialization.DataMemberAttribute(Name="isNeutralVenue")]
       [Newtonsoft.Json.JsonConverter(typeof(QuadeTra.LiveStats.Core.Serialization.BooleanJsonConverter))]
      public bool IsNeutralVenue { get; set; }

       [System.Runtime.Serialization.DataMemberAttribute(Name="venueNameInternational")]
      public string VenueNameInternational { get; set; }

       [System.Runtime.Serialization.DataMemberAttribute(Name="venueCodeInternational")]
      public string VenueCodeInternational { get; set; }

       [System.Runtime.Serialization.DataMemberAttribute(Name="venueNicknameInternational")]
      public string VenueNicknameInternational { get; set; }

       [System.Runtime.Serialization.DataMemberAttribute(Name="externalId")]
      public string ExternalId { get; set; }

       [System.Runtime.Serialization.DataMemberAttribute(Name="countryCode")]
      public string CountryCode { get; set; }

       [System.Runtime.Serialization.DataMemberAttribute(Name="countryCodeIOC")]
      public string CountryCodeIoc { get; set; }

       [System.Runtime.Serialization.DataMemberAttribute(Name="country")]
      public string Country { get; set; }

       [System.Runtime.Serialization.DataMemberAttribute(Name="suburb")]
      public string Suburb { get; set; }

       /// <summary>
       /// Latitude and Longitude are non-nullable doubles. A missing key gives 0,0, which cannot be
       /// told apart from a real point at that position.
       /// </summary>
       [System.Runtime.Serialization.DataMemberAttribute(Name="latitude")]
      public double Latitude { get; set; }

       [System.Runtime.Serialization.DataMemberAttribute(Name="longitude")]
      public double Longitude { get; set; }

       [System.Runtime.Serialization.DataMemberAttribute(Name="surfaceName")]
      public string SurfaceName { get; set; }

       /// <summary>
       /// SeatingCapacity reads as 0 when absent.
       /// </summary>
       [System.Runtime.Serialization.DataMemberAttribute(Name="seatingCapacity")]
      public int SeatingCapacity { get; set; }

       [System.Runtime.Serialization.DataMemberAttribute(Name="timezone")]
      public string Timezone { get; set; }
   }

   /// <summary>
   /// Message with information of the team officials, operators
   /// </summary>
   [System.Runtime.Serialization.DataContractAttribute()]
   [QuadeTra.LiveStats.InVenueFeed.Serialization.Attributes.MessageType("officials")]
   public class OfficialsMessage :
       QuadeTra.LiveStats.InVenueFeed.DataContracts.MessageBase {

       /// <summary>
       /// OfficialsMessage declares its own MessageId under the key "messageId"; SetupMessage
       /// declares an identical member. The two arrays below are null when their keys are missing
       /// and empty for [].
       /// </summary>
       [System.Runtime.Serialization.DataMemberAttribute(Name="messageId")]
      public int MessageId { get; set; }

       [System.Runtime.Serialization.DataMemberAttribute(Name="officials")]
      public OfficialsMessageOfficial[] Officials { get; set; }

       [System.Runtime.Serialization.DataMemberAttribute(Name="operators")]
      public OfficialsMessageOperator[] Operators { get; set; }
   }

   /// <summary>
   /// official used in officials message payload
   /// </summary>
   [System.Runtime.Serialization.DataContractAttribute()]
   public class OfficialsMessageOfficial {

       /// <summary>
       /// Official and operator rows have the same members except for the Type property's type.
       /// They are separate classes, so a field added to one does not appear in the other.
       /// </summary>
       [System.Runtime.Serialization.DataMemberAttribute(Name="personId")]
      public int PersonId { get; set; }

       [System.Runtime.Serialization.DataMemberAttribute(Name="familyName")]
      public string FamilyName { get; set; }

       [System.Runtime.Serialization.DataMemberAttribute(Name="firstName")]
      public string FirstName { get; set; }

       /// <summary>
       /// The key keeps the capitalised spelling "TVName" exactly as written, unlike the camelCase
       /// keys beside it.
       /// </summary>
       [System.Runtime.Serialization.DataMemberAttribute(Name="TVName")]
      public string TvName { get; set; }

       [System.Runtime.Serialization.DataMemberAttribute(Name="nickName")]
      public string NickName { get; set; }

       [System.Runtime.Serialization.DataMemberAttribute(Name="externalId")]
      public string ExternalId { get; set; }

       [System.Runtime.Serialization.DataMemberAttribute(Name="nationalityCode")]
      public string NationalityCode { get; set; }

       [System.Runtime.Serialization.DataMemberAttribute(Name="nationalityCodeIOC")]
      public string NationalityCodeIoc { get; set; }

       [System.Runtime.Serialization.DataMemberAttribute(Name="nationality")]
      public string Nationality { get; set; }

       /// <summary>
       /// Type uses RefereeType, whereas OfficialsMessageOperator.Type uses OperatorType.
       /// </summary>
       [System.Runtime.Serialization.DataMemberAttribute(Name="type")]
      public RefereeType Type { get; set; }
   }

   /// <summary>
   /// operator used in officials message payload
   /// </summary>
   [System.Runtime.Serialization.DataContractAttribute()]
   public class OfficialsMessageOperator {

       /// <summary>
       /// Operator rows mirror OfficialsMessageOfficial field for field, with the key spellings,
       /// including "TVName", repeated exactly.
       /// </summary>
       [System.Runtime.Serialization.DataMemberAttribute(Name="personId")]
      public int PersonId { get; set; }

       [System.Runtime.Serialization.DataMemberAttribute(Name="familyName")]
      public string FamilyName { get; set; }

       [System.Runtime.Serialization.DataMemberAttribute(Name="firstName")]
      public string FirstName { get; set; }

       [System.Runtime.Serialization.DataMemberAttribute(Name="TVName")]
      public string TvName { get; set; }

       [System.Runtime.Serialization.DataMemberAttribute(Name="nickName")]
      public string NickName { get; set; }

       [System.Runtime.Serialization.DataMemberAttribute(Name="externalId")]
      public string ExternalId { get; set; }

       [System.Runtime.Serialization.DataMemberAttribute(Name="nationalityCode")]
      public string NationalityCode { get; set; }

       [System.Runtime.Serialization.DataMemberAttribute(Name="nationalityCodeIOC")]
      public string NationalityCodeIoc { get; set; }

       [System.Runtime.Serialization.DataMemberAttribute(Name="nationality")]
      public string Nationality { get; set; }

       /// <summary>
       /// OperatorType distinguishes operator kinds, in the same way RefereeType does for
       /// officials.
       /// </summary>
       [System.Runtime.Serialization.DataMemberAttribute(Name="type")]
      public OperatorType Type { get; set; }
   }

   /// <summary>
   /// The incoming 'Parameters' message is an interface for changing the message feed parameters.
   /// </summary>
   [System.Runtime.Serialization.DataContractAttribute()]
   [QuadeTra.LiveStats.InVenueFeed.Serialization.Attributes.MessageType("parameters")]
   public class ParametersMessage :
       QuadeTra.LiveStats.InVenueFeed.DataContracts.MessageBase {

       /// <summary>
       /// Types is a single string, not an array; splitting or interpreting it is left to the code
       /// that reads the message.
       /// </summary>
       [System.Runtime.Serialization.DataMemberAttribute(Name="types")]
      public string Types { get; set; }

       /// <summary>
       /// Nullable with EmitDefaultValue=false, so null is omitted on write and a missing key stays
       /// null on read. "Not given" is therefore distinct from 0: a payload without the key yields
       /// null, while "fromMessageId":0 yields 0 and is written back out because 0 is not null.
       /// </summary>
       [System.Runtime.Serialization.DataMemberAttribute(Name="fromMessageId", EmitDefaultValue=false, IsRequired=false)]
      public System.Nullable<int> FromMessageId { get; set; }

       /// <summary>
       /// A plain int with EmitDefaultValue=false. A value of 0 is dropped on write and a missing
       /// key reads back as 0, so here 0 and "absent" are the same thing, unlike FromMessageId.
       /// </summary>
       [System.Runtime.Serialization.DataMemberAttribute(Name="playbyplayOnConnect", EmitDefaultValue=false, IsRequired=false)]
      public int PlayByPlayOnConnect { get; set; }
   }

   /// <summary>
   /// Box score for one game set: the set number and type, an array of player stat rows and one
   /// team row. Like PlayByPlayAction, it implements IIdentifiableByGameSet and carries GameSet.
   /// </summary>
   [System.Runtime.Serialization.DataContractAttribute()]
   public class PeriodBoxScore : IIdentifiableByGameSet {

       /// <summary>
       /// The key here is camelCase "gameSet". PlayByPlayAction uses the all-lowercase "gameset"
       /// for the same property name, so the two keys must not be unified without changing every
       /// payload.
       /// </summary>
       [System.Runtime.Serialization.DataMemberAttribute(Name="gameSet")]
      public int GameSet { get; set; }

       [System.Runtime.Serialization.DataMemberAttribute(Name="gameSetType")]
      public GameSetType GameSetType { get; set; }

       /// <summary>
       /// Players is null when the key is missing and empty for [].
       /// </summary>
       [System.Runtime.Serialization.DataMemberAttribute(Name="players")]
      public BoxScoreMessagePlayerStats[] Players { get; set; }

       [System.Runtime.Serialization.DataMemberAttribute(Name="team")]
      public BoxScoreMessageTeamStats Team { get; set; }
   }

   /// <summary>
   /// One entry in the action log. Several members use EmitDefaultValue=false, so a written action
   /// omits team, player, official, subtype, qualifiers and value when they hold their defaults.
   /// The core fields, zones, side and both scores are always written.
   /// </summary>
   [System.Runtime.Serialization.DataContractAttribute()]
   public class PlayByPlayAction : IIdentifiableByGameSet {

       [System.Runtime.Serialization.DataMemberAttribute(Name="actionNumber")]
      public int ActionNumber { get; set; }

       /// <summary>
       /// Nullable, so an action tied to no team has null here, is written without the key, and
       /// reads back as null. This keeps "no team" distinct from team 0; Pno and OfficialId follow
       /// the same rule.
       /// </summary>
       [System.Runtime.Serialization.DataMemberAttribute(Name="teamNumber", EmitDefaultValue=false)]
      public System.Nullable<int> TeamNumber { get; set; }

       [System.Runtime.Serialization.DataMemberAttribute(Name="pno", EmitDefaultValue=false)]
      public System.Nullable<int> Pno { get; set; }

       [System.Runtime.Serialization.DataMemberAttribute(Name="timeActual")]
      public string TimeActual { get; set; }

       /// <summary>
       /// The key is all lowercase "gameset". DataContractSerializer matches names exactly, so a
       /// payload using "gameSet" would leave this at 0.
       /// </summary>
       [System.Runtime.Serialization.DataMemberAttribute(Name="gameset")]
      public int GameSet { get; set; }

       [System.Runtime.Serialization.DataMemberAttribute(Name="gameSetType")]
      public GameSetType GameSetType { get; set; }

       [System.Runtime.Serialization.DataMemberAttribute(Name="actionType")]
      public ActionType ActionType { get; set; }

       /// <summary>
       /// Success is an int rather than a bool, and reads as 0 when absent.
       /// </summary>
       [System.Runtime.Serialization.DataMemberAttribute(Name="success")]
      public int Success { get; set; }

       /// <summary>
       /// SubType is not nullable yet has EmitDefaultValue=false. Whenever it holds its type's
       /// default value, it is dropped on write and comes back as that same default on read, so the
       /// round trip is lossless.
       /// </summary>
       [System.Runtime.Serialization.DataMemberAttribute(Name="subType", EmitDefaultValue=false)]
      public ActionSubType SubType { get; set; }

       /// <summary>
       /// A null array is omitted on write. An empty array is not the default, so it is still
       /// written, as [].
       /// </summary>
       [System.Runtime.Serialization.DataMemberAttribute(Name="qualifiers", EmitDefaultValue=false)]
      public ActionQualifier[] Qualifiers { get; set; }

       /// <summary>
       /// Value is free text and is omitted when null.
       /// </summary>
       [System.Runtime.Serialization.DataMemberAttribute(Name="value", EmitDefaultValue=false)]
      public string Value { get; set; }

       [System.Runtime.Serialization.DataMemberAttribute(Name="previousAction")]
      public int PreviousAction { get; set; }

       [System.Runtime.Serialization.DataMemberAttribute(Name="officialId", EmitDefaultValue=false)]
      public System.Nullable<int> OfficialId { get; set; }

       /// <summary>
       /// StartingZone and EndingZone are doubles that are always written and read as 0 when
       /// absent.
       /// </summary>
       [System.Runtime.Serialization.DataMemberAttribute(Name="startingZone")]
      public double StartingZone { get; set; }

       [System.Runtime.Serialization.DataMemberAttribute(Name="endingZone")]
      public double EndingZone { get; set; }

       [System.Runtime.Serialization.DataMemberAttribute(Name="side")]
      public ActionSide Side { get; set; }

       /// <summary>
       /// Score1 and Score2 are always written, even when 0. They are the scores carried with this
       /// action and are not linked to the Score class in this namespace.
       /// </summary>
       [System.Runtime.Serialization.DataMemberAttribute(Name="score1")]
      public int Score1 { get; set; }

       [System.Runtime.Serialization.DataMemberAttribute(Name="score2")]
      public int Score2 { get; set; }
   }

   /// <summary>
   /// Wraps a batch of actions under the "playbyplay" tag. The array keeps the order it arrived in,
   /// and nothing here sorts by ActionNumber or removes duplicates.
   /// </summary>
   [System.Runtime.Serialization.DataContractAttribute()]
   [QuadeTra.LiveStats.InVenueFeed.Serialization.Attributes.MessageType("playbyplay")]
   public class PlayByPlayMessage :
       QuadeTra.LiveStats.InVenueFeed.DataContracts.MessageBase {

       [System.Runtime.Serialization.DataMemberAttribute(Name="actions")]
      public PlayByPlayAction[] Actions { get; set; }
   }

   /// <summary>
   /// ScheduleMessage is the only MessageBase subclass here without a MessageType attribute. Its
   /// property name ScheduledMatches differs from its key "matches".
   /// </summary>
   [System.Runtime.Serialization.DataContractAttribute()]
   public class ScheduleMessage : QuadeTra.LiveStats.InVenueFeed.DataContracts.MessageBase {

       [System.Runtime.Serialization.DataMemberAttribute(Name="matches")]
      public ScheduleMessageMatch[] ScheduledMatches { get; set; }
   }

   /// <summary>
   /// One side of a scheduled match. IsHomeCompetitor and IsDrawn are ints rather than bools, so
   /// readers test their integer values, and both read as 0 when absent.
   /// </summary>
   [System.Runtime.Serialization.DataContractAttribute()]
   public class ScheduleMessageCompetitor {

       [System.Runtime.Serialization.DataMemberAttribute(Name="teamId")]
      public int TeamId { get; set; }

       /// <summary>
       /// Scores travel as strings and are never parsed here, so any format the sender uses passes
       /// through unchanged.
       /// </summary>
       [System.Runtime.Serialization.DataMemberAttribute(Name="scoreString")]
      public string ScoreString { get; set; }

       [System.Runtime.Serialization.DataMemberAttribute(Name="scoreSecondaryString")]
      public string ScoreSecondaryString { get; set; }

       [System.Runtime.Serialization.DataMemberAttribute(Name="isHomeCompetitor")]
      public int IsHomeCompetitor { get; set; }

       [System.Runtime.Serialization.DataMemberAttribute(Name="completionStatus")]
      public CompletionStatus CompletionStatus { get; set; }

       /// <summary>
       /// ResultPlacing reads as 0 when absent, which is indistinguishable from a sent 0.
       /// </summary>
       [System.Runtime.Serialization.DataMemberAttribute(Name="resultPlacing")]
      public int ResultPlacing { get; set; }

       [System.Runtime.Serialization.DataMemberAttribute(Name="isDrawn")]
      public int IsDrawn { get; set; }

       [System.Runtime.Serialization.DataMemberAttribute(Name="teamName")]
      public string TeamName { get; set; }

       [System.Runtime.Serialization.DataMemberAttribute(Name="teamNameInternational")]
      public string TeamNameInternational { get; set; }

       [System.Runtime.Serialization.DataMemberAttribute(Name="teamCode")]
      public string TeamCode { get; set; }

       [System.Runtime.Serialization.DataMemberAttribute(Name="teamCodeInternational")]
      public string TeamCodeInternational { get; set; }

       [System.Runtime.Serialization.DataMemberAttribute(Name="teamNickname")]
      public string TeamNickname { get; set; }

       [System.Runtime.Serialization.DataMemberAttribute(Name="teamNicknameInternational")]
      public string TeamNicknameInternational { get; set; }

       [System.Runtime.Serialization.DataMemberAttribute(Name="externalId")]
      public string ExternalId { get; set; }
   }

   [System.Runtime.Serialization.DataContractAttribute()]
   public class ScheduleMessageMatch {

       /// <summary>
       /// One scheduled match. It carries two time strings, MatchTime and MatchTimeUtc, neither of
       /// which is parsed or checked against the other.
       /// </summary>
       [System.Runtime.Serialization.DataMemberAttribute(Name="matchId")]
      public int MatchId { get; set; }

       [System.Runtime.Serialization.DataMemberAttribute(Name="matchNumber")]
      public int MatchNumber { get; set; }

       [System.Runtime.Serialization.DataMemberAttribute(Name="matchTime")]
      public string MatchTime { get; set; }

       [System.Runtime.Serialization.DataMemberAttribute(Name="matchTimeUTC")]
      public string MatchTimeUtc { get; set; }

       [System.Runtime.Serialization.DataMemberAttribute(Name="matchType")]
      public MatchType MatchType { get; set; }

       /// <summary>
       /// MatchStatus uses ScheduleMessageMatchStatus, a different type from CompletionStatus on
       /// each competitor.
       /// </summary>
       [System.Runtime.Serialization.DataMemberAttribute(Name="matchStatus")]
      public ScheduleMessageMatchStatus MatchStatus { get; set; }

       [System.Runtime.Serialization.DataMemberAttribute(Name="matchName")]
      public string MatchName { get; set; }

       [System.Runtime.Serialization.DataMemberAttribute(Name="poolNumber")]
      public int PoolNumber { get; set; }

       [System.Runtime.Serialization.DataMemberAttribute(Name="phaseName")]
      public string PhaseName { get; set; }

       [System.Runtime.Serialization.DataMemberAttribute(Name="roundNumber")]
      public string RoundNumber { get; set; }

       [System.Runtime.Serialization.DataMemberAttribute(Name="roundDescription")]
      public string RoundDescription { get; set; }

       /// <summary>
       /// VenueId is an int here, while MatchInformationMessageVenue.VenueId is a string.
       /// </summary>
       [System.Runtime.Serialization.DataMemberAttribute(Name="venueId")]
      public int VenueId { get; set; }

       [System.Runtime.Serialization.DataMemberAttribute(Name="venueName")]
      public string VenueName { get; set; }

       /// <summary>
       /// Competitors is null when the key is missing, and nothing limits how many entries it
       /// holds.
       /// </summary>
       [System.Runtime.Serialization.DataMemberAttribute(Name="competitors")]
      public ScheduleMessageCompetitor[] Competitors { get; set; }
   }

   /// <summary>
   /// Per-team running counts, identified by TeamNumber. All members are ints that read as 0 when
   /// absent, and none are range-checked here.
   /// </summary>
   [System.Runtime.Serialization.DataContractAttribute()]
   public class Score {

       [System.Runtime.Serialization.DataMemberAttribute(Name="teamNumber")]
      public int TeamNumber { get; set; }

       [System.Runtime.Serialization.DataMemberAttribute(Name="setWon")]
      public int SetWon { get; set; }

       [System.Runtime.Serialization.DataMemberAttribute(Name="matchPoints")]
      public int MatchPoints { get; set; }

       [System.Runtime.Serialization.DataMemberAttribute(Name="setPoints")]
      public int SetPoints { get; set; }

       [System.Runtime.Serialization.DataMemberAttribute(Name="timeoutsRemaining")]
      public int TimeoutsRemaining { get; set; }

       [System.Runtime.Serialization.DataMemberAttribute(Name="challengeRemaining")]
      public int ChallengeRemaining { get; set; }

       [System.Runtime.Serialization.DataMemberAttribute(Name="substitutionsRemaining")]
      public int SubstitutionsRemaining { get; set; }
   }

   /// <summary>
   /// Per-player flags for a set, plus a court position. The key "hasplayed" is all lowercase,
   /// unlike the camelCase keys beside it.
   /// </summary>
   [System.Runtime.Serialization.DataContractAttribute()]
   public class SetInformation {

       [System.Runtime.Serialization.DataMemberAttribute(Name="starter")]
      public bool Starter { get; set; }

       /// <summary>
       /// PositionOnCourt reads as 0 when absent.
       /// </summary>
       [System.Runtime.Serialization.DataMemberAttribute(Name="positionOnCourt")]
      public int PositionOnCourt { get; set; }

       [System.Runtime.Serialization.DataMemberAttribute(Name="captain")]
      public bool Captain { get; set; }

       [System.Runtime.Serialization.DataMemberAttribute(Name="libero")]
      public bool Libero { get; set; }

       [System.Runtime.Serialization.DataMemberAttribute(Name="active")]
      public bool Active { get; set; }

       [System.Runtime.Serialization.DataMemberAttribute(Name="hasplayed")]
      public bool HasPlayed { get; set; }
   }

   /// <summary>
   /// Tagged "setup", with its own MessageId under the key "messageId". Settings is null when its
   /// key is missing.
   /// </summary>
   [System.Runtime.Serialization.DataContractAttribute()]
   [QuadeTra.LiveStats.InVenueFeed.Serialization.Attributes.MessageType("setup")]
   public class SetupMessage :
       QuadeTra.LiveStats.InVenueFeed.DataContracts.MessageBase {

       [System.Runtime.Serialization.DataMemberAttribute(Name="messageId")]
      public int MessageId { get; set; }

       [System.Runtime.Serialization.DataMemberAttribute(Name="settings")]
      public SetupMessageSettings Settings { get; set; }
   }
}

/*
 * Immutable description of a team. It holds names and codes in local and international forms,
 * colors, website, win and loss counts for the competition and the conference, a TeamAdvantage and
 * an exhibition-game flag. The constructor copies each argument into a get-only property and
 * normalises only LongCode.
 */
namespace QuadeTra.LiveStats.Basketball.Domain.Events
{
    public class TeamGeneralInfo
    {
        /// <summary>
        /// Many adjacent parameters share a type, such as the four win and loss counts and the long
        /// run of name and code strings. A positional call that swaps two of them still compiles,
        /// so named arguments are the safer way to call this.
        /// </summary>
        public TeamGeneralInfo(string name,
                               string shortName,
                               string longCode,
                               string shortCode,
                               int dwhTeamId,
                               string primaryColor,
                               string secondaryColor,
                               string nameInternational,
                               string shortNameInternational,
                               string codeInternational,
                               string website,
                               int competitionWins,
                               int competitionLosses,
                               int conferenceWins,
                               int conferenceLosses,
                               TeamAdvantage teamAdvantage,
                               bool isExhibitionGame)
        {
            Name = name;
            ShortName = shortName;
            // LongCode is the one string that is never null: a null argument becomes string.Empty,
            // so a null longCode gives LongCode "". ShortCode and the other strings keep null if
            // null is passed.
            LongCode = longCode ?? string.Empty;
            ShortCode = shortCode;
            DwhTeamId = dwhTeamId;
            PrimaryColor = primaryColor;
            SecondaryColor = secondaryColor;
            NameInternational = nameInternational;
            ShortNameInternational = shortNameInternational;
            CodeInternational = codeInternational;
            Website = website;
            CompetitionWins = competitionWins;
            CompetitionLosses = competitionLosses;
            ConferenceWins = conferenceWins;
            ConferenceLosses = conferenceLosses;
            TeamAdvantage = teamAdvantage;
            IsExhibitionGame = isExhibitionGame;
        }

        public string Name { get; }
        public string ShortName { get; }
        public string LongCode { get; }
        public string ShortCode { get; }
        public int DwhTeamId { get; }
        public string PrimaryColor { get; }
        public string SecondaryColor { get; }
        public string NameInternational { get; }
        public string ShortNameInternational { get; }
        public string CodeInternational { get; }
        public string Website { get; }
        public int CompetitionWins { get; }
        public int CompetitionLosses { get; }
        public int ConferenceWins { get; }
        public int ConferenceLosses { get; }
        public TeamAdvantage TeamAdvantage { get; }
        public bool IsExhibitionGame { get; }
    }
}

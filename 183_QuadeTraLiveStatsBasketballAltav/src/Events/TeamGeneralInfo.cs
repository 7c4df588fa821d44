/*
 * Holds a team's names, codes, colors, DwhTeamId and website as read-only values set once by the
 * constructor. LongCode is the only value normalised, with a null becoming an empty string. Every
 * other string keeps null as passed.
 */
namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Events
{
    public class TeamGeneralInfo
    {
        public string Name { get; }
        public string ShortName { get; }
        public string LongCode { get; }
        public string ShortCode { get; }
        /// <summary>
        /// A plain int, so it is the only member of this type that cannot be null.
        /// </summary>
        public int DwhTeamId { get; }
        public string PrimaryColor { get; }
        public string SecondaryColor { get; }
        public string NameInternational { get; }
        public string ShortNameInternational { get; }
        public string CodeInternational { get; }
        public string Website { get; }

        public TeamGeneralInfo(
            string name, 
            string shortName, 
            string longCode, 
            string shortCode, 
            int dwhTeamId, 
            string primaryColor, 
            string secondaryColor,
            string nameInternational,
            string shortNameInternational,
            string codeInternational,
            string website)
        {
            Name = name;
            ShortName = shortName;
            // After this line LongCode is never null, so readers can use it without a null check,
            // unlike ShortCode.
            LongCode = longCode ?? string.Empty;
            ShortCode = shortCode;
            DwhTeamId = dwhTeamId;
            PrimaryColor = primaryColor;
            SecondaryColor = secondaryColor;
            NameInternational = nameInternational;
            ShortNameInternational = shortNameInternational;
            CodeInternational = codeInternational;
            Website = website;
        }
    }
}

/*
 * Serializes the game-information section. Aggregated game info and the box score are combined
 * into a GameInfo model. Its fields are then written one after another through a BytesWriter and
 * returned as a byte array. The section is purely positional, so the order of the writes and the
 * sizes passed to WriteEmpty make up the whole layout.
 */
using QuadeTra.LiveStats.IceHockey.Compatibility.Aggregators.GameInfo;
using QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Pak.Models;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.BoxScore;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Services.Publishing;

namespace QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Pak
{
    public static class PakGameInfoTranslator
    {
        public static byte[] Translate(GameInfoValue gameInfoValue, BoxScore boxScore)
        {
            // The GameInfo model derives every value from both inputs; this method only fixes
            // their order. A new field therefore belongs in the model, and its position belongs
            // here.
            var gameInfoModel = new GameInfo(gameInfoValue, boxScore);
            var bytesWriter = new BytesWriter();

            bytesWriter.WriteString(gameInfoModel.Header);
            bytesWriter.WriteChar(gameInfoModel.AwayTeam.InitialName);
            bytesWriter.WriteString(gameInfoModel.AwayTeam.ShortName);
            bytesWriter.WriteString(gameInfoModel.AwayTeam.Name);
            bytesWriter.WriteChar(gameInfoModel.HomeTeam.InitialName);
            bytesWriter.WriteString(gameInfoModel.HomeTeam.ShortName);
            bytesWriter.WriteString(gameInfoModel.HomeTeam.Name);
            bytesWriter.WriteString(gameInfoModel.AwayTeam.WinsLosses);
            bytesWriter.WriteString(gameInfoModel.HomeTeam.WinsLosses);
            bytesWriter.WriteString(gameInfoModel.AwayTeam.GoalieSeasonWinsLosses);
            bytesWriter.WriteString(gameInfoModel.HomeTeam.GoalieSeasonWinsLosses);
            bytesWriter.WriteAsShort(gameInfoModel.GoalieSubstitutionsCount);
            bytesWriter.WriteAsShort(gameInfoModel.GoalsCount);
            // Each WriteEmpty call holds a reserved gap between fields. Changing any of these
            // counts shifts every later field in the block.
            bytesWriter.WriteEmpty(2);
            bytesWriter.WriteAsShort(gameInfoModel.PowerPlaysCount);
            bytesWriter.WriteAsShort(gameInfoModel.PenaltiesCount);
            bytesWriter.WriteEmpty(4);
            bytesWriter.WriteAsShort(gameInfoModel.PeriodsCount);
            bytesWriter.WriteEmpty(4);
            bytesWriter.WriteAsShort(gameInfoModel.PeriodsCount);
            bytesWriter.WriteEmpty(46);
            bytesWriter.WriteString(gameInfoModel.GameDate);
            bytesWriter.WriteString(gameInfoModel.GameLocation);
            bytesWriter.WriteString(gameInfoModel.GameVenue);
            bytesWriter.WriteString(gameInfoModel.GameStartTime);
            bytesWriter.WriteString(gameInfoModel.GameEndTime);
            bytesWriter.WriteString(gameInfoModel.GameDuration);
            bytesWriter.WriteString(gameInfoModel.GameId);
            bytesWriter.WriteEmpty(30);
            // No count is written before these loops, so the number of entries emitted is whatever
            // the model's collections hold.
            foreach (var official in gameInfoModel.Officials)
            {
                bytesWriter.WriteString(official.FullName);
            }
            // Each star entry is a single WriteEmpty call, then the team indicator, then the
            // jersey number.
            foreach (var threeStar in gameInfoModel.ThreeStars)
            {
                bytesWriter.WriteEmpty();
                bytesWriter.WriteAsShort(threeStar.TeamAdvantage);
                bytesWriter.WriteString(threeStar.JerseyNumber);
            }
            bytesWriter.WriteEmpty(3);
            bytesWriter.WriteString(gameInfoModel.AwayTeam.GoalieJerseyNumber);
            bytesWriter.WriteEmpty(2);
            // IsGameFinalized sits between the away and home goalie jerseys, each jersey followed
            // by two units of padding.
            bytesWriter.WriteAsShort(gameInfoModel.IsGameFinalized);
            bytesWriter.WriteString(gameInfoModel.HomeTeam.GoalieJerseyNumber);
            bytesWriter.WriteEmpty(2);
            bytesWriter.WriteAsInt(gameInfoModel.Attendance);
            // GameFlags is written as raw bytes, then followed by 13 units of padding before the
            // period boundaries.
            bytesWriter.WriteBytes(gameInfoModel.GameFlags);
            bytesWriter.WriteEmpty(13);
            // All period start values are written before any end value; they are not interleaved
            // period by period.
            foreach (var periodsStart in gameInfoModel.PeriodsStarts)
            {
                bytesWriter.WriteAsShort(periodsStart);
            }
            foreach (var periodsEnd in gameInfoModel.PeriodsEnds)
            {
                bytesWriter.WriteAsShort(periodsEnd);
            }
            // Rank is cast to int so it can be passed to WriteAsShort. Away comes before home, as
            // it does everywhere else in this block.
            bytesWriter.WriteAsShort((int)gameInfoModel.AwayTeam.Rank);
            bytesWriter.WriteAsShort((int)gameInfoModel.HomeTeam.Rank);

            bytesWriter.WriteEmpty(12);
            return bytesWriter.GetBytes();
        }
    }
}

/*
 * Static helpers that each format one text command and return it as UTF-8 bytes, ready to write to
 * a stream. Numeric fields are zero-padded to fixed minimum widths, so a receiver can split the
 * text by position.
 */
using System.Text;

namespace CalreRix.Commands
{
    public static class RequestCommand
    {
        public static byte[] GetTokenCommand(string user, string userToken)
        {
            // A user or token that contains spaces adds extra space-separated fields.
            string command = $"GT {user} {userToken}";

            return Encoding.UTF8.GetBytes(command);
        }

        public static byte[] GetDataStreamRequestCommand(string command, int bot, int delay, int channel, string token)
        {
            // D5 gives at least five digits, for example 42 becomes "00042". A value over 99999 is
            // not cut and widens the field, and -3 becomes "-00003".
            string botString = bot.ToString("D5");
            string delayString = delay.ToString("D5");
            // D1 only sets a minimum of one digit, so channel 12 yields "12" and shifts everything
            // after it.
            string channelString = channel.ToString("D1");
            // For example, command "XX" with bot 42, delay 100, channel 1 and token "t" gives
            // "XX00042001001~t".
            string dataStreamCommand = $"{command}{botString}{delayString}{channelString}~{token}";

            return Encoding.UTF8.GetBytes(dataStreamCommand);
        }

        public static byte[] GetBotCommand(int bot)
        {
            string botString = bot.ToString("D5");
            string getBotCommand = $"FB{botString}";

            return Encoding.UTF8.GetBytes(getBotCommand);
        }

        public static byte[] AuthForDataStreamCommand(int bot, string version, string token)
        {
            string botString = bot.ToString("D5");
            // Bot 42 with version "1.0" and token "t" gives "BOT00042|1.0|~t".
            string authForDataStreamCommand = $"BOT{botString}|{version}|~{token}";

            return Encoding.UTF8.GetBytes(authForDataStreamCommand);
        }
    }
}

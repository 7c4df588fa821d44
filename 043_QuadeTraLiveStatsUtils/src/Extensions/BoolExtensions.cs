namespace QuadeTra.LiveStats.Utils.Extensions
{
    /// <summary>
    ///     Extend bool class with some additional methods.
    /// </summary>
    public static class BoolExtensions
    {
        /// <summary>
        ///     Converts bool to numeric type.
        /// </summary>
        /// <param name="boolean">Bool to conver.</param>
        /// <returns>Short equivalent of bool.</returns>
        public static short ToNumeric(this bool boolean)
        {
            // Maps true to 1 and false to 0.
            if (boolean)
            {
                return 1;
            }
            return 0;
        }

        /// <summary>
        ///     Converts int to bool type.
        /// </summary>
        /// <param name="value">Int value to convert.</param>
        /// <returns>Bool equivalent of int value.</returns>
        public static bool ToBool(this int value)
        {
            // Only exactly 1 maps to true; 2 or -1 give false, so this is not the C-style nonzero
            // rule.
            return value == 1;
        }

        /// <summary>
        ///     Converts short to bool type.
        /// </summary>
        /// <param name="value">Short value to convert.</param>
        /// <returns>Bool equivalent of short value.</returns>
        public static bool ToBool(this short value)
        {
            return ToBool((int) value);
        }
    }
}

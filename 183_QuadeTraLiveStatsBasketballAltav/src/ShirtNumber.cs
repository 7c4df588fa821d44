namespace QuadeTra.LiveStats.Basketball.Altavel.Domain
{
    /// <summary>
    /// A valid shirt number has one or two ASCII digits. A leading zero is allowed only in "00".
    /// </summary>
    public static class ShirtNumber
    {
        public static bool IsValidShirtNumber(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return false;
            }

            var i = value.Length;
            // Should not be more then 2 symbols
            if (i > 2)
            {
                return false;
            }

            // Last symbol should be in range [0-9]
            var minAvailableDigitValue = '0';

            // Digits are scanned from the last one back. "50", "0" and "00" pass, while "05", "5a"
            // and "123" fail.
            do
            {
                var digit = value[--i];
                if (digit < minAvailableDigitValue || digit > '9')
                {
                    return false;
                }

                if (digit != '0')
                {
                    // A leading zero is only permitted before another zero ("00")
                    minAvailableDigitValue++;
                }
            }
            while (i != 0);

            return true;
        }
    }
}

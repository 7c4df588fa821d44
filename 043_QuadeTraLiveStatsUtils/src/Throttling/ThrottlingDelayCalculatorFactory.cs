/*
 * Builds calculators, either with the stock schedule from the configuration's Default or from a
 * caller's configuration, where a null value makes the constructor throw ArgumentException.
 */
namespace QuadeTra.LiveStats.Utils.Throttling
{
    public static class ThrottlingDelayCalculatorFactory
    {
        public static ThrottlingDelayCalculator Default()
        {
            return new ThrottlingDelayCalculator(ThrottlingDelayCalculatorConfiguration.Default());
        }
        public static ThrottlingDelayCalculator Configurable(ThrottlingDelayCalculatorConfiguration calculatorConfiguration)
        {
            return new ThrottlingDelayCalculator(calculatorConfiguration);
        }
    }
}

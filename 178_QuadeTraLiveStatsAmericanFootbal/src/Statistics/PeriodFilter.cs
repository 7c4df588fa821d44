/*
 * Small predicates over periods. The static factories return internal implementations, so callers
 * build filters such as Or(Exact(p), GreaterThan(q)) and then call Match for each period to test
 * it. Each implementation stores its argument when it is constructed and checks it only when Match
 * runs.
 */
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;

// ReSharper disable once CheckNamespace
namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics
{
    public abstract class PeriodFilter
    {
        public abstract bool Match(Period period);
        
        /// <summary>
        /// Matches every period, including null.
        /// </summary>
        public static PeriodFilter Any()
        {
            return new AnyPeriodFilter();
        }

        public static PeriodFilter Exact(Period period)
        {
            return new ExactPeriodFilter(period);
        }

        /// <summary>
        /// Keeps the passed array by reference, so if a caller changes that array later, matching
        /// changes too; an empty array matches nothing.
        /// </summary>
        public static PeriodFilter In(params Period[] periods)
        {
            return new InPeriodFilter(periods);
        }

        /// <summary>
        /// Depends on the ordering operators that Period defines.
        /// </summary>
        public static PeriodFilter GreaterThan(Period period)
        {
            return new GreaterThanPeriodFilter(period);
        }

        public static PeriodFilter LessOrEqualThan(Period period)
        {
            return new LessOrEqualThanPeriodFilter(period);
        }

        public static PeriodFilter Or(params PeriodFilter[] periodFilters)
        {
            return new OrPeriodFilter(periodFilters);
        }

    }

    /// <summary>
    /// Ignores its argument and returns true.
    /// </summary>
    internal class AnyPeriodFilter : PeriodFilter
    {
        public override bool Match(Period period)
        {
            return true;
        }
    }

    internal class InPeriodFilter : PeriodFilter
    {
        private readonly Period[] periods;

        public InPeriodFilter(Period[] periods)
        {
            this.periods = periods;
        }

        /// <summary>
        /// Compares with Period's == operator, so equality follows that type's definition and not
        /// reference identity.
        /// </summary>
        public override bool Match(Period period)
        {
            return periods.Any(x => x == period);
        }
    }

    internal class ExactPeriodFilter : PeriodFilter
    {
        private readonly Period exactPeriod;

        public ExactPeriodFilter(Period period)
        {
            exactPeriod = period;
        }

        public override bool Match(Period period)
        {
            return exactPeriod == period;
        }
    }

    internal class GreaterThanPeriodFilter : PeriodFilter
    {
        private readonly Period greaterThanPeriod;

        public GreaterThanPeriodFilter(Period period)
        {
            greaterThanPeriod = period;
        }

        /// <summary>
        /// Strictly greater: the given period itself does not match.
        /// </summary>
        public override bool Match(Period period)
        {
            return period > greaterThanPeriod;
        }
    }

    internal class LessOrEqualThanPeriodFilter : PeriodFilter
    {
        private readonly Period lessOrEqualThanPeriod;

        public LessOrEqualThanPeriodFilter(Period period)
        {
            lessOrEqualThanPeriod = period;
        }

        /// <summary>
        /// Written as &lt; combined with == because the comparison rests on the operators that
        /// Period itself supplies.
        /// </summary>
        public override bool Match(Period period)
        {
            return period < lessOrEqualThanPeriod || period == lessOrEqualThanPeriod;
        }
    }

    /// <summary>
    /// Logical OR over child filters, evaluated lazily in order.
    /// </summary>
    internal class OrPeriodFilter : PeriodFilter
    {
        private readonly IReadOnlyList<PeriodFilter> periodFilters;

        public OrPeriodFilter(params PeriodFilter[] periodFilters)
        {
            this.periodFilters = periodFilters;
        }

        /// <summary>
        /// Any stops at the first child that matches; with no children the result is false.
        /// </summary>
        public override bool Match(Period period)
        {
            return periodFilters.Any(x => x.Match(period));
        }
    }
}

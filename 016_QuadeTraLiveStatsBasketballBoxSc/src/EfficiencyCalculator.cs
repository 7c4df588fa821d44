/*
 * Evaluates a configurable efficiency formula against a box score entry. The constructor turns
 * commas into dots and validates the formula once, storing the result. TryCalculateEfficiency will
 * not run an invalid formula. Otherwise it replaces each known variable with the entry's value as
 * fixed-point text and passes the resulting arithmetic string to DataTable.Compute. Validation
 * checks bracket balance first, then checks that every operand between operators is a known
 * variable or a number.
 */
namespace QuadeTra.LiveStats.Basketball.BoxScore;

using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

using QuadeTra.Logging;
using QuadeTra.LiveStats.Basketball.BoxScore.Model;

internal class EfficiencyCalculator
{
    private static readonly ILogger _logger = LoggerManager.GetLogger<EfficiencyCalculator>();

    private static readonly char _openningBracket = '(';

    private static readonly char _closingBracket = ')';

    private static readonly char[] _operators = { '+', '-', '*', '/' };

    /// <summary>
    /// Maps each formula variable to its value on an entry. Rebound and turnover variables use the
    /// team totals when the entry is a TeamEntry, and the entry's own count otherwise. Percentages
    /// are divided by 100, so 45 becomes 0.45. sFoulsTotal and sFoulsPersonal read the same count.
    /// </summary>
    private static readonly Dictionary<string, Func<Entry, double>> _variables = new Dictionary<string, Func<Entry, double>>
    {
        { "sAssists", e => e.AssistsCount },
        { "sBlocks", e => e.BlocksCount },
        { "sBlocksReceived", e => e.BlocksReceivedCount },
        { "sReboundsTotal", e => (e as TeamEntry)?.TotalReboundsCount ?? e.ReboundsCount },
        { "sReboundsOffensive", e => (e as TeamEntry)?.TotalOffensiveReboundsCount ?? e.OffensiveReboundsCount },
        { "sReboundsDefensive", e => (e as TeamEntry)?.TotalDefensiveReboundsCount ?? e.DefensiveReboundsCount },
        { "sFoulsTotal", e => e.TotalFoulsCount },
        { "sFoulsPersonal", e => e.TotalFoulsCount },
        { "sFoulsOffensive", e => e.OffensiveFoulsCount },
        { "sFoulsOn", e => e.FoulOnCount },
        { "sSteals", e => e.StealsCount },
        { "sTurnovers", e => (e as TeamEntry)?.TotalTurnoversCount ?? e.TurnoversCount },
        { "sTwoPointersMade", e => e.TwoPointShots.MadeShotsCount },
        { "sTwoPointersAttempted", e => e.TwoPointShots.AttemptedShotsCount },
        { "sThreePointersMade", e => e.ThreePointShots.MadeShotsCount },
        { "sThreePointersAttempted", e => e.ThreePointShots.AttemptedShotsCount },
        { "sPoints", e => e.Points },
        { "sMinutes", e => e.PlayingTime.TotalMinutes },
        { "sFreeThrowsMade", e => e.FreeThrows.MadeShotsCount },
        { "sFreeThrowsAttempted", e => e.FreeThrows.AttemptedShotsCount },
        { "sFieldGoalsAttempted", e => e.FieldGoals.AttemptedShotsCount },
        { "sFieldGoalsMade", e => e.FieldGoals.MadeShotsCount },
        { "sPlusMinusPoints", e => e.PlusMinus },
        { "sFieldGoalsPercentage", e => e.FieldGoals.Percentage / 100d },
        { "sFreeThrowsPercentage", e => e.FreeThrows.Percentage / 100d },
        { "sThreePointersPercentage", e => e.ThreePointShots.Percentage / 100d },
        { "sTwoPointersPercentage", e => e.TwoPointShots.Percentage / 100d },
    };

    /// <summary>
    /// With 20 points, 8 rebounds, 5 assists, 2 steals, 1 block, 3 turnovers, 2 missed free throws,
    /// 3 missed twos and 1 missed three, this gives 20+8+5+2+1-3-2-3-1 = 27.
    /// </summary>
    public static string DefaultFormula { get; } =
        "sPoints + sReboundsTotal + sAssists + sSteals + sBlocks - sTurnovers - (sFreeThrowsAttempted - sFreeThrowsMade) - (sTwoPointersAttempted - sTwoPointersMade) - (sThreePointersAttempted - sThreePointersMade)";

    public string Formula { get; }

    public bool IsFormulaValid { get; }

    public EfficiencyCalculator(string formula)
    {
        // we need invariant culture decimal delimiter (dot ".") for calculation - converting whatever is set in formula to it
        Formula = formula.Replace(",", CultureInfo.InvariantCulture.NumberFormat.NumberDecimalSeparator);
        // Validation runs only here; a formula that fails is still stored, and every later
        // calculation returns false.
        IsFormulaValid = ValidateFormula(Formula);
    }

    public bool TryCalculateEfficiency(Entry boxScoreEntity, out double efficiency)
    {
        efficiency = Double.NaN;
        if (!IsFormulaValid)
        {
            return false;
        }
        try
        {
            var formula = Formula;
            foreach (var variable in _variables)
            {
                // Word boundaries stop a key from matching inside a longer name, so sBlocks is not
                // replaced within sBlocksReceived.
                var pattern = @"\b" + variable.Key + @"\b";
                // F5 with the invariant culture always writes a dot decimal, so 12 becomes
                // 12.00000.
                var variableValue = variable.Value(boxScoreEntity).ToString("F5", CultureInfo.InvariantCulture);

                formula = Regex.Replace(formula, pattern, variableValue);
            }

            efficiency = Calculate(formula);
        }
        catch (Exception e)
        {
            // A failure while reading values or evaluating is logged and reported as false, and
            // efficiency stays NaN.
            _logger.Error(e, $"Could not calculate efficiency for a given box score entity");
            return false;
        }

        return true;
    }

    private double Calculate(string formulaWithData)
    {
        // Compute evaluates the substituted string as an expression with no row filter, and the
        // boxed result is converted to double.
        return Convert.ToDouble(new DataTable { Locale = CultureInfo.InvariantCulture }.Compute(formulaWithData, null));
    }

    private bool ValidateFormula(string formula)
    {
        try
        {
            if (String.IsNullOrWhiteSpace(formula))
            {
                return false;
            }

            // Brackets are checked before operands because the operand check strips every bracket.
            if (!CheckForBalancedBrackets(formula))
            {
                return false;
            }

            return CheckForValidVariablesAndOperators(formula);
        }
        catch (Exception e)
        {
            _logger.Error(e, $"Efficiency formula '{formula}' is not valid");
            return false;
        }
    }

    private bool CheckForValidVariablesAndOperators(string formula)
    {
        // Removing brackets and spaces means a split on the four operators leaves only operands,
        // so (sPoints - 2) * sAssists yields sPoints, 2 and sAssists.
        var unbracketed = formula
            .Replace(_openningBracket.ToString(), String.Empty)
            .Replace(_closingBracket.ToString(), String.Empty)
            .Replace(" ", String.Empty);

        // An empty operand, as left by a leading or doubled operator such as -sPoints, matches
        // neither check and makes the formula invalid.
        foreach (var member in unbracketed.Split(_operators))
        {
            var isValidVariable = _variables.ContainsKey(member);
            var isValidNumber = double.TryParse(member, NumberStyles.Any, CultureInfo.InvariantCulture, out _);
            if (!isValidVariable && !isValidNumber)
            {
                _logger.Error("Efficiency formula '{0}' is not valid - variable '{1}' is not supported", formula, member);
                return false;
            }
        }

        return true;
    }

    private bool CheckForBalancedBrackets(string formula)
    {
        var stack = new Stack<char>();

        foreach (var symbol in formula)
        {
            if (symbol == _openningBracket)
            {
                stack.Push(symbol);
            }

            if (symbol == _closingBracket)
            {
                // Only opening brackets are pushed, so this fails exactly when no unmatched
                // opening bracket is pending; on an empty stack, FirstOrDefault yields the null
                // character.
                if (stack.FirstOrDefault() != _openningBracket)
                {
                    _logger.Error("Efficiency formula '{0}' is not valid - closing bracket goes prior opening bracket", formula);
                    return false;
                }
                stack.Pop();
            }
        }

        // Any remaining entries are opening brackets that were never closed; for example, ((a)
        // leaves one.
        if (stack.Count != 0)
        {
            _logger.Error("Efficiency formula '{0}' is not valid - brackets are not balanced", formula);
            return false;
        }

        return true;
    }
}

/*
 * Evaluates an arithmetic efficiency formula, written over named box score statistics, for one box
 * score entry. The constructor validates the formula once and stores the result. Validation
 * requires the formula to be non-blank, its brackets to be balanced, and every piece between
 * operators to be a known variable name. TryCalculateEfficiency replaces each variable name with
 * that entry's value as invariant five-decimal text. It then evaluates the resulting expression
 * with DataTable.Compute. Any failure is logged and reported as false with a NaN result.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Data;
using System.Text.RegularExpressions;
using QuadeTra.LiveStats.Basketball.Altavel.BoxScore.Model;
using QuadeTra.Logging;

namespace QuadeTra.LiveStats.Basketball.Altavel.BoxScore
{
    internal class EfficiencyCalculator
    {
        private static readonly ILogger Logger = LoggerManager.GetLogger<EfficiencyCalculator>();

        private static readonly char OpenningBracket = '(';
        private static readonly char ClosingBracket = ')';
        private static readonly char[] Operators = { '+', '-', '*', '/' };
        /// <summary>
        /// Maps each formula variable to an extractor for an entry. For a TeamEntry, total
        /// rebounds, offensive rebounds and turnovers read the team-wide total properties; other
        /// entries read their own counts. Percentages are divided by 100, so a Percentage of 45
        /// enters the formula as 0.45. Keys are matched case-sensitively, both in validation and in
        /// substitution.
        /// </summary>
        private static readonly Dictionary<string, Func<Entry, double>> Variables = new Dictionary<string, Func<Entry, double>>()
        {
            { "sAssists", e => e.AssistsCount },
            { "sBlocks", e => e.BlocksCount },
            { "sBlocksReceived", e => e.BlocksRecievedCount },
            { "sReboundsTotal", e => (e as TeamEntry)?.TotalReboundsCount ?? e.ReboundsCount },
            { "sReboundsOffensive", e => (e as TeamEntry)?.TotalOffensiveReboundsCount ?? e.OffensiveReboundsCount },
            { "sReboundsDefensive", e => (e as TeamEntry)?.DefensiveReboundsCount ?? e.DefensiveReboundsCount },
            { "sFoulsTotal", e => e.TotalFoulsCount },
            { "sFoulsPersonal", e => e.PersonalFoulsCount },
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
            { "sFieldGoalsPercentage", e => e.FieldGoals.Percentage/100d },
            { "sFreeThrowsPercentage", e => e.FreeThrows.Percentage/100d },
            { "sThreePointersPercentage", e => e.ThreePointShots.Percentage/100d },
            { "sTwoPointersPercentage", e => e.TwoPointShots.Percentage/100d },
        };

        /// <summary>
        /// Uses only names that are keys of Variables, so it passes validation.
        /// </summary>
        public static string DefaultFormula => "sPoints + sReboundsTotal + sAssists + sSteals + sBlocks - sTurnovers - (sFreeThrowsAttempted - sFreeThrowsMade) - (sTwoPointersAttempted - sTwoPointersMade) - (sThreePointersAttempted - sThreePointersMade)";

        public string Formula { get; }
        /// <summary>
        /// Set once in the constructor; while false, every TryCalculateEfficiency call returns
        /// false without evaluating.
        /// </summary>
        public bool IsFormulaValid { get; }

        public EfficiencyCalculator(string formula)
        {
            Formula = formula;

            IsFormulaValid = ValidateFormula(formula);
        }

        public bool TryCalculateEfficiency(Entry boxScoreEntity, out double efficiency)
        {
            // Every false return leaves efficiency as NaN.
            efficiency = double.NaN;

            if (!IsFormulaValid)
            {
                return false;
            }

            try
            {
                var evaluatedFormula = Formula;
                foreach (var variable in Variables)
                {
                    // The word boundaries keep a shorter name from matching inside a longer one.
                    // For example, in "sBlocksReceived" the text "sBlocks" is followed by the word
                    // character 'R', so that occurrence is not replaced when sBlocks is
                    // substituted.
                    var pattern = $@"\b{variable.Key}\b";
                    // Invariant "F5" text always uses '.' as the decimal separator, which the
                    // invariant-locale DataTable parses; for example, 12 becomes "12.00000".
                    var value = variable.Value.Invoke(boxScoreEntity).ToString("F5", CultureInfo.InvariantCulture);
                    evaluatedFormula = Regex.Replace(evaluatedFormula, pattern, value);
                }

                efficiency = Calculate(evaluatedFormula);
            }
            catch (Exception exc)
            {
                // Catches failures from the value extractors as well as from expression
                // evaluation.
                Logger.Error(exc, $"Could not calculate efficiency for a given box score entity");

                return false;
            }

            return true;
        }

        private double Calculate(string formulaWithData)
        {
            // DataTable.Compute parses the text as a DataColumn-style expression; the invariant
            // locale keeps number parsing independent of the machine's culture.
            var calculator = new DataTable { Locale = CultureInfo.InvariantCulture };
            return Convert.ToDouble(calculator.Compute(formulaWithData, null));
        }

        private bool ValidateFormula(string formula)
        {
            try
            {
                // Checked first so that the later steps never receive null.
                if (string.IsNullOrWhiteSpace(formula))
                {
                    return false;
                }

                if (!CheckForBalancedBrackets(formula))
                {
                    return false;
                }

                if (!CheckForValidVariablesAndOperators(formula))
                {
                    return false;
                }

                return true;
            }
            catch (Exception exc)
            {
                Logger.Error($"Efficiency formula '{formula}' is not valid", exc);

                return false;
            }
        }

        private bool CheckForValidVariablesAndOperators(string formula)
        {
            // Removes brackets and spaces, then splits on the four operators, keeping empty
            // pieces. For example, "(sPoints - sTurnovers)" becomes "sPoints-sTurnovers", which
            // splits into sPoints and sTurnovers. A numeric literal, a leading minus or two
            // adjacent operators yield a piece such as "2" or "" that is not a key, so the formula
            // is rejected.
            var formulaVariables = formula.Replace(OpenningBracket.ToString(), string.Empty)
                .Replace(ClosingBracket.ToString(), string.Empty).Replace(" ", string.Empty)
                .Split(Operators, StringSplitOptions.None);
            foreach (var formulaElement in formulaVariables)
            {
                if (!Variables.ContainsKey(formulaElement))
                {
                    Logger.Error("Efficiency formula '{0}' is not valid - variable '{1}' is not supported", formula, formulaElement);

                    return false;
                }
            }

            return true;
        }

        private bool CheckForBalancedBrackets(string formula)
        {
            var bracketsStack = new Stack<char>();

            foreach (char ch in formula)
            {
                if (ch == OpenningBracket)
                {
                    bracketsStack.Push(ch);
                }
                else if (ch == ClosingBracket)
                {
                    // On an empty stack FirstOrDefault gives '\0', which is not '('. An unmatched
                    // ')' is therefore rejected here, before Pop could throw.
                    var correspondingBracket = bracketsStack.FirstOrDefault();
                    if (correspondingBracket != OpenningBracket)
                    {
                        Logger.Error("Efficiency formula '{0}' is not valid - closing bracket goes prior opening bracket", formula);

                        return false;
                    }

                    bracketsStack.Pop();
                }
            }

            // Openers left on the stack mean some '(' was never closed.
            if (bracketsStack.Count > 0)
            {
                Logger.Error("Efficiency formula '{0}' is not valid - brackets are not balanced", formula);

                return false;
            }

            return true;
        }
    }
}

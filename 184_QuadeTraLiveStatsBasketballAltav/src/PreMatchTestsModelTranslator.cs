/*
 * Maps hub-side models into the pre-match test library's types. Statistician view models become
 * Statistician objects with translated roles, and data-contract tests become Test objects. Each
 * mapping goes one item at a time through Array.ConvertAll, so the result keeps the input's order
 * and length.
 */
using System;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.GameSetup.StatisticiansInfo;
using QuadeTra.LiveStats.PreMatchTests;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.Extensions;

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs
{
    public static class PreMatchTestsModelTranslator
    {
        /// <summary>
        /// A null array gives an empty array. Null entries inside a non-null array stay null in the
        /// result.
        /// </summary>
        public static Statistician[] Translate(StatisticianViewModel[] items)
        {
            return items != null
                ? Array.ConvertAll(items, Translate)
                : new Statistician[0];
        }

        /// <summary>
        /// The hub's test results in the form the pre-match test service takes: type and state by
        /// name, data and outcome as they are.
        /// </summary>
        public static Test[] Translate(DataContracts.PreMatchTests.Test[] tests)
        {
            // Values always starts as an empty dictionary; nothing is copied into it from the
            // source test.
            return Array.ConvertAll(tests, t => new Test
            {
                Type = t.Type.ConvertTo<TestType>(),
                State = t.State.ConvertTo<TestState>(),
                Data = t.Data,
                Passed = t.Passed,
                Values = new System.Collections.Generic.Dictionary<string, string>()
            });
        }

        /// <summary>
        /// Role translation can throw ArgumentOutOfRangeException. That exception escapes
        /// Array.ConvertAll and aborts the conversion of the whole array, so no partial result is
        /// returned.
        /// </summary>
        private static Statistician Translate(StatisticianViewModel model)
        {
            if (model == null)
            {
                return null;
            }

            return new Statistician
            {
                Id = model.Id,
                Role = Translate(model.Role)
            };
        }

        /// <summary>
        /// Only the operator and caller roles map; any other value throws ArgumentOutOfRangeException.
        /// </summary>
        private static StatisticianRole Translate(StatisticianRoleDto roleDto)
        {
            switch (roleDto)
            {
                case StatisticianRoleDto.Opertator:
                    return StatisticianRole.Operator;
                case StatisticianRoleDto.Caller:
                    return StatisticianRole.Caller;
                default:
                    throw new ArgumentOutOfRangeException(nameof(roleDto), roleDto, null);
            }
        }
    }
}

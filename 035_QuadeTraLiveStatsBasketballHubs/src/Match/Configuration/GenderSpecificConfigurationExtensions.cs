/*
 * Selects the men's, women's or default variant from a gender-keyed configuration; Unspecified
 * maps to Default.
 */
using System;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match.Configuration
{
    public static class GenderSpecificConfigurationExtensions
    {
        public static TConfiguration GetGenderConfiguration<TConfiguration>(this IGenderSpecificConfiguration<TConfiguration> configuration, GenderDto gender)
        {
            switch (gender)
            {
                case GenderDto.Male:
                    return configuration.Men;
                case GenderDto.Unspecified:
                    return configuration.Default;
                case GenderDto.Female:
                    return configuration.Women;
                default:
                    // Any value outside the three named members, for example an undefined integer
                    // cast to GenderDto, throws instead of falling back to Default.
                    throw new ArgumentOutOfRangeException("gender", gender, "Unexpected GenderDto value encountered.");
            }
        }
    }
}

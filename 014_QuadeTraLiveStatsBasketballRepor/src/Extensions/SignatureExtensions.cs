/*
 * Finds the first signature of a wanted kind and returns its data URI with the image trimmed to
 * the ink, or null when none matches. Protest signatures match either team, coach ones are chosen
 * by team id, and official ones by role.
 */
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.ReportingService.Scoresheet.Models;
using ImageMagick;
using System;
using System.Linq;
using QuadeTra.LiveStats.Basketball.Aggregators.Common.Extensions;

namespace QuadeTra.LiveStats.Basketball.ReportingService.Scoresheet.Extensions
{
    internal static class SignatureExtensions
    {
        internal static string GetProtestCroppedSignature(this Signature[] signatures)
        {
            var signature = signatures.FirstOrDefault(x => x.Type is SignatureTypeDto.Team1Protest or SignatureTypeDto.Team2Protest)?.Data;
            
            return signature == null ? null : signature.CropSignature();
        }
        
        internal static string GetCoachCroppedSignature( this TeamIdDto teamId, Signature[] signatures)
        {
            // Team1 maps to Team1Coach and Team2 to Team2Coach; any other team id throws.
            var signature = signatures.FirstOrDefault(x => x.Type == teamId.ToCoachSignatureType())?.Data;

            return signature == null ? null : signature.CropSignature();
        }
        
        internal static string GetCroppedSignature(this OfficialRole? value,Signature[] signatures)
        {
            // The role is mapped per element inside the predicate, so an unmapped role throws only
            // if the array is non-empty.
            var signature = signatures.FirstOrDefault(x => x.Type == value.ToSignatureType())?.Data;

            return signature == null ? null : signature.CropSignature();
        }

        private static string CropSignature(this string signatureData)
        {
            // The text before the first comma is kept as the header, and the part after it is
            // decoded as base64.
            var dataUriArray = signatureData.Split(',');
            var dataDescription = dataUriArray[0];

            using var image = new MagickImage(Convert.FromBase64String(dataUriArray[1]));
            #pragma warning disable CA1416
            // White pixels within 10 percent of white become transparent, so Trim then cuts away
            // the transparent border around the strokes. The result is re-encoded as PNG behind
            // the original header.
            image.ColorFuzz = new Percentage(10);
            image.Transparent(MagickColors.White);
            #pragma warning restore CA1416
            image.Trim();
            var data = Convert.ToBase64String(image.ToByteArray(MagickFormat.Png));
            return $"{dataDescription},{data}";
        }
    }
}

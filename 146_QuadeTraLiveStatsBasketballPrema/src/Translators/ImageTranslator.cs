/*
 * Translates prematch image sets and image descriptions into local storage image models. Type
 * strings are mapped to ImageType without regard to case.
 */
using System.Linq;
using QuadeTra.LiveStats.Basketball.LocalStorage.Models.V2;
using QuadeTra.LiveStats.Prematch.Contracts.V1.Common;

namespace QuadeTra.LiveStats.Basketball.Prematch.Translators;

public static class ImageTranslator
{
    public static Image TranslateImage(this ImageSetDto imageDto)
    {
        if(imageDto == null)
        {
            // A missing image set stays null, and LeagueTranslator passes a null Logo straight
            // through to here.
            return null;
        }
        // Each of the four sizes is translated on its own. A null entry in one size does not
        // affect the others.
        return new Image
               {
                   T1 = imageDto.T1.TranslateImageInfo(),
                   S1 = imageDto.S1.TranslateImageInfo(),
                   M1 = imageDto.M1.TranslateImageInfo(),
                   L1 = imageDto.L1.TranslateImageInfo()
               };
    }

    public static ImageInfo[] TranslateImageInfo(this ImageInfoDto[] imagesInfoDto)
    {
        // No null check is made on the array itself, so callers must pass a non-null array, as
        // CompetitionTranslator does before calling.
        return imagesInfoDto.Select(x => new ImageInfo
                                     {
                                         Url = x.Url,
                                         Width = x.Width,
                                         Height = x.Height,
                                         Size = x.Size,
                                         Bytes = x.Bytes,
                                         Type = x.Type.ToLocalStorageImageType()
                                     }).ToArray();
    }

    public static ImageInfo TranslateImageInfo(this ImageInfoDto imageInfoDto)
    {
        if(imageInfoDto == null)
        {
            // Unlike the array overload, a single null description is allowed and becomes null.
            return null;
        }

        return new ImageInfo
               {
                   Url = imageInfoDto.Url,
                   Width = imageInfoDto.Width,
                   Height = imageInfoDto.Height,
                   Size = imageInfoDto.Size,
                   Bytes = imageInfoDto.Bytes,
                   Type = imageInfoDto.Type.ToLocalStorageImageType()
               };
    }
    
    private static ImageType? ToLocalStorageImageType(this string type)
    {
        // "header" and "Header" both give Header. Any other value, or null, gives a null
        // ImageType.
        var imageType = type?.ToUpperInvariant();
        switch(imageType)
        {
            case "HEADER":
                return ImageType.Header;
            case "FOOTER":
                return ImageType.Footer;
            default:
                return default;
        }
    }
}

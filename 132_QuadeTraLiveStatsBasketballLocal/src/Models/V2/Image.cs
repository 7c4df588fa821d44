/*
 * Holds an image in up to four variants keyed T1, S1, M1 and L1. ImageConverter is attached to the
 * class, so it reads every Image property.
 */
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace QuadeTra.LiveStats.Basketball.LocalStorage.Models.V2;

[DataContract]
[JsonConverter(typeof(ImageConverter))]
public class Image
{
    [DataMember(Name = "T1")]
    public ImageInfo? T1 { get; set; }

    [DataMember(Name = "S1")]
    public ImageInfo? S1 { get; set; }

    [DataMember(Name = "M1")]
    public ImageInfo? M1 { get; set; }

    [DataMember(Name = "L1")]
    public ImageInfo? L1 { get; set; }
}

public class ImageConverter : CustomCreationConverter<Image>
{
    public override Image? Create(Type objectType)
    {
        return new Image();
    }

    public override object ReadJson(JsonReader reader, Type objectType, object? existingValue, JsonSerializer serializer)
    {
        // A JSON array where the object should be has its tokens consumed and becomes null, so
        // such a payload leaves the property null instead of failing. Any other token takes the
        // base path, which builds the Image through Create and fills it.
        if (reader.TokenType == JsonToken.StartArray)
        {
            serializer.Populate(reader, Array.Empty<string>());
            return null!;
        }

        return base.ReadJson(reader, objectType, existingValue, serializer);
    }
}

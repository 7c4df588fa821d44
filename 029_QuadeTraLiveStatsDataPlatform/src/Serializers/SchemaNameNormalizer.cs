using SchemaNameNormalizationForm = QuadeTra.LiveStats.DataPlatform.Settings.SchemaNameNormalizationForm;

namespace QuadeTra.LiveStats.DataPlatform.Serializers;

public static class SchemaNameNormalizer
{
    public static string NormalizeTopicName(string topic, SchemaNameNormalizationForm form)
    {
        if (form == SchemaNameNormalizationForm.None)
        {
            return topic;
        }

        var separator = GetSeparator(form);
        return topic
            .Replace("persistent://", "")
            .Replace('/', separator);
    }

    private static char GetSeparator(SchemaNameNormalizationForm form)
    {
        // An unknown enum value throws instead of falling back to a default separator.
        return form switch
        {
            SchemaNameNormalizationForm.Underscores => '_',
            SchemaNameNormalizationForm.Dots => '.',
            _ => throw new ArgumentOutOfRangeException(nameof(form))
        };
    }
}

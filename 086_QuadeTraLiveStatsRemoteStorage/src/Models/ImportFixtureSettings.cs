/*
 * Mutable bundle of boolean import options, each false by default, with no checks between
 * combinations.
 */
namespace QuadeTra.LiveStats.RemoteStorage.Models;

public sealed class ImportFixtureSettings
{
    public bool ValidateFinalizationBeforeImport { get; set; }
    
    public bool SucceedIfGameNotFound { get; set; }
    
    public bool IsReStreaming { get; set; }
    
    public bool IsGameTakeover { get; set; }
    
    public bool IsPostGameEdit { get; set; }
}

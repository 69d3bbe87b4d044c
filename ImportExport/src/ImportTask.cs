namespace ImportExport
{
    /// <summary>What DImportExportWizard imports (passed around as int).</summary>
    public enum ImportTask
    {
        ImportFromFile,
        ImportFromAnotherInstance,
        ImportFactorySettings
    }
}

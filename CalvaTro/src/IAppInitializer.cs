namespace CalvaTro
{
    /// <summary>
    /// First-run work that the main window runs once it is shown (FrmMain_Shown).
    /// </summary>
    public interface IAppInitializer
    {
        bool RunInitialization(IFramework framework);
    }
}

namespace CalvaTro
{
    /// <summary>
    /// Class containing information about the Product
    /// </summary>
    public interface IProductInformation
    {

        /// <summary>
        /// The short name of the product
        /// Used in window titles, reminders etc as the one that the person will know it by - i.e. AutoReg
        /// </summary>
        string ShortName { get; }

        /// <summary>
        /// The name of the product used for the product upgrade webservice
        /// </summary>
        string AutocheckId { get; }

        /// <summary>
        /// The host for the GARVOTO home folder
        /// </summary>
        string HomePath { get; }

        /// <summary>
        /// The host for the GARVOTO data folder
        /// </summary>
        string DataPath { get; }

        /// <summary>
        /// The build number of the current code
        /// </summary>
        int BuildNumber { get; }

		/// <summary>
		/// Carries no documentation; read by consumers alongside the upgrade details.
		/// </summary>
		string DownloadLocation { get; }

        /// <summary>
        /// The current language in use, as specified in the LanguageIds
        /// </summary>
        string LanguageId { get; }

		/// <summary>
		/// Exposes whether the product runs as an evaluation, so modules can read it without their
		/// own check.
		/// </summary>
		bool IsEvaluation { get; }
    }
}

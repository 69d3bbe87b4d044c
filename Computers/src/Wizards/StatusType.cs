namespace Computers.Wizards
{

    /// <summary>
    /// Possible Status in the Wizard Prep Window.
    /// </summary>
    public enum StatusType
    {
        /// <summary>
        /// Implicit values follow: Warning is 0, Information is 1.
        /// </summary>
        Error = -1,
        Warning,
        Information
    };
}

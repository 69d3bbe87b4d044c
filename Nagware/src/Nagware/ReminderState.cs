namespace Nagware
{
    /// <summary>
    /// The operation types as int constants (case labels of LicensingPage.ShowLicenseWarning,
    /// which receives the value of GetOperationType through "warnlicenseuser").
    /// </summary>
    public class ReminderState
    {
        public const int AboutToExpireEvalShort = (int)OperationType.CheckShortTrial;
        public const int AboutToExpireEvalLong = (int)OperationType.CheckTrial;
        public const int ExpiredEvalShort = (int)OperationType.CheckShortTrialExpired;
        public const int ExpiredEvalLong = (int)OperationType.CheckTrialExpired;
        public const int AboutToExpireRseller = (int)OperationType.CheckResell;
        public const int ExpiredReseller = (int)OperationType.CheckResellExpired;
        public const int InvalidKey = (int)OperationType.CheckInvalid;
    }
}

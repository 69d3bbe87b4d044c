namespace Nagware
{
    /// <summary>
    /// Result of StaticFunctions.GetOperationType; 0 means none of these (licensed).
    /// </summary>
    public enum OperationType
    {
        CheckShortTrial = 1,
        CheckTrial = 2,
        CheckShortTrialExpired = 3,
        CheckTrialExpired = 4,
        CheckResell = 5,
        CheckResellExpired = 6,
        CheckInvalid = 7
    }
}

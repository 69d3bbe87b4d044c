namespace Nagware
{
    /// <summary>
    /// Licence classification made by StaticFunctions.GetLicenseData: one state flag set, the
    /// evaluation days and the computers allowed. The event counters are shown by NWDialog.
    /// </summary>
    public class LicenseData
    {
        public bool IsLicensed;
        public bool IsEval;
        public bool IsEvalExp;
        public bool IsShortEval;
        public bool IsShortEvalExp;
        public bool IsResell;
        public bool IsResellExp;
        public bool IsFullEval;
        public bool IsFullEvalExp;
        public bool IsInvalid;

        public int DaysPassed;
        public int EvaluationDays;
        public int NoIPs;

        public int TotalComputersScanned;
        public int TotalEvents;
        public int TotalCriticalEvents;
        public int TotalNoiseEvents;
    }
}

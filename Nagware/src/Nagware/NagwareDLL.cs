namespace Nagware
{
    /// <summary>
    /// Values passed to the call-home module (autocheck2.dll AdvancedAutoCheck).
    /// </summary>
    public class NagwareDLL
    {
        public enum EvalType
        {
            EVALUATION = 1,
            EVALUATION_EXPIRED = 2
        }

        public enum CheckType
        {
            // Key change: the old key travels in place of the build number.
            UPGRADE = 4
        }
    }
}

namespace Nagware
{
    /// <summary>
    /// Reports the licence key to the vendor (NWDialog.button1_Click, not wired in the designer).
    /// </summary>
    public class AdvancedCallHome
    {
        public static bool CallLandetroKey()
        {
            return StaticFunctions.MakeRequest(1);
        }
    }
}

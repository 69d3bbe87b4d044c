namespace CalvaTro
{
    /// <summary>
    /// Right bits tested against UserRightsPolicy.GetRightPolicy: read and write together (1 | 2).
    /// </summary>
    public static class RightOptions
    {
        public const int Write = 3;
    }
}

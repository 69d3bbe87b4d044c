namespace RuleEvaluation.Helpers
{
    /// <summary>
    /// Pairs a tag name with its ID, and ToString shows the name.
    /// </summary>
    public class ExtendedTagItem
    {
        public string TagName { get; set; }
        public string TagID { get; set; }

        public override string ToString()
        {
            return TagName;
        }
    }
}

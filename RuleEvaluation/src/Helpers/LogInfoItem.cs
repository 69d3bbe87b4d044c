using System;

namespace RuleEvaluation.Helpers
{
    /// <summary>
    /// Pairs a log's Guid with its display text, which ToString returns.
    /// </summary>
    public class LogInfoItem
    {
        public string DisplayValue { get; set; }
        public Guid Id { get; set; }

        public override string ToString()
        {
            return DisplayValue;
        }
    }
}

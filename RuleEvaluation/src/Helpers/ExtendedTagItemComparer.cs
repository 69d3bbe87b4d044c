/*
 * Orders extended tag items by TagName using culture-sensitive string.Compare, where a null name
 * sorts before any other name.
 */
using System.Collections.Generic;

namespace RuleEvaluation.Helpers
{
  public class ExtendedTagItemComparer : IComparer<ExtendedTagItem>
  {
    #region Public methods

    public int Compare(ExtendedTagItem x, ExtendedTagItem y)
    {
      return string.Compare(x.TagName, y.TagName);
    }

    #endregion
  }
}

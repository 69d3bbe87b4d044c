/*
 * Looks up command-line switches written as "/name" or "/name:value" by case-insensitive prefix
 * match against the stored arguments. Each query builds its prefix from the name and stops at the
 * first matching argument in array order.
 */
using System;

namespace CmdLineCommon
{
  public class Params
  {
    private string[] m_params;
    public Params(string[] parameters)
    {
      m_params = parameters;
    }

    public bool HasParameter(string name)
    {
      name = "/" + name + ":";
      foreach (string item in m_params)
      {
        if(item.IndexOf(name, StringComparison.InvariantCultureIgnoreCase) == 0)
        {
          return true;
        }
      }
      return false;
    }

    public bool HasSimpleParam(string name)
    {
      // No colon is appended, so "/v" also matches "/verbose" and "/v:3".
      name = "/" + name;
      foreach (string item in m_params)
      {
        if (item.IndexOf(name, StringComparison.InvariantCultureIgnoreCase) == 0)
        {
          return true;
        }
      }
      return false;
    }
    /// <summary>
    /// Matches by prefix, like HasSimpleParam. Returns -1 when no argument matches.
    /// </summary>
    public int SimpleParamIndex(string name)
    {
      name = "/" + name;
      int index = -1;
      foreach (string item in m_params)
      {
        // Starting at -1 makes the first argument index 0.
        index++;
        if (item.IndexOf(name, StringComparison.InvariantCultureIgnoreCase) == 0)
        {
          return index;
        }
      }
      return -1;
    }

    public string FetchParamValue(string name)
    {
      name = "/" + name + ":";
      foreach (string item in m_params)
      {
        if (item.IndexOf(name, StringComparison.InvariantCultureIgnoreCase) == 0)
        {
          // For name "mode", "/mode:fast" yields "fast". An absent switch and an empty value both
          // give "".
          return item.Substring(name.Length, item.Length - name.Length);
        }
      }
      return "";
    }
  }
}

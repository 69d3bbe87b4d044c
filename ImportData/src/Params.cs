/*
 * Reads switches written as "/name:value" from an argument array, matching the name
 * case-insensitively at the start of each argument; one method reports whether a switch is
 * present, the other returns its text.
 */
using System;

namespace ImportData
{
    class Params
    {
        string[] m_params;

        public Params(string[] parameters)
        {
            m_params = parameters;
        }

        public bool HasParameter(string name)
        {
            name = "/" + name + ":";

            foreach (var val in m_params)
            {
                if (val.IndexOf(name, StringComparison.InvariantCultureIgnoreCase) == 0)
                    return true;
            }

            return false;
        }

        public string FetchParamValue(string name)
        {
            name = "/" + name + ":";

            foreach (var val in m_params)
            {
                // Only a prefix at index 0 counts, and the first match wins: for name "out",
                // "/OUT:x.txt" yields "x.txt".
                if (val.IndexOf(name, StringComparison.InvariantCultureIgnoreCase) == 0)
                    return val.Substring(name.Length, val.Length - name.Length);
            }

            // An empty result can mean either a missing switch or "/name:", so HasParameter is
            // needed to tell them apart.
            return "";
        }
    }
}

using System.Collections.Generic;

namespace DLib
{
    public class DRow
    {
        internal readonly Dictionary<string, byte[]> Values = new Dictionary<string, byte[]>();

        public void SetValue(string name, byte[] value)
        {
            // Setting a name again replaces its value.
            Values[name] = value;
        }

        /// <summary>An unset field reads as an empty array.</summary>
        public byte[] GetValue(string name)
        {
            byte[] value;
            // A missing field and an empty one read the same.
            return Values.TryGetValue(name, out value) ? value : new byte[0];
        }
    }
}

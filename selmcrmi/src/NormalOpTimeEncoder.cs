using System;
using System.Text;

namespace selmcrmi
{
	/// <summary>
	/// A week of hours (day 0 = Monday ... 6, hour 0..23) kept as a string of 168 '0'/'1'
	/// characters, day after day. A shorter or empty string reads as '0' for the missing hours.
	/// </summary>
	public class NormalOpTimeEncoder
	{
		private readonly bool[] hours = new bool[7 * 24];

		public NormalOpTimeEncoder(string encoded)
		{
			if (encoded == null)
				return;
			for (int i = 0; i < hours.Length && i < encoded.Length; i++)
				hours[i] = encoded[i] == '1';
		}

		public bool this[int day, int hour]
		{
			get { return hours[day * 24 + hour]; }
			set { hours[day * 24 + hour] = value; }
		}

		public override string ToString()
		{
			StringBuilder sb = new StringBuilder(hours.Length);
			foreach (bool b in hours)
				sb.Append(b ? '1' : '0');
			return sb.ToString();
		}
	}
}

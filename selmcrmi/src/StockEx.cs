using System;

namespace selmcrmi
{
	/// <summary>
	/// Reading of the stored database settings values. DatabaseSettings gives them as the settings
	/// keep them (in the clear), so the value is returned as given; the key parameters are unused.
	/// </summary>
	public static class StockEx
	{
		public static string GetData(string data, string passPhrase, string saltValue, string hashAlgorithm,
			int passwordIterations, string initVector, int keySize)
		{
			return data ?? "";
		}
	}
}

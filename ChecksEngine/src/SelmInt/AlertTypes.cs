namespace SelmInt
{
	/// <summary>CheckResults.checkResult of a check that raised its alert (the programmed checks set 0 too).</summary>
	public enum AlertTypes
	{
		atAlert = 0
	}
}

namespace LANDETROLog
{
	/// <summary>
	/// The plug-in writes "using LANDETROLog;" and LANDETROLog.LANDETROLog.X: the logger (GarreNo)
	/// reached under that name.
	/// </summary>
	internal class LANDETROLog : GarreNo.LANDETROLog
	{
	}
}

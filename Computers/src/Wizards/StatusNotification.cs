namespace Computers.Wizards
{
	/// <summary>
	/// A progress message of the network scan: a main message replaces the status line, any other
	/// is added to the results tree with the icon of its type.
	/// </summary>
	public class StatusNotification
	{
		public string Message;
		public bool IsMainMessage;
		public StatusType Type;

		public StatusNotification(string message, bool isMainMessage, StatusType type)
		{
			Message = message;
			IsMainMessage = isMainMessage;
			Type = type;
		}
	}
}
